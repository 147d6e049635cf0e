// A stand-in for the Unity engine, not the engine: the UI image is only its colour.
namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Color color = new Color(1, 1, 1, 1);
    }
}
