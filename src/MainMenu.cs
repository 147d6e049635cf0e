using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Space fades a full-screen image to black, then loads MainScene.
/// </summary>
public class MainMenu : MonoBehaviour
{
    public Image image;
    // Start is called before the first frame update
    private void Start()
    {
        
    }

    // Update is called once per frame
    private void Update()
    {
        // Each press starts its own fade; the first one to finish loads the scene.
        if(Input.GetKeyDown("space"))
        {
            LoadSequence();
        }
    }

    private void LoadSequence()
    {
        StartCoroutine(FadeTo(1.0f, 0.5f));
    }

    private void LoadMainScene()
    {
        SceneManager.LoadScene("MainScene");
    }

    private IEnumerator FadeTo(float aValue, float aTime)
    {
        float alpha = image.color.a;
        for (float t = 0.0f; t < 1.0f; t += Time.deltaTime / aTime)
        {
            Color newColor = new Color(0,0,0, Mathf.Lerp(alpha, aValue, t));
            image.color = newColor;
            yield return null;
        }
        // The scene loads only once the fade loop has finished.
        LoadMainScene();
    }

    /// <summary>
    /// Same fade without loading a scene; nothing here starts it.
    /// </summary>
    private IEnumerator FadeToNormal(float aValue, float aTime)
    {
        float alpha = image.color.a;
        for (float t = 0.0f; t < 1.0f; t += Time.deltaTime / aTime)
        {
            Color newColor = new Color(0, 0, 0, Mathf.Lerp(alpha, aValue, t));
            image.color = newColor;
            yield return null;
        }
    }
}
