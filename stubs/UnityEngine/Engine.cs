// A stand-in for the Unity engine, not the engine: the frame loop that the host runs, time and input.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// Runs one frame at a time in Unity's order; the host calls Frame.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly List<Routine> routines = new List<Routine>();
        private static int frameCount;
        internal static double time => frameCount * 0.02;

        private class Routine
        {
            public IEnumerator steps;
            public object wait;
            public int frame;
            public double wakeAt;
        }

        public static void Frame()
        {
            frameCount++;
            foreach (var b in All<MonoBehaviour>())
            {
                if (!b.started && b.gameObject.activeInHierarchy)
                {
                    b.started = true;
                    b.Call("Start");
                }
            }
            Send("FixedUpdate");
            Physics2D.Step();
            Resume(r => r.wait is WaitForFixedUpdate);
            Send("Update");
            // A routine that yielded null this frame waits for the next one.
            Resume(r => r.wait == null ? r.frame < frameCount : r.wait is WaitForSeconds && time >= r.wakeAt - 1e-6);
            Send("LateUpdate");
            Camera.RenderAll();
            Input.pressed.Clear();
            SceneManager.Apply();
        }

        internal static List<T> All<T>() =>
            objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().ToList();

        internal static void Clear()
        {
            objects.Clear();
            routines.Clear();
        }

        internal static void StartRoutine(IEnumerator steps)
        {
            var routine = new Routine { steps = steps };
            routines.Add(routine);
            Advance(routine);
        }

        private static void Send(string message)
        {
            foreach (var b in All<MonoBehaviour>())
                if (b.gameObject.activeInHierarchy)
                    b.Call(message);
        }

        private static void Resume(System.Func<Routine, bool> due)
        {
            foreach (var routine in routines.Where(due).ToList())
                Advance(routine);
        }

        private static void Advance(Routine routine)
        {
            routine.frame = frameCount;
            if (!routine.steps.MoveNext())
            {
                routines.Remove(routine);
                return;
            }
            routine.wait = routine.steps.Current;
            if (routine.wait is WaitForSeconds w)
                routine.wakeAt = time + w.seconds;
        }
    }

    public static class Time
    {
        /// <summary>
        /// Here deltaTime is always 0.02 and FixedUpdate runs exactly once per frame. In Unity,
        /// deltaTime is the measured frame time and FixedUpdate runs zero or more times per frame.
        /// </summary>
        public static float deltaTime => 0.02f;
        public static float fixedDeltaTime => 0.02f;
    }

    /// <summary>
    /// The host holds axes and presses buttons or keys; a press is seen in the next frame only.
    /// </summary>
    public static class Input
    {
        private static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static readonly HashSet<string> pressed = new HashSet<string>();

        public static void SetAxis(string axisName, float value) => axes[axisName] = value;
        public static void Press(string name) => pressed.Add(name);

        /// <summary>
        /// An axis that was never set reads 0 here, whereas Unity throws for an axis not set up in
        /// its input settings.
        /// </summary>
        public static float GetAxisRaw(string axisName) => axes.TryGetValue(axisName, out var value) ? value : 0;
        public static bool GetButtonDown(string buttonName) => pressed.Contains(buttonName);
        public static bool GetKeyDown(string name) => pressed.Contains(name);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class WaitForFixedUpdate
    {
    }
}
