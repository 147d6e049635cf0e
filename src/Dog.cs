/*
 * Plays a short scene driven by the dog's position relative to the player. The dog walks left,
 * then shows its back sprite and climbs, then switches to heart and walking sprites and fades in a
 * black overlay. Sprites are shown or hidden only by setting their alpha; no object is
 * deactivated. Update picks the phase each frame from the current positions.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Dog : MonoBehaviour
{
    public GameObject player;
    public float speed;
    public GameObject dogBack;
    public GameObject heart;
    public GameObject black;
    public GameObject dogWalk;

    private void Start()
    {
        // Hides the back sprite at start so only the dog's own sprite shows while it walks in.
        Color tmp = dogBack.GetComponent<SpriteRenderer>().color;
        tmp.a = 0f;
        dogBack.GetComponent<SpriteRenderer>().color = tmp;
    }
    // Update is called once per frame
    private void Update()
    {
        // Walks left while at least 2.5 units right of the player; with the player at x=0, walking
        // stops once x drops below 2.5.
        if (transform.position.x >= player.transform.position.x + 2.5f)
            DogMove();
        else
        {
            Color tmp = dogBack.GetComponent<SpriteRenderer>().color;
            tmp.a = 1f;
            dogBack.GetComponent<SpriteRenderer>().color = tmp;

            tmp = GetComponent<SpriteRenderer>().color;
            tmp.a = 0f;
            GetComponent<SpriteRenderer>().color = tmp;

            // Climbs until more than 0.15 above the player's y. After that this branch runs every
            // frame, so Fade is called on each later frame.
            if (transform.position.y <= player.transform.position.y + 0.15f)
                DogMoveUp();
            else
            {
                tmp = dogBack.GetComponent<SpriteRenderer>().color;
                tmp.a = 0f;
                dogBack.GetComponent<SpriteRenderer>().color = tmp;

                tmp = GetComponent<SpriteRenderer>().color;
                tmp.a = 0f;
                GetComponent<SpriteRenderer>().color = tmp;

                tmp = heart.GetComponent<SpriteRenderer>().color;
                tmp.a = 1f;
                heart.GetComponent<SpriteRenderer>().color = tmp;

                tmp = dogWalk.GetComponent<SpriteRenderer>().color;
                tmp.a = 1f;
                dogWalk.GetComponent<SpriteRenderer>().color = tmp;

                Fade();
            }
        }
    }
    private void DogMove()
    {
        // Assigning a Vector2 to position sets z to 0.
        transform.position = new Vector2(transform.position.x - speed *
               Time.deltaTime, transform.position.y);
    }

    private void DogMoveUp()
    {
        transform.position = new Vector2(transform.position.x, transform.position.y + speed *
               Time.deltaTime);
    }

    private void Fade()
    {
        StartCoroutine(FadeTo(1f, 0.8f));
    }

    private IEnumerator FadeTo(float aValue, float aTime)
    {
        // After 1.5 s, lerps the black sprite's alpha from its current value to aValue over aTime
        // seconds, with the colour kept white.
        yield return new WaitForSeconds(1.5f);
        float alpha = black.GetComponent<SpriteRenderer>().color.a;
        for (float t = 0.0f; t < 1.0f; t += Time.deltaTime / aTime)
        {
            Color newColor = new Color(1, 1, 1, Mathf.Lerp(alpha, aValue, t));
            black.GetComponent<SpriteRenderer>().color = newColor;
            yield return null;
        }
    }
}
