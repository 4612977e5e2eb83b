// Stand-in for UnityEngine.SceneManagement: a load takes effect on the next frame; every object
// not kept by DontDestroyOnLoad is destroyed, then sceneLoaded lets the host build the scene,
// whose objects wake once all of them are there.
using System;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        static string active = "", pending;
        internal static bool building;
        public static event Action<Scene> sceneLoaded;

        public static Scene GetActiveScene() => new Scene { name = active };
        public static void LoadScene(string sceneName) => pending = sceneName;

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            pending = sceneName;
            return new AsyncOperation();
        }

        internal static void LoadPending()
        {
            if (pending == null) return;
            active = pending;
            pending = null;
            foreach (var g in GameObject.roots.Where(g => !g.keep && !g.asset).ToArray()) g.Kill();
            // The new scene's objects wake together once the host has built them all.
            building = true;
            sceneLoaded?.Invoke(new Scene { name = active });
            building = false;
            foreach (var g in GameObject.roots.ToArray()) if (g.activeInHierarchy) g.Wake();
        }
    }
}
