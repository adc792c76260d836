// Engine stand-in (not the engine itself): animator parameters, renderer colours, cameras, UI rects
// and gizmos. Nothing is drawn; only the members that the game's scripts and the host call.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum AnimatorUpdateMode { Normal, UnscaledTime }

    // Holds the parameters that scripts set, so that a caller can read them back.
    public class Animator : Behaviour
    {
        Dictionary<string, object> parameters = new Dictionary<string, object>();

        public AnimatorUpdateMode updateMode { get; set; }

        public void SetTrigger(string name) => parameters[name] = true;
        public void SetBool(string name, bool value) => parameters[name] = value;
        public void SetFloat(string name, float value) => parameters[name] = value;
        public bool GetBool(string name) => parameters.TryGetValue(name, out object v) && v is bool b && b;

        internal override void Copied() => parameters = new Dictionary<string, object>(parameters);
    }

    public class Material
    {
        public Color color { get; set; } = Color.white;
    }

    public class Renderer : Component
    {
        public Material material { get; set; } = new Material();

        internal override void Copied() => material = new Material { color = material.color };
    }

    public class SpriteRenderer : Renderer
    {
        public Color color { get; set; } = Color.white;
    }

    public class Camera : Behaviour
    {
        // The Camera on the object tagged MainCamera.
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
    }

    public class RectTransform
    {
        public enum Axis { Horizontal, Vertical }

        public Rect rect { get; private set; }

        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            Rect r = rect;
            if (axis == Axis.Horizontal) r.width = size;
            else r.height = size;
            rect = r;
        }
    }

    // Editor drawing: nothing is drawn here.
    public static class Gizmos
    {
        public static Color color { get; set; }
        public static void DrawWireSphere(Vector3 center, float radius) { }
        public static void DrawLine(Vector3 from, Vector3 to) { }
    }
}
