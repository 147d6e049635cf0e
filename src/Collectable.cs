/*
 * Tags a pickable object; DropZone matches its itemName against targetName.
 */
using UnityEngine;

public class Collectable : MonoBehaviour
{
    public string itemName;
    public int id;
}
