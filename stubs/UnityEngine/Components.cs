// Stand-in for Unity's built-in components and assets that the mod uses: renderers, materials,
// textures, cameras, lights, audio, animation, physics bodies and colliders, particles. Not a
// renderer, audio or physics engine: plain data, or the simplest behaviour the mod's code reads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Shader : Object
    {
        /// <summary>
        /// Any name gives a new Shader here, whereas Unity's Shader.Find returns null for a shader
        /// it can't find.
        /// </summary>
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public class Texture2D : Texture
    {
        public byte[] Bytes = new byte[0];
        public Texture2D(int width, int height) { this.width = width; this.height = height; }

        /// <summary>Keeps the bytes and reads the size from the PNG header.</summary>
        public bool LoadImage(byte[] data)
        {
            Bytes = data;
            // A JPEG, or any data that is not a PNG, returns false here and leaves the size
            // unchanged, whereas Unity's LoadImage also decodes JPEG; even a PNG is never decoded
            // to pixels.
            if (data.Length < 24 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G') return false;
            width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
            height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
            return true;
        }

        /// <summary>
        /// Empty body, whereas Unity's Apply uploads the texture's pixel changes to the GPU.
        /// </summary>
        public void Apply() { }

        /// <summary>A PNG of the given size with one blank row per line (no drawing).</summary>
        public static byte[] BlankPng(int w, int h)
        {
            var s = new MemoryStream();
            s.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            byte[] ihdr = new byte[13];
            ihdr[0] = (byte)(w >> 24); ihdr[1] = (byte)(w >> 16); ihdr[2] = (byte)(w >> 8); ihdr[3] = (byte)w;
            ihdr[4] = (byte)(h >> 24); ihdr[5] = (byte)(h >> 16); ihdr[6] = (byte)(h >> 8); ihdr[7] = (byte)h;
            ihdr[8] = 8; ihdr[9] = 0;
            Chunk(s, "IHDR", ihdr);
            var raw = new MemoryStream();
            using (var z = new System.IO.Compression.ZLibStream(raw, System.IO.Compression.CompressionLevel.Optimal, true))
                for (int y = 0; y < h; y++) z.Write(new byte[w + 1]);
            Chunk(s, "IDAT", raw.ToArray());
            Chunk(s, "IEND", new byte[0]);
            return s.ToArray();
        }

        private static void Chunk(Stream s, string type, byte[] data)
        {
            byte[] t = System.Text.Encoding.ASCII.GetBytes(type);
            s.Write(new[] { (byte)(data.Length >> 24), (byte)(data.Length >> 16), (byte)(data.Length >> 8), (byte)data.Length });
            s.Write(t); s.Write(data);
            uint crc = 0xFFFFFFFF;
            foreach (byte b in t.Concat(data))
            {
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            }
            crc ^= 0xFFFFFFFF;
            s.Write(new[] { (byte)(crc >> 24), (byte)(crc >> 16), (byte)(crc >> 8), (byte)crc });
        }
    }

    public class Material : Object
    {
        public Color color = Color.white;
        public Texture mainTexture;
        public Shader shader;
        public readonly Dictionary<string, object> Properties = new Dictionary<string, object>();
        public Material(Shader shader) { this.shader = shader; }
        /// <summary>
        /// Copies only color, mainTexture, shader and name, so values set through SetFloat, SetInt,
        /// SetTexture or SetColor are not carried over, whereas Unity's Material(Material)
        /// constructor copies every property.
        /// </summary>
        public Material(Material source) { color = source.color; mainTexture = source.mainTexture; shader = source.shader; name = source.name; }
        public void SetFloat(string property, float value) => Properties[property] = value;
        public void SetInt(string property, int value) => Properties[property] = value;
        public void SetTexture(string property, Texture value) { Properties[property] = value; if (property == "_MainTex") mainTexture = value; }
        /// <summary>
        /// Setting "_Color" here leaves color unchanged, unlike Unity, where material.color reads
        /// and writes that same property.
        /// </summary>
        public void SetColor(string property, Color value) => Properties[property] = value;
        public float GetFloat(string property) => Properties.TryGetValue(property, out object v) ? Convert.ToSingle(v) : 0f;
    }

    public class Mesh : Object { }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material[] materials = new Material[0];
        public Material material
        {
            // Returns the shared material itself, so a change through material also changes
            // sharedMaterial, whereas Unity's material getter gives the renderer its own copy on
            // first access.
            get { if (materials.Length == 0) materials = new[] { new Material((Shader)null) }; return materials[0]; }
            set { if (materials.Length == 0) materials = new[] { value }; else materials[0] = value; }
        }
        public Material sharedMaterial { get => material; set => material = value; }
        public Material[] sharedMaterials { get => materials; set => materials = value; }
    }

    public class MeshRenderer : Renderer { }

    public class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh;
        public Transform[] bones = new Transform[0];
        public Transform rootBone;
        public readonly Dictionary<int, float> BlendShapeWeights = new Dictionary<int, float>();
        public void SetBlendShapeWeight(int index, float value) => BlendShapeWeights[index] = value;
    }

    public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }

    public class Camera : Behaviour
    {
        public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera");
        public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
        public Color backgroundColor = Color.black;
        public bool orthographic;
        public float orthographicSize = 5f;
        public float farClipPlane = 1000f;
        public float nearClipPlane = 0.3f;
        public float depth;
    }

    public enum LightType { Spot, Directional, Point, Area }

    public class Light : Behaviour
    {
        public LightType type = LightType.Point;
        public Color color = Color.white;
        public float intensity = 1f;
        public float range = 10f;
        public float spotAngle = 30f;
    }

    public class AudioClip : Object
    {
        public float length;
    }

    public enum AudioRolloffMode { Logarithmic, Linear, Custom }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool loop;
        public float time;
        public float minDistance = 1f;
        public float maxDistance = 500f;
        public AudioRolloffMode rolloffMode;
        private float startedAt = -1;

        /// <summary>Playing from Play until the clip's length has passed (for ever when looping).</summary>
        public bool isPlaying => startedAt >= 0 && clip != null && (loop || Time.time - startedAt < clip.length / Math.Max(pitch, 0.01f));
        public void Play() { startedAt = Time.time; time = 0; }
        public void Stop() => startedAt = -1;

        public static readonly List<(AudioClip clip, Vector3 point)> PlayedAtPoint = new List<(AudioClip, Vector3)>();
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
            GameObject g = new GameObject("One shot audio");
            g.transform.position = position;
            AudioSource s = g.AddComponent<AudioSource>();
            s.clip = clip; s.Play();
            PlayedAtPoint.Add((clip, position));
            Object.Destroy(g, clip.length);
        }
    }

    public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

    public class AnimationClip : Object
    {
        public float length = 1f;
        public WrapMode wrapMode;
        public bool legacy = true;
    }

    public class AnimationState
    {
        public string name;
        public AnimationClip clip;
        public float speed = 1f;
        public float weight;
        public int layer;
        public float time;
        public bool enabled;
        public WrapMode wrapMode;
        public float length => clip == null ? 0 : clip.length;
    }

    public class Animation : Behaviour, IEnumerable
    {
        internal List<AnimationState> states = new List<AnimationState>();
        public AnimationClip clip;
        public WrapMode wrapMode;

        public AnimationState this[string name] => states.FirstOrDefault(s => s.name == name);
        public IEnumerator GetEnumerator() => states.ToArray().GetEnumerator();
        public int GetClipCount() => states.Count;
        public bool isPlaying => states.Any(s => s.enabled);

        public void AddClip(AnimationClip clip, string newName)
        {
            if (clip == null) throw new NullReferenceException("clip");
            states.RemoveAll(s => s.name == newName);
            states.Add(new AnimationState { name = newName, clip = clip, wrapMode = clip.wrapMode });
        }
        public void RemoveClip(string name) => states.RemoveAll(s => s.name == name);
        public void RemoveClip(AnimationClip clip) => states.RemoveAll(s => s.clip == clip);

        public bool Play() => clip != null && Play(clip.name);
        public bool Play(string name)
        {
            AnimationState target = this[name];
            if (target == null) return false;
            foreach (AnimationState s in states.Where(s => s.layer == target.layer)) { s.enabled = false; s.weight = 0; }
            target.enabled = true; target.weight = 1; target.time = 0;
            return true;
        }
        public void CrossFade(string name) => Play(name);
        /// <summary>
        /// Switches at once and ignores fadeLength, whereas Unity blends the animation weights over
        /// fadeLength seconds.
        /// </summary>
        public void CrossFade(string name, float fadeLength) => Play(name);
        public void Stop() { foreach (AnimationState s in states) { s.enabled = false; s.weight = 0; } }
        public void Stop(string name) { AnimationState s = this[name]; if (s != null) { s.enabled = false; s.weight = 0; } }
        public bool IsPlaying(string name) => this[name]?.enabled ?? false;

        internal override void OnCloned()
        {
            states = states.Select(s => new AnimationState { name = s.name, clip = s.clip, speed = s.speed, weight = s.weight, layer = s.layer, enabled = s.enabled, wrapMode = s.wrapMode }).ToList();
        }
    }

    public class Rigidbody : Component
    {
        public bool useGravity = true;
        public bool isKinematic;
        public float mass = 1f;
    }

    public class Collider : Component
    {
        public bool enabled = true;
        /// <summary>Half-size of the collider's box around the object's position, in world units.</summary>
        public Vector3 extents = new Vector3(0.5f, 1f, 0.5f);
        public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>();
        internal readonly HashSet<Collider> ignored = new HashSet<Collider>();
    }

    public class BoxCollider : Collider { }

    public class CharacterController : Collider
    {
        /// <summary>
        /// Always true, whereas Unity's isGrounded is true only when the last Move touched the
        /// ground.
        /// </summary>
        public bool isGrounded => true;
        /// <summary>
        /// Moves by the whole motion with no collision and returns nothing, whereas Unity's Move
        /// stops at colliders and returns CollisionFlags.
        /// </summary>
        public void Move(Vector3 motion) => transform.position += motion;
    }

    public class ParticleSystem : Component
    {
        public bool enableEmission = true;
        public bool isPlaying = true;
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public float distance;
        public Transform transform => collider == null ? null : collider.transform;
        public Rigidbody rigidbody => collider == null ? null : collider.attachedRigidbody;
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);

        public static void IgnoreCollision(Collider a, Collider b) => IgnoreCollision(a, b, true);
        public static void IgnoreCollision(Collider a, Collider b, bool ignore)
        {
            if (ignore) { a.ignored.Add(b); b.ignored.Add(a); } else { a.ignored.Remove(b); b.ignored.Remove(a); }
        }

        /// <summary>The nearest enabled collider box on active objects that the ray crosses within maxDistance.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance, int layerMask)
        {
            hit = default;
            Vector3 d = direction.normalized;
            float best = maxDistance;
            // Each collider is treated as an axis-aligned box built from extents, with no
            // rotation, no scale and no Physics.IgnoreCollision pairs taken into account, and an
            // origin inside a box hits it at distance 0; Unity's Raycast uses the collider's real
            // shape and does not detect colliders that contain the origin.
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
            {
                if (!c.enabled || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
                Vector3 lo = c.transform.position - c.extents, hi = c.transform.position + c.extents;
                float tmin = 0, tmax = best;
                bool miss = false;
                for (int i = 0; i < 3 && !miss; i++)
                {
                    float o = i == 0 ? origin.x : i == 1 ? origin.y : origin.z, v = i == 0 ? d.x : i == 1 ? d.y : d.z;
                    float a = i == 0 ? lo.x : i == 1 ? lo.y : lo.z, b = i == 0 ? hi.x : i == 1 ? hi.y : hi.z;
                    if (Math.Abs(v) < 1e-6f) { miss = o < a || o > b; continue; }
                    float t1 = (a - o) / v, t2 = (b - o) / v;
                    tmin = Math.Max(tmin, Math.Min(t1, t2)); tmax = Math.Min(tmax, Math.Max(t1, t2));
                    miss = tmin > tmax;
                }
                if (!miss && tmin <= best) { best = tmin; hit = new RaycastHit { collider = c, point = origin + d * tmin, distance = tmin }; }
            }
            return hit.collider != null;
        }
        /// <summary>
        /// A mask of -1 tests every layer, whereas Unity's default mask,
        /// Physics.DefaultRaycastLayers, leaves out the Ignore Raycast layer.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance) => Raycast(origin, direction, out hit, maxDistance, -1);
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit) => Raycast(origin, direction, out hit, Mathf.Infinity, -1);
    }
}
