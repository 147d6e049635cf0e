using UnityEngine;

public class CameraController : MonoBehaviour
{
    public GameObject player;
    private Vector3 offset;
    // Start is called before the first frame update
    private void Start()
    {
        // The offset is fixed at start, so the camera keeps its initial distance from the player.
        offset = transform.position - player.transform.position;
    }

    // Update is called once per frame
    private void LateUpdate()
    {
        // LateUpdate runs after the player has moved this frame, which avoids a one-frame lag.
        transform.position = player.transform.position + offset;
    }
}
