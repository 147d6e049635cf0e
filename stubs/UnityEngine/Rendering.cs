// A stand-in for the Unity engine, not the engine: no renderer, only the colours that a screen of
// one colour would show, and sound that is only muted or not.
using System.Linq;

namespace UnityEngine
{
    public class SpriteRenderer : Component
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    public class AudioSource : Component
    {
        public bool mute;
    }

    public class Material
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    /// <summary>
    /// Holds one colour, clear at first.
    /// </summary>
    public class RenderTexture
    {
        public Color color;
    }

    public static class Graphics
    {
        public static void Blit(RenderTexture source, RenderTexture dest) => dest.color = source.color;

        public static void Blit(RenderTexture source, RenderTexture dest, Material mat) =>
            dest.color = new Color(source.color.r * mat.color.r, source.color.g * mat.color.g,
                source.color.b * mat.color.b, source.color.a * mat.color.a);
    }

    public class Camera : Component
    {
        public bool enabled = true;
        public Color backgroundColor;

        // What the screen shows: the image of the last camera that rendered this frame.
        public static Color screen { get; private set; }

        internal static void RenderAll()
        {
            screen = new Color();
            foreach (var camera in Engine.All<Camera>())
            {
                if (!camera.enabled)
                    continue;
                var src = new RenderTexture { color = camera.backgroundColor };
                var dst = new RenderTexture();
                bool blitted = false;
                foreach (var b in camera.gameObject.components.OfType<MonoBehaviour>())
                    blitted |= b.Call("OnRenderImage", src, dst);
                screen = (blitted ? dst : src).color;
            }
        }
    }
}
