// Stand-in for the Unity engine: scene loading. Scene files are not written; the host builds each scene on sceneLoaded.
using System;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public enum LoadSceneMode
    {
        Single,
    }

    public static class SceneManager
    {
        static string active = "", next;

        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        /// <summary>
        /// The load happens at the end of the frame.
        /// </summary>
        public static void LoadScene(string sceneName) => next = sceneName;

        public static Scene GetActiveScene() => new Scene { name = active };

        internal static void Reset() => (active, next) = ("", null);

        /// <summary>
        /// Every object not kept by DontDestroyOnLoad goes, then the new scene is active.
        /// </summary>
        internal static void Finish()
        {
            if (next == null)
            {
                return;
            }
            GameObject.all.Where(o => !o.keep).ToList().ForEach(o => o.destroyed = true);
            (active, next) = (next, null);
            sceneLoaded?.Invoke(GetActiveScene(), LoadSceneMode.Single);
        }
    }
}
