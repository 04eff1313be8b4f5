// Stand-in for the Unity engine: scenes in build order, each a name and the host's code that
// builds it. A load replaces the scene at the end of the frame.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        private static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
        private static int active = -1;

        public static int sceneCountInBuildSettings { get { return scenes.Count; } }

        // The host's part: the next scene in build order.
        public static void AddToBuild(string name, Action build)
        {
            scenes.Add(new KeyValuePair<string, Action>(name, build));
        }

        public static Scene GetActiveScene()
        {
            return new Scene { name = active < 0 ? "" : scenes[active].Key, buildIndex = active };
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            if (sceneBuildIndex < 0 || sceneBuildIndex >= scenes.Count)
                throw new ArgumentException("Scene " + sceneBuildIndex + " is not in the build");
            Engine.sceneToLoad = sceneBuildIndex;
        }

        public static void LoadScene(string sceneName)
        {
            LoadScene(scenes.FindIndex(s => s.Key == sceneName));
        }

        public static void LoadSceneAsync(string sceneName)
        {
            LoadScene(sceneName);
        }

        internal static Action Open(int sceneBuildIndex)
        {
            active = sceneBuildIndex;
            return scenes[sceneBuildIndex].Value;
        }
    }
}
