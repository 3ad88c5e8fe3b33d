// Stand-in for the Unity engine, which is not rebuilt: scenes are loaded and unloaded at the end of
// the frame; the host builds a scene's objects from sceneLoaded, and their Awake and OnEnable run
// once it has built them all, as if the scene file had been read.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// Scene loads and unloads wait in a queue until the host calls Process. A load builds the
    /// scene's objects through sceneLoaded and then wakes those still live. A Single load first
    /// unloads every listed scene.
    /// </summary>
    public enum LoadSceneMode { Single, Additive }

    internal class SceneData
    {
        internal readonly string name;
        internal readonly List<GameObject> roots = new List<GameObject>();
        internal bool loaded = true;

        internal SceneData(string name) { this.name = name; }
    }

    public struct Scene
    {
        internal readonly SceneData data;

        internal Scene(SceneData data) { this.data = data; }

        public string name => data?.name;
        public bool isLoaded => data != null && data.loaded;
    }

    /// <summary>
    /// An empty class in this stub, unlike Unity's AsyncOperation, which reports isDone and
    /// progress.
    /// </summary>
    public class AsyncOperation : YieldInstruction { }

    public static class SceneManager
    {
        internal static readonly SceneData dontDestroy = new SceneData("DontDestroyOnLoad");
        private static readonly List<SceneData> scenes = new List<SceneData> { new SceneData("") };
        private static SceneData active = scenes[0], building;
        private static readonly List<System.Action> queued = new List<System.Action>();

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        /// <summary>Where a new object goes: the scene being built, else the active one.</summary>
        internal static SceneData Target => building ?? active;

        public static Scene GetActiveScene() => new Scene(active);

        public static Scene GetSceneByName(string name) => new Scene(scenes.FirstOrDefault(s => s.name == name));

        public static bool SetActiveScene(Scene scene)
        {
            if (!scene.isLoaded) return false;
            active = scene.data;
            return true;
        }

        /// <summary>By name or by path ("Assets/Scenes/Main.unity").</summary>
        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) =>
            queued.Add(() => Load(Path.GetFileNameWithoutExtension(sceneName), mode));

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            LoadScene(sceneName, mode);
            return new AsyncOperation();
        }

        public static AsyncOperation UnloadSceneAsync(Scene scene)
        {
            queued.Add(() => Unload(scene.data));
            return new AsyncOperation();
        }

        internal static void Process()
        {
            while (queued.Count > 0)
            {
                System.Action next = queued[0];
                queued.RemoveAt(0);
                next();
            }
        }

        private static void Load(string name, LoadSceneMode mode)
        {
            if (mode == LoadSceneMode.Single)
                foreach (SceneData old in scenes.ToList()) Unload(old);
            var scene = new SceneData(name);
            scenes.Add(scene);
            if (mode == LoadSceneMode.Single) active = scene;
            building = scene;
            Engine.deferred = new List<MonoBehaviour>();
            sceneLoaded?.Invoke(new Scene(scene), mode);
            List<MonoBehaviour> built = Engine.deferred;
            Engine.deferred = null;
            foreach (MonoBehaviour mb in built.Distinct())
                if (mb.owner.IsLive) Engine.Wake(mb);
            building = null;
        }

        private static void Unload(SceneData scene)
        {
            if (scene == null || !scene.loaded) return;
            foreach (GameObject root in scene.roots.ToList()) Engine.DestroyNow(root);
            scene.loaded = false;
            scenes.Remove(scene);
            if (active == scene) active = scenes.FirstOrDefault() ?? new SceneData("");
        }
    }
}
