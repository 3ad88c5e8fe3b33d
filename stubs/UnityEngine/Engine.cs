// Stand-in for the Unity engine, which is not rebuilt: the frame loop that sends the scripts their
// messages (Awake, OnEnable, Start, Update, OnGUI, OnDisable), runs coroutines and bodies and
// destroys at the end of the frame. Host is the side the program that plays Unity's part calls.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>What the host, in Unity's place, calls: frames, held input and assets.</summary>
    public static class Host
    {
        /// <summary>Exceptions the scripts threw inside messages and coroutines; Unity logs them and goes on.</summary>
        public static readonly List<Exception> Errors = new List<Exception>();

        /// <summary>Runs one frame of the given length.</summary>
        public static void Step(float deltaTime) => Engine.Step(deltaTime);

        public static void SetKey(KeyCode key, bool held) => Input.Set(Input.keys, Input.keysDown, key, held);

        public static void SetButton(string button, bool held) => Input.Set(Input.buttons, Input.buttonsDown, button, held);

        public static void SetAxis(string axis, float value) => Input.axes[axis] = value;

        /// <summary>Adds an asset by path: in no scene, found by nothing, sent no messages; its clones are live.</summary>
        public static void AddAsset(string path, Object asset)
        {
            if (asset is GameObject go && go.transform.parent == null)
            {
                go.sceneData?.roots.Remove(go);
                go.isAsset = true;
            }
            Engine.assets[path] = asset;
        }
    }

    internal static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
        internal static List<MonoBehaviour> deferred;
        internal static double time;
        internal static int frame;
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal static void Step(float deltaTime)
        {
            frame++;
            time += deltaTime;
            Time.deltaTime = deltaTime;
            List<MonoBehaviour> pending;
            while ((pending = Behaviours().Where(mb => !mb.started && mb.enabled).ToList()).Count > 0)
            {
                foreach (MonoBehaviour mb in pending)
                {
                    mb.started = true;
                    if (mb.owner.IsLive && mb.enabled) Send(mb, "Start");
                }
            }
            // Each body moves once a frame by the frame's length, ahead of Update, where Unity
            // steps physics at a fixed timestep and sends FixedUpdate; no FixedUpdate is sent
            // here.
            foreach (Rigidbody2D body in Object.FindObjectsOfType<Rigidbody2D>()) body.Simulate(deltaTime);
            // Only Update is sent here; this stub sends no LateUpdate, which Unity sends after
            // every Update.
            foreach (MonoBehaviour mb in Behaviours().ToList())
                if (mb.started && mb.enabled && mb.owner.IsLive && !mb.destroyed) Send(mb, "Update");
            foreach (Coroutine c in coroutines.ToList())
            {
                if (c.done || c.owner.destroyed) coroutines.Remove(c);
                else if (frame > c.afterFrame && Time.time >= c.resumeAt) Advance(c);
            }
            GUI.Labels.Clear();
            // OnGUI is sent once a frame here, where Unity may send it more than once a frame,
            // once for each GUI event such as layout and repaint.
            foreach (MonoBehaviour mb in Behaviours().ToList())
                if (mb.started && mb.enabled && mb.owner.IsLive) Send(mb, "OnGUI");
            FlushDestroy();
            SceneManager.Process();
            Input.keysDown.Clear();
            Input.buttonsDown.Clear();
        }

        private static IEnumerable<MonoBehaviour> Behaviours() =>
            objects.Where(go => go.IsLive).SelectMany(go => go.components.OfType<MonoBehaviour>()).ToList();

        /// <summary>Awake once, then OnEnable, on an object that has become live; held back while a scene is built.</summary>
        internal static void Wake(MonoBehaviour mb)
        {
            if (deferred != null)
            {
                deferred.Add(mb);
                return;
            }
            if (!mb.awake)
            {
                mb.awake = true;
                Send(mb, "Awake");
            }
            if (mb.enabled && mb.owner.IsLive && !mb.destroyed) Send(mb, "OnEnable");
        }

        /// <summary>An object and its active children have become live or stopped being live.</summary>
        internal static void Activate(GameObject go, bool live)
        {
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
            {
                if (live) Wake(mb);
                else if (mb.awake && mb.enabled)
                {
                    Send(mb, "OnDisable");
                    mb.StopAllCoroutines();
                }
            }
            foreach (Transform child in go.transform.children.ToList())
                if (child.gameObject.active) Activate(child.gameObject, live);
        }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name);
            return methods[(type, name)] = found;
        }

        internal static void Send(MonoBehaviour mb, string name, object value = null)
        {
            MethodInfo method = FindMethod(mb.GetType(), name);
            if (method == null) return;
            try
            {
                method.Invoke(mb, method.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                Log(e.InnerException);
            }
        }

        private static void Log(Exception e)
        {
            Host.Errors.Add(e);
            Debug.Log(e);
        }

        internal static Coroutine Run(Coroutine c)
        {
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        private static void Advance(Coroutine c)
        {
            try
            {
                if (!c.routine.MoveNext())
                {
                    c.done = true;
                    return;
                }
            }
            catch (Exception e)
            {
                c.done = true;
                Log(e);
                return;
            }
            c.afterFrame = frame;
            c.resumeAt = c.routine.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0;
        }

        internal static void FlushDestroy()
        {
            while (pendingDestroy.Count > 0)
            {
                List<Object> batch = pendingDestroy.ToList();
                pendingDestroy.Clear();
                foreach (Object o in batch) DestroyNow(o);
            }
        }

        internal static void DestroyNow(Object o)
        {
            // Destroying a component or an object sends only OnDisable here; Unity also sends
            // OnDestroy to each destroyed MonoBehaviour that had been awake.
            if (o.destroyed) return;
            if (o is GameObject go)
            {
                if (go.IsLive) Activate(go, false);
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                else go.sceneData?.roots.Remove(go);
                MarkDestroyed(go);
            }
            else if (o is Component c)
            {
                if (c is MonoBehaviour mb && mb.awake && mb.enabled && c.owner.IsLive) Send(mb, "OnDisable");
                c.destroyed = true;
                c.owner.components.Remove(c);
            }
        }

        private static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            objects.Remove(go);
            foreach (Component c in go.components) c.destroyed = true;
            foreach (Transform child in go.transform.children) MarkDestroyed(child.gameObject);
        }
    }
}
