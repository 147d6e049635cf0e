/*
 * Counts a delivery when a Collectable with the matching itemName enters this trigger. It then
 * hides the item, shows targetSprite, and updates the background fade.
 */
using UnityEngine;

public class DropZone : MonoBehaviour
{
    public GameObject targetSprite;
    public string targetName;
    public Player player;
    public Fade fade;

    // Start is called before the first frame update
    private void Start()
    {
        targetSprite.SetActive(false);
    }

    // Update is called once per frame
    private void Update()
    {
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.GetComponent<Collectable>() != null)
        {

            if (collision.gameObject.GetComponent<Collectable>().itemName == targetName)
            {
                // The count is raised before UpdateBG because Fade computes its target alpha from
                // numItemsCollected.
                player.numItemsCollected++;
                fade.UpdateBG();
                collision.gameObject.SetActive(false);
                targetSprite.SetActive(true);
            }
        }
    }
}
