/*
 * Fades a UI image to black when something collides with this object. It then moves the colliding
 * object to destintation, switches cameras, and fades back to clear. The overload that takes a
 * Transform does the teleport; the two-argument overload only fades. Each collision starts its own
 * coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class Teleporter : MonoBehaviour
{
    public Transform destintation;
    public Image image;

    // Start is called before the first frame update
    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        // The collider's transform is carried into the coroutine so it can be moved after the
        // fade.
        StartCoroutine(FadeTo(1.0f, 0.2f, collision.gameObject.transform));
    }

    private IEnumerator FadeTo(float aValue, float aTime, Transform _transform)
    {
        float alpha = image.color.a;
        for (float t = 0.0f; t < 1.0f; t += Time.deltaTime / aTime)
        {
            Color newColor = new Color(0, 0, 0, Mathf.Lerp(alpha, aValue, t));
            image.color = newColor;
            yield return null;
        }
        // The loop stops before t reaches 1, so the exact target alpha is set here.
        image.color = new Color(0, 0, 0, aValue);
        Teleport(_transform, destintation);
        // Needs a CameraSwitchScript on this same object.
        GetComponent<CameraSwitchScript>().SwitchCameras();
    }

    private IEnumerator FadeTo(float aValue, float aTime)
    {
        float alpha = image.color.a;
        for (float t = 0.0f; t < 1.0f; t += Time.deltaTime / aTime)
        {
            Color newColor = new Color(0, 0, 0, Mathf.Lerp(alpha, aValue, t));
            image.color = newColor;
            yield return null;
        }
        image.color = new Color(0, 0, 0, aValue);
    }

    private void Teleport(Transform target, Transform destination)
    {
        target.position = destintation.position;
        // Moves the target to destintation's position, then starts a 0.2 s fade back to
        // transparent.
        StartCoroutine(FadeTo(0.0f, 0.2f));
    }
}
