// Stand-in for the Unity engine, which is not rebuilt here: the camera's ray, box-collider hits,
// and the sound, art and UI parts that the game's scripts call. Nothing is drawn; art and sound are
// named placeholders, and a sound played prints its clip's name.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
    }

    public class Collider : Component { }

    public class BoxCollider : Collider
    {
        public Vector3 center, size;
    }

    public class MeshCollider : Collider
    {
        public Mesh sharedMesh;
    }

    public static class Physics
    {
        /// <summary>The nearest active box collider of the scene that the ray enters.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hit)
        {
            hit = default;
            float best = float.MaxValue;
            // Only box colliders are tested, so a MeshCollider is never hit, unlike Unity, whose
            // Raycast also hits mesh colliders.
            foreach (GameObject o in PlayerLoop.objects.Where(o => o.activeInHierarchy))
                foreach (BoxCollider box in o.components.OfType<BoxCollider>())
                {
                    Vector3 c = o.transform.position + box.center;
                    // near starts at 0, so a ray that starts inside a box hits it at its own
                    // origin, unlike Unity, which ignores colliders that contain the ray's origin.
                    float near = 0, far = best;
                    for (int i = 0; i < 3; i++)
                    {
                        float from = ray.origin[i], d = ray.direction[i], lo = c[i] - box.size[i] / 2, hi = c[i] + box.size[i] / 2;
                        if (d == 0)
                        {
                            if (from < lo || from > hi) near = float.MaxValue;
                            continue;
                        }
                        float toLo = (lo - from) / d, toHi = (hi - from) / d;
                        near = Math.Max(near, Math.Min(toLo, toHi));
                        far = Math.Min(far, Math.Max(toLo, toHi));
                    }
                    if (near <= far && near < best)
                    {
                        best = near;
                        hit = new RaycastHit { collider = box, point = ray.origin + ray.direction * near };
                    }
                }
            return !(hit.collider is null);
        }
    }

    /// <summary>A perspective camera; fieldOfView is vertical, in degrees.</summary>
    public class Camera : Component
    {
        public float fieldOfView = 60;

        public Ray ScreenPointToRay(Vector3 pos)
        {
            float t = (float)Math.Tan(fieldOfView * Math.PI / 360), aspect = (float)Screen.width / Screen.height;
            Vector3 d = new Vector3((pos.x / Screen.width * 2 - 1) * t * aspect, (pos.y / Screen.height * 2 - 1) * t, 1);
            return new Ray(transform.position, (transform.rotation * d).normalized);
        }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public void Play() => Console.WriteLine("[sound] " + clip.name);
    }

    public class Material : Object
    {
        public Material(string name) { this.name = name; }
    }

    public class Renderer : Component
    {
        /// <summary>
        /// A plain field, unlike Unity, whose material getter hands back a per-renderer copy.
        /// </summary>
        public Material material;
    }

    public class Animation : Component
    {
        /// <summary>
        /// Empty, unlike Unity, which plays the component's default clip.
        /// </summary>
        public void Play() { }
    }

    public class Mesh : Object
    {
        public Vector3[] vertices, normals;
        List<int[]> subMeshes = new List<int[]>();
        public int subMeshCount => subMeshes.Count;
        public int[] GetTriangles(int submesh) => (int[])subMeshes[submesh].Clone();

        public void SetTriangles(int[] triangles, int submesh)
        {
            while (subMeshes.Count <= submesh) subMeshes.Add(new int[0]);
            subMeshes[submesh] = (int[])triangles.Clone();
        }

        internal Mesh copy() => new Mesh
        {
            name = name + " Instance",
            vertices = (Vector3[])vertices.Clone(),
            normals = (Vector3[])normals.Clone(),
            subMeshes = subMeshes.Select(t => (int[])t.Clone()).ToList()
        };
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh;
        Mesh own;

        /// <summary>The object's own copy of sharedMesh, made on first use.</summary>
        public Mesh mesh
        {
            get
            {
                if (own is null) own = sharedMesh = sharedMesh.copy();
                return own;
            }
        }
    }
}

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        Action calls = delegate { };
        public void AddListener(Action call) => calls += call;
        public void Invoke() => calls();
    }

    public class UnityEvent<T>
    {
        Action<T> calls = delegate { };
        public void AddListener(Action<T> call) => calls += call;
        public void Invoke(T value) => calls(value);
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }

    public class Image : Component
    {
        public Color color = Color.white;
    }

    public class Button : Component
    {
        public bool interactable = true;
        public readonly Events.UnityEvent onClick = new Events.UnityEvent();
    }

    public class Slider : Component
    {
        /// <summary>
        /// Setting minValue or maxValue does not re-clamp value here, unlike Unity, which clamps
        /// the current value again.
        /// </summary>
        public float minValue, maxValue = 1;
        public bool wholeNumbers;
        public readonly Events.UnityEvent<float> onValueChanged = new Events.UnityEvent<float>();
        [SerializeField]
        float current;

        public float value
        {
            get => current;
            set
            {
                float v = Mathf.Clamp(wholeNumbers ? (float)Math.Round(value) : value, minValue, maxValue);
                if (v == current) return;
                current = v;
                onValueChanged.Invoke(v);
            }
        }
    }
}
