// Stand-in for Unity's physics, rendering, animation and audio components: plain data, no physics, no drawing and no sound.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public float mass = 1f;
        public Vector3 velocity;
        public void AddForce(Vector3 f, ForceMode mode = ForceMode.Force)
        {
            // Force and Acceleration take no time step here, so Force acts as Impulse and
            // Acceleration as VelocityChange; Unity scales both by the physics step.
            velocity += mode == ForceMode.Impulse || mode == ForceMode.Force ? f / mass : f;
        }
        public void AddForceAtPosition(Vector3 f, Vector3 position, ForceMode mode = ForceMode.Force) { AddForce(f, mode); }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public Vector3 center;
        public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }
        public virtual Bounds bounds { get { return new Bounds(transform.TransformPoint(center), Vector3.zero); } }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        public override Bounds bounds
        {
            get
            {
                Bounds b = new Bounds(transform.TransformPoint(center), Vector3.zero);
                for (int i = 0; i < 8; i++)
                {
                    Vector3 c = center + Vector3.Scale(size / 2f, new Vector3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1));
                    Vector3 w = transform.TransformPoint(c);
                    b.Encapsulate(new Bounds(w, Vector3.zero));
                }
                return b;
            }
        }
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
        public override Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                float r = radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z)));
                return new Bounds(transform.TransformPoint(center), Vector3.one * (2f * r));
            }
        }
    }

    public struct ContactPoint
    {
        public Vector3 point;
        public Vector3 normal;
    }

    public class Collision
    {
        public Collider collider;
        public ContactPoint[] contacts;
        public Collision(Collider other, Vector3 point)
        {
            collider = other;
            contacts = new ContactPoint[] { new ContactPoint { point = point } };
        }
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
    }

    public class Animator : Behaviour
    {
        public Dictionary<string, object> parameters = new Dictionary<string, object>();
        public float speed = 1f;
        public void SetFloat(string n, float v) { parameters[n] = v; }
        public void SetBool(string n, bool v) { parameters[n] = v; }
        /// <summary>
        /// The trigger stays set here, since no state machine consumes it as Unity's does.
        /// </summary>
        public void SetTrigger(string n) { parameters[n] = true; }
        public float GetFloat(string n) { object v; return parameters.TryGetValue(n, out v) && v is float ? (float)v : 0f; }
        public bool GetBool(string n) { object v; return parameters.TryGetValue(n, out v) && v is bool && (bool)v; }
        public void Play(string state) { parameters["state"] = state; }
    }

    public class ParticleSystem : Component
    {
        public int emitted;
        public bool isPlaying;
        public void Emit(int n) { emitted += n; isPlaying = true; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class AudioClip : Object
    {
        public float length;
    }

    public class AudioSource : Behaviour
    {
        AudioClip clipValue;
        public float volume = 1f;
        public bool loop;
        public bool playOnAwake = true;
        public bool isPlaying;
        public int oneShots;
        public AudioClip lastOneShot;
        public AudioClip clip
        {
            get { return clipValue; }
            set { clipValue = value; isPlaying = false; }
        }
        /// <summary>
        /// isPlaying stays true until Stop, Pause or a new clip, since no playback time passes;
        /// Unity clears it when a non-looping clip ends.
        /// </summary>
        public void Play() { isPlaying = clipValue != null; }
        public void Pause() { isPlaying = false; paused = true; }
        public void UnPause() { if (paused) { paused = false; isPlaying = clipValue != null; } }
        public void Stop() { isPlaying = false; paused = false; }
        public void PlayOneShot(AudioClip c) { PlayOneShot(c, 1f); }
        /// <summary>
        /// Nothing sounds here: the call is only counted, and the scale is ignored.
        /// </summary>
        public void PlayOneShot(AudioClip c, float scale) { oneShots++; lastOneShot = c; }
        bool paused;
    }

    public class AudioListener : Behaviour
    {
        public static bool pause;
        public static float volume = 1f;
    }

    public struct CombineInstance
    {
        public Mesh mesh;
        public int subMeshIndex;
        public Matrix4x4 transform;
    }

    public struct Matrix4x4 { }

    public class Mesh : Object
    {
        public int subMeshCount = 1;
        public List<CombineInstance> combined = new List<CombineInstance>();
        public void CombineMeshes(CombineInstance[] items, bool mergeSubMeshes, bool useMatrices) { combined.AddRange(items); }
    }

    public class Shader : Object
    {
        /// <summary>
        /// Always gives a new shader here, where Unity returns null for a name it cannot find.
        /// </summary>
        public static Shader Find(string n) { return new Shader { name = n }; }
    }

    public class Material : Object
    {
        public Shader shader;
        public Color color = Color.white;
        public Material() { }
        public Material(Material m) { shader = m.shader; color = m.color; name = m.name; }
        public Material(Shader s) { shader = s; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material[] sharedMaterials = new Material[0];
        /// <summary>
        /// Gives the shared array itself, while Unity's materials hands out per-renderer copies.
        /// </summary>
        public Material[] materials { get { return sharedMaterials; } set { sharedMaterials = value; } }
        public Material sharedMaterial { get { return sharedMaterials.Length > 0 ? sharedMaterials[0] : null; } set { sharedMaterials = new Material[] { value }; } }
        public Material material { get { return sharedMaterial; } set { sharedMaterial = value; } }
    }

    public class MeshRenderer : Renderer { }

    public class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh;
        public Transform[] bones = new Transform[0];
    }

    public class LineRenderer : Renderer { }

    public static class LayerMask
    {
        static List<string> names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
        public static int NameToLayer(string n)
        {
            int i = names.IndexOf(n);
            // An unknown name becomes a new layer here, where Unity returns -1.
            if (i < 0) { names.Add(n); i = names.Count - 1; }
            return i;
        }
    }

    public class Texture : Object { }
    public class Texture2D : Texture { }

    public class Sprite : Object { }

    public class CanvasGroup : Component
    {
        public float alpha = 1f;
        public bool interactable = true;
    }

    public class Canvas : Behaviour { }
}
