// Stand-in for UnityEngine (the engine is not rebuilt): the built-in components (Camera, Collider, Animation,
// AudioSource, Light, Renderer, MeshFilter), Physics picking by screen boxes, and blank assets. Nothing renders.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float nearClipPlane = 0.3f;
        public int cullingMask = -1;

        // The first enabled Camera on an active GameObject tagged "MainCamera".
        public static Camera main
        {
            get
            {
                return Player.Live().Where(g => g.tag == "MainCamera" && g.activeInHierarchy)
                    .SelectMany(g => g.components.OfType<Camera>()).FirstOrDefault(c => c.enabled);
            }
        }

        public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }

        // The ray carries this camera and the screen point (kept in GUI coordinates) for Physics.
        public Ray ScreenPointToRay(Vector3 position)
        {
            return new Ray { camera = this, guiPoint = new Vector2(position.x, Screen.height - position.y) };
        }

        internal override void CopyFrom(Component original, Dictionary<Object, Object> map)
        {
            base.CopyFrom(original, map);
            var o = (Camera)original;
            nearClipPlane = o.nearClipPlane; cullingMask = o.cullingMask;
        }
    }

    // A sphere for triggers (transform.position, radius) and, per camera, a box on the screen for picking.
    public class Collider : Component
    {
        public bool isTrigger;
        public float radius = 0.5f;
        Dictionary<string, KeyValuePair<Rect, float>> boxes = new Dictionary<string, KeyValuePair<Rect, float>>();

        // Host API: where the collider is seen by the camera of that GameObject name (GUI coordinates).
        public void SetScreenBox(string cameraObjectName, Rect guiBox, float distance)
        {
            boxes[cameraObjectName] = new KeyValuePair<Rect, float>(guiBox, distance);
        }

        // Host API: the box set for that camera, if any (for the start program's screen listing).
        public bool GetScreenBox(string cameraObjectName, out Rect guiBox)
        {
            bool found = boxes.TryGetValue(cameraObjectName, out var b);
            guiBox = b.Key;
            return found;
        }

        internal bool Hit(Ray ray, out float distance)
        {
            distance = 0;
            if (ray.camera == null || !boxes.TryGetValue(ray.camera.name, out var b) || !b.Key.Contains(ray.guiPoint)) return false;
            distance = b.Value;
            return true;
        }

        internal override void CopyFrom(Component original, Dictionary<Object, Object> map)
        {
            var o = (Collider)original;
            isTrigger = o.isTrigger; radius = o.radius;
            boxes = new Dictionary<string, KeyValuePair<Rect, float>>(o.boxes);
        }
    }

    public struct Ray
    {
        internal Camera camera;
        internal Vector2 guiPoint;
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
        public Transform transform { get { return collider != null ? collider.transform : null; } }
    }

    public static class Physics
    {
        // Colliders of active objects whose screen box for the ray's camera holds the point, layer in mask,
        // nearest first.
        public static RaycastHit[] RaycastAll(Ray ray, float distance, int layerMask)
        {
            var hits = new List<RaycastHit>();
            foreach (var go in Player.Live().Where(g => g.activeInHierarchy && (layerMask & (1 << g.layer)) != 0).ToList())
                foreach (var c in go.components.OfType<Collider>())
                    if (c.Hit(ray, out float d) && d <= distance) hits.Add(new RaycastHit { collider = c, distance = d });
            return hits.OrderBy(h => h.distance).ToArray();
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
        {
            var hits = RaycastAll(ray, distance, layerMask);
            hitInfo = hits.FirstOrDefault();
            return hits.Length > 0;
        }
    }

    public sealed class AnimationState
    {
        public string name;
        public float time;
        public float speed = 1;
        public float length;
        internal bool playing;
    }

    // Playing states advance by speed each frame, clamped to [0, length]; they stop at either end.
    public class Animation : Behaviour, IEnumerable
    {
        List<AnimationState> states = new List<AnimationState>();

        public void AddState(string name, float length) { states.Add(new AnimationState { name = name, length = length }); }   // host API

        public bool Play(string animation)
        {
            var s = states.FirstOrDefault(x => x.name == animation);
            if (s == null) return false;
            foreach (var other in states) other.playing = false;
            return s.playing = true;
        }

        public IEnumerator GetEnumerator() { return states.ToList().GetEnumerator(); }

        internal void Advance(float dt)
        {
            foreach (var s in states.Where(x => x.playing))
            {
                s.time = Mathf.Clamp(s.time + s.speed * dt, 0, s.length);
                if (s.speed > 0 && s.time >= s.length || s.speed < 0 && s.time <= 0) s.playing = false;
            }
        }

        internal override void CopyFrom(Component original, Dictionary<Object, Object> map)
        {
            base.CopyFrom(original, map);
            states = ((Animation)original).states.Select(s => new AnimationState { name = s.name, time = s.time, speed = s.speed, length = s.length }).ToList();
        }
    }

    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip) { }
    }

    public class Light : Behaviour
    {
        public Color color = Color.white;

        internal override void CopyFrom(Component original, Dictionary<Object, Object> map)
        {
            base.CopyFrom(original, map);
            color = ((Light)original).color;
        }
    }

    public class Renderer : Component
    {
        Material mat;
        public Material material { get { return mat ?? (mat = new Material("")); } set { mat = value; } }

        internal override void CopyFrom(Component original, Dictionary<Object, Object> map) { mat = ((Renderer)original).mat; }
    }

    public class MeshFilter : Component
    {
        public Mesh mesh;

        internal override void CopyFrom(Component original, Dictionary<Object, Object> map) { mesh = ((MeshFilter)original).mesh; }
    }

    public class Material : Object
    {
        public Color color = Color.white;
        public Material(string contents) { }
        public bool SetPass(int pass) { return true; }
    }

    public class Texture : Object
    {
        public int width, height;
    }

    public class Texture2D : Texture
    {
        public Texture2D() { }
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class RenderTexture : Texture { }
    public class Font : Object { }
    public class AudioClip : Object { }
    public class Mesh : Object { }
}
