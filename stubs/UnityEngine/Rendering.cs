// Stand-in for the Unity engine, which is not rebuilt: no renderer, only the state the scripts set
// and read (sprites, colours, draw order, camera, animator parameters and clips), and the gizmo
// lines and GUI labels drawn in a frame, kept so they can be read back.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Sprite : Object { }

    public class TextAsset : Object
    {
        public string text { get; }

        public TextAsset(string text) { this.text = text; }
    }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
        public bool flipX;
        /// <summary>Unity keeps the order in 16 bits: a value beyond that range is clamped.</summary>
        public int sortingOrder { get => order; set => order = System.Math.Clamp(value, short.MinValue, short.MaxValue); }
        [SerializeField] private int order;
        public string sortingLayerName = "Default";
        public Vector2 size = Vector2.one;

        public Bounds bounds => new Bounds(transform.position, new Vector3(size.x, size.y, 0));
    }

    public class Canvas : Behaviour { }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public float aspect = (float)Screen.width / Screen.height;

        /// <summary>The enabled camera tagged MainCamera.</summary>
        public static Camera main => FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera");

        /// <summary>Orthographic: the camera's position is the middle of the screen.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            float pixelsPerUnit = Screen.height / (2 * orthographicSize);
            Vector3 offset = position - transform.position;
            return new Vector3(offset.x * pixelsPerUnit + Screen.width / 2f, offset.y * pixelsPerUnit + Screen.height / 2f, offset.z);
        }
    }

    public class AnimationClip : Object
    {
        public float length;
    }

    public struct AnimatorClipInfo
    {
        public AnimationClip clip;
    }

    /// <summary>The host's controller: its first clip plays first, and a trigger may switch to another.</summary>
    public class RuntimeAnimatorController : Object
    {
        public List<AnimationClip> animationClips = new List<AnimationClip>();
        public Dictionary<string, AnimationClip> triggers = new Dictionary<string, AnimationClip>();
    }

    public class Animator : Behaviour
    {
        [SerializeField] private RuntimeAnimatorController controller;
        private AnimationClip current;
        private readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

        public RuntimeAnimatorController runtimeAnimatorController
        {
            get => controller;
            set { controller = value; current = null; }
        }

        public void SetBool(string name, bool value) => parameters[name] = value;
        public void SetFloat(string name, float value) => parameters[name] = value;
        public void SetInteger(string name, int value) => parameters[name] = value;
        public bool GetBool(string name) => parameters.TryGetValue(name, out object v) && (bool)v;
        public float GetFloat(string name) => parameters.TryGetValue(name, out object v) ? (float)v : 0;
        public int GetInteger(string name) => parameters.TryGetValue(name, out object v) ? (int)v : 0;

        public void SetTrigger(string name)
        {
            if (controller != null && controller.triggers.TryGetValue(name, out AnimationClip next)) current = next;
        }

        public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex)
        {
            AnimationClip clip = current ?? controller?.animationClips.FirstOrDefault();
            return clip == null ? new AnimatorClipInfo[0] : new[] { new AnimatorClipInfo { clip = clip } };
        }
    }

    public static class Gizmos
    {
        /// <summary>Lines drawn so far; the host clears it.</summary>
        public static readonly List<(Vector3 from, Vector3 to, Color color)> Lines = new List<(Vector3, Vector3, Color)>();

        public static Color color = Color.white;

        public static void DrawLine(Vector3 from, Vector3 to) => Lines.Add((from, to, color));

        public static void DrawRay(Vector3 from, Vector3 direction) => DrawLine(from, from + direction);
    }

    public class GUIContent
    {
        public readonly string text;

        public GUIContent(string text) { this.text = text; }
    }

    public class GUIStyle
    {
        /// <summary>A plain fixed-width estimate: 8 by 20 pixels a character.</summary>
        public Vector2 CalcSize(GUIContent content) => new Vector2(content.text.Length * 8, 20);
    }

    public class GUISkin
    {
        public GUIStyle label = new GUIStyle();
    }

    public static class GUI
    {
        /// <summary>Labels drawn in the last frame.</summary>
        public static readonly List<(Rect position, string text)> Labels = new List<(Rect, string)>();

        public static GUISkin skin { get; } = new GUISkin();

        public static void Label(Rect position, string text) => Labels.Add((position, text));
    }
}
