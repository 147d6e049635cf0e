/*
 * Lets the player pick up and drop one Collectable with the PickUp button. A held item is parented
 * to collectableSlot and its physics is switched off. numItemsCollected is raised by DropZone and
 * read by Fade and HomeSong.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Player : MonoBehaviour
{
    private Rigidbody2D rb2d;
    private Collectable heldCollectable;
    public Transform collectableSlot;
    public float pickupRange;
    public int numItemsCollected;
    private float distanceFromHome;
    private bool hasCollectable;

    /// <summary>
    /// Derived from heldCollectable, so Collect and Drop change it by setting or clearing that
    /// reference.
    /// </summary>
    public bool HasCollectable
    {
        get { return heldCollectable != null; }
    }
    // Start is called before the first frame update
    private void Start()
    {
        rb2d = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    private void Update()
    {
        if (!HasCollectable)
        {
            if (Input.GetButtonDown("PickUp"))
            {
                Collect();
            }
        }

        else
        {
            if (Input.GetButtonDown("PickUp"))
            {
                Drop();
            }
        }
    }
    private void Collect()
    {
        // Only colliders on the Collectables layer within pickupRange of the body count. If
        // several overlap, OverlapCircle returns one of them.
        var hitInfo = Physics2D.OverlapCircle(rb2d.position, pickupRange, 1 << LayerMask.NameToLayer("Collectables"));
        print(hitInfo);
        if (hitInfo != null)
        {
            
            Collectable collectable = hitInfo.GetComponent<Collectable>();
            if (collectable != null)
            {
                heldCollectable = collectable;
                heldCollectable.transform.parent = collectableSlot;
                // With simulation off, physics no longer moves the item, so it follows the slot.
                heldCollectable.GetComponent<Rigidbody2D>().simulated = false;
            }
        }
    }
    private void Drop()
    {
        /*get transform
        change parent
        enable physics*/
        heldCollectable.transform.SetParent(null);
        // Physics is re-enabled before the reference is cleared, so the item falls under physics
        // again.
        heldCollectable.GetComponent<Rigidbody2D>().simulated = true;
        heldCollectable = null;
    }
    private void UseCollectable()
    {
    }
}
