/*
 * Loads the scene at build index 0 twenty-five seconds after Start.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class BackToMain : MonoBehaviour
{
    private void Start()
    {
        Invoke(nameof(LoadMain), 25);
    }

    private void LoadMain()
    {
        SceneManager.LoadScene(0);
    }
}
