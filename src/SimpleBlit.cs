using UnityEngine;


/// <summary>
/// ExecuteInEditMode makes the transition material show in the editor view too.
/// </summary>
[ExecuteInEditMode]
public class SimpleBlit : MonoBehaviour
{
    public Material TransitionMaterial;
    void OnRenderImage(RenderTexture src, RenderTexture dst)
    {
        // With no material set, the image is copied unchanged.
        if (TransitionMaterial != null)
            Graphics.Blit(src, dst, TransitionMaterial);
        else
            Graphics.Blit(src, dst);
    }

}
