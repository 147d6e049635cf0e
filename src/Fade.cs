/*
 * Fades this sprite's alpha toward a level set by how many items the player has delivered.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
public class Fade : MonoBehaviour
{
    public Player player;
    public void UpdateBG()
    {
        print("HERE");
        // The target is 1 − n/9. For example, 0 items gives 1, 3 gives about 0.667, and 9 gives 0.
        StartCoroutine(FadeTo(1.0f-(1/9f) * player.numItemsCollected, 0.5f));
    }
    IEnumerator FadeTo(float aValue, float aTime)
    {
        float alpha = GetComponent<SpriteRenderer>().color.a;
        for (float t = 0.0f; t < 1.0f; t += Time.deltaTime / aTime)
        {
            Color newColor = new Color(1, 1, 1, Mathf.Lerp(alpha, aValue, t));
            GetComponent<SpriteRenderer>().color = newColor;
            yield return null;
        }
    }
}
