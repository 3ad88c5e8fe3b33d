// Stand-in for the Unity engine, which is not rebuilt: the base of every engine object, with
// Unity's destroyed-is-null comparison, cloning, deferred destruction and object searches.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        private string objName;
        internal bool destroyed;

        public string name
        {
            get => this is Component c ? c.gameObject.objName : objName;
            set { if (this is Component c) c.gameObject.objName = value; else objName = value; }
        }

        public override string ToString() => $"{name} ({GetType().FullName})";

        private static bool Alive(Object o) => (object)o != null && !o.destroyed;

        public static bool operator ==(Object a, Object b)
        {
            if (!Alive(a) || !Alive(b)) return !Alive(a) && !Alive(b);
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static implicit operator bool(Object o) => Alive(o);

        public override bool Equals(object other) => other is Object o ? this == o : other == null && !Alive(this);

        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// Only GameObjects can be cloned here: a component given as the original fails the cast,
        /// where Unity clones the component's object and returns the matching component.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object => (T)(Object)Clone((GameObject)(Object)original, null);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var clone = Clone((GameObject)(Object)original, t => { t.position = position; t.rotation = rotation; });
            return (T)(Object)clone;
        }

        /// <summary>Destroyed at the end of the frame, as Unity does.</summary>
        public static void Destroy(Object obj)
        {
            if (Alive(obj)) Engine.pendingDestroy.Add(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject root = (target is Component c ? c.gameObject : (GameObject)target).transform.Root.gameObject;
            root.sceneData.roots.Remove(root);
            root.sceneData = SceneManagement.SceneManager.dontDestroy;
            root.sceneData.roots.Add(root);
        }

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var found = new List<T>();
            foreach (GameObject go in Engine.objects)
            {
                if (!go.IsLive) continue;
                foreach (Component c in go.components)
                    if (c is T t && !c.destroyed) found.Add(t);
            }
            return found.ToArray();
        }

        #region Cloning
        private static GameObject Clone(GameObject original, Action<Transform> place)
        {
            var map = new Dictionary<object, object>();
            GameObject clone = CloneTree(original, map, true);
            clone.name = original.name + "(Clone)";
            foreach (var pair in map)
                if (pair.Key is Component from && !(from is Transform))
                    CopyFields(from, (Component)pair.Value, map);
            place?.Invoke(clone.transform);
            clone.SetActive(original.activeSelf);
            return clone;
        }

        private static GameObject CloneTree(GameObject original, Dictionary<object, object> map, bool root)
        {
            var go = new GameObject(original.name, root);
            go.tag = original.tag;
            go.layer = original.layer;
            go.active = false;
            map[original] = go;
            map[original.transform] = go.transform;
            go.transform.localPosition = original.transform.localPosition;
            go.transform.rotation = original.transform.rotation;
            go.transform.localScale = original.transform.localScale;
            foreach (Component c in original.components)
                if (!(c is Transform)) map[c] = go.AddComponent(c.GetType());
            foreach (Transform child in original.transform.children)
            {
                GameObject childClone = CloneTree(child.gameObject, map, false);
                childClone.transform.SetParent(go.transform, false);
                childClone.active = child.gameObject.active;
            }
            return go;
        }

        /// <summary>Copies what Unity serializes: public fields and [SerializeField] ones.</summary>
        private static void CopyFields(Component from, Component to, Dictionary<object, object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    // Readonly public fields are copied too, and objects of plain serializable
                    // classes are shared between original and clone rather than copied, where
                    // Unity skips readonly fields and gives the clone its own copies.
                    f.SetValue(to, Remap(f.GetValue(from), map));
                }
            }
        }

        private static object Remap(object value, Dictionary<object, object> map)
        {
            if (value != null && map.TryGetValue(value, out object mapped)) return mapped;
            if (value is Array array)
            {
                var copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(Remap(item, map));
                return copy;
            }
            return value;
        }
        #endregion
    }
}
