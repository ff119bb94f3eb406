// Stand-in for Unity's scene management: scenes are builders the host registers by build index and name.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single,
        Additive
    }

    public struct Scene
    {
        internal int handle;
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        private static readonly Dictionary<int, (string name, Action build)> registered = new Dictionary<int, (string, Action)>();
        private static readonly List<Scene> loaded = new List<Scene>();
        private static Scene active;
        private static Scene? building;
        private static int handles;

        internal static Scene Target => building ?? active;

        public static void RegisterScene(int buildIndex, string name, Action build) => registered[buildIndex] = (name, build);

        /// <summary>
        /// The scene is built before this returns, unlike Unity, which completes LoadScene in the
        /// next frame.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex) => LoadSceneAsync(sceneBuildIndex, LoadSceneMode.Single);

        /// <summary>
        /// The build action runs synchronously, so the returned AsyncOperation has nothing pending,
        /// unlike Unity, which loads over later frames. An unregistered index throws
        /// KeyNotFoundException here, while Unity logs an error.
        /// </summary>
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode)
        {
            (string name, Action build) = registered[sceneBuildIndex];
            if (mode == LoadSceneMode.Single)
                foreach (Scene s in loaded.ToArray()) Unload(s);
            var scene = new Scene { handle = ++handles, name = name };
            loaded.Add(scene);
            if (active.handle == 0) active = scene;
            Scene? outer = building;
            building = scene;
            build();
            building = outer;
            return new AsyncOperation();
        }

        public static Scene GetSceneByName(string name) => loaded.FirstOrDefault(s => s.name == name);

        public static void SetActiveScene(Scene scene) => active = scene;

        public static AsyncOperation UnloadSceneAsync(string sceneName)
        {
            Scene scene = GetSceneByName(sceneName);
            if (scene.handle == 0) return null;
            Unload(scene);
            return new AsyncOperation();
        }

        private static void Unload(Scene scene)
        {
            loaded.Remove(scene);
            foreach (GameObject go in Engine.objects.OfType<GameObject>().ToArray())
                if (go.scene.handle == scene.handle && !go.dontDestroy) Object.Destroy(go);
            if (active.handle == scene.handle) active = loaded.FirstOrDefault();
        }

        internal static void Forget()
        {
            loaded.Clear();
            active = default;
            building = null;
        }
    }
}
