// Stand-in for the Unity engine, which is not rebuilt: a scene object holding components, with
// activation (Awake, OnEnable, OnDisable), searches by name and tag, and SendMessage.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        internal bool isAsset;
        internal SceneData sceneData;

        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; }
        public GameObject gameObject => this;
        public Scene scene => new Scene(transform.Root.gameObject.sceneData);
        public bool activeSelf => active;

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool root)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.objects.Add(this);
            if (root)
            {
                sceneData = SceneManager.Target;
                sceneData.roots.Add(this);
            }
        }

        /// <summary>Active in a loaded scene, with every parent active; assets never are.</summary>
        internal bool IsLive => !destroyed && active && (transform.parent != null
            ? transform.parent.gameObject.IsLive
            : !isAsset && sceneData != null && sceneData.loaded);

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool was = IsLive;
            active = value;
            if (was != IsLive) Engine.Activate(this, !was);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        internal Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type, true);
            component.gameObject = this;
            components.Add(component);
            if (component is MonoBehaviour mb && IsLive) Engine.Wake(mb);
            return component;
        }

        public T GetComponent<T>() => GetComponents<T>().FirstOrDefault();

        public T[] GetComponents<T>() => components.Where(c => !c.destroyed).OfType<T>().ToArray();

        /// <summary>Depth first, self included, on active objects only.</summary>
        public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            if (!includeInactive && !IsLive) return default;
            T own = GetComponent<T>();
            if (own != null) return own;
            foreach (Transform child in transform.children)
            {
                T found = child.gameObject.GetComponentInChildren<T>(includeInactive);
                if (found != null) return found;
            }
            return default;
        }

        /// <summary>An active object by name, or by a path of names such as "Canvas/Panel".</summary>
        public static GameObject Find(string name)
        {
            string[] path = name.Split(new[] { '/' }, 2);
            foreach (GameObject go in Engine.objects.ToList())
            {
                if (!go.IsLive || go.name != path[0]) continue;
                if (path.Length == 1) return go;
                Transform found = go.transform.Find(path[1]);
                if (found != null && found.gameObject.IsLive) return found.gameObject;
            }
            return null;
        }

        /// <summary>
        /// A tag that matches nothing gives null here, also when the tag is not defined, where
        /// Unity throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.FirstOrDefault(go => go.IsLive && go.tag == tag);

        /// <summary>Calls the method, public or not, on every MonoBehaviour of this object.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            // A method name that no behaviour has is ignored without a word here, where Unity by
            // default logs an error that the message had no receiver.
            foreach (MonoBehaviour mb in GetComponents<MonoBehaviour>())
                Engine.Send(mb, methodName, value);
        }
    }
}
