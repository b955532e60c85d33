/*
 * Stand-in for Unity's UnityEngine.SceneManagement: scenes are built in code by the host, which
 * registers a builder for each name. LoadScene takes effect at the end of the frame; static fields
 * live on, as in Unity.
 */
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
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static string active;

        /// <summary>Registers the code that builds the named scene's objects.</summary>
        public static void AddScene(string name, Action build) => builders[name] = build;

        public static void LoadScene(string sceneName) => EngineLoop.sceneToLoad = sceneName;

        public static Scene GetActiveScene() => new Scene { name = active };

        internal static void Build(string name)
        {
            active = name;
            builders[name]();
        }
    }
}
