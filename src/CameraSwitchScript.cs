/*
 * Toggles both cameras' enabled flags, so one enabled camera swaps with the other.
 */
using UnityEngine;

public class CameraSwitchScript : MonoBehaviour
{
    public Camera camera1;
    public Camera camera2;

    public void SwitchCameras()
    {
        camera1.enabled = !camera1.enabled;
        camera2.enabled = !camera2.enabled;
    }
}
