// A stand-in for the Unity engine, not the engine: scenes are built by the host's code, and a load
// replaces the current scene at the end of the frame.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        // The host's build list, in build index order: each scene's name and the code that builds it.
        public static List<(string name, Action build)> buildList = new List<(string name, Action build)>();
        private static Scene activeScene;
        private static int? pending;

        public static Scene GetActiveScene() => activeScene;

        public static void LoadScene(int sceneBuildIndex) => pending = sceneBuildIndex;
        public static void LoadScene(string sceneName) => pending = buildList.FindIndex(s => s.name == sceneName);

        internal static void Apply()
        {
            if (pending == null)
                return;
            var (name, build) = buildList[pending.Value];
            pending = null;
            Engine.Clear();
            activeScene = new Scene { name = name };
            build();
        }
    }
}
