// Stand-in for Unity's WWW (file:/// URLs only) and AssetBundle. A stand-in bundle is a plain
// text file: a line at column 0 is "GameObject <name> [components]", "AnimationClip <name>
// [length]" or "PostProcessingProfile <name>"; a line indented by n+1 spaces is a child
// "<name> [components]" of the last object indented by n. Components: ParticleSystem,
// MeshRenderer, SkinnedMeshRenderer, Collider, Animation=<clip>,<clip>.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class WWW : IDisposable
    {
        public string url;
        public byte[] bytes;
        public string error;

        public WWW(string url)
        {
            this.url = url;
            try { bytes = File.ReadAllBytes(LocalPath(url)); }
            catch (Exception e) { error = e.Message; }
        }

        private static string LocalPath(string url) => url.StartsWith("file:///") ? "/" + url.Substring(8).TrimStart('/') : url;

        /// <summary>
        /// Always true because the constructor reads the whole file before it returns, whereas
        /// Unity's WWW downloads in the background and isDone stays false until the download ends.
        /// </summary>
        public bool isDone => true;
        public string text => bytes == null ? "" : System.Text.Encoding.UTF8.GetString(bytes);
        public Texture2D texture { get { Texture2D t = new Texture2D(2, 2); if (bytes != null) t.LoadImage(bytes); return t; } }

        /// <summary>An AudioClip named after the file, its length read from the WAV header (0 when it has none).</summary>
        public AudioClip GetAudioClip() => GetAudioClip(false);
        public AudioClip GetAudioClip(bool threeD)
        {
            if (bytes == null) throw new InvalidOperationException(error);
            var clip = new AudioClip { name = Path.GetFileNameWithoutExtension(LocalPath(url)) };
            if (bytes.Length >= 44 && bytes[0] == 'R' && bytes[8] == 'W')
            {
                int byteRate = BitConverter.ToInt32(bytes, 28);
                int data = 12;
                while (data + 8 <= bytes.Length && System.Text.Encoding.ASCII.GetString(bytes, data, 4) != "data") data += 8 + BitConverter.ToInt32(bytes, data + 4);
                int size = data + 8 <= bytes.Length ? BitConverter.ToInt32(bytes, data + 4) : 0;
                clip.length = byteRate > 0 ? (float)size / byteRate : 0;
            }
            return clip;
        }

        public void Dispose() => bytes = null;
    }

    public class AssetBundleRequest
    {
        public Object asset;
    }

    public class AssetBundle : Object
    {
        private readonly List<Object> assets = new List<Object>();
        private string file;
        /// <summary>The files of the bundles loaded and not unloaded: as in Unity, one can't be loaded twice.</summary>
        internal static readonly HashSet<string> Loaded = new HashSet<string>();

        public static AssetBundle LoadFromFile(string path)
        {
            string file = Path.GetFullPath(path);
            if (Loaded.Contains(file))
            {
                Debug.Log("The AssetBundle '" + path + "' can't be loaded because another AssetBundle with the same files is already loaded.");
                return null;
            }
            var bundle = new AssetBundle { name = Path.GetFileName(path), file = file };
            var open = new List<GameObject>();
            foreach (string raw in File.ReadAllLines(path))
            {
                if (raw.Trim().Length == 0 || raw.TrimStart().StartsWith("#")) continue;
                int depth = raw.Length - raw.TrimStart(' ').Length;
                string[] f = raw.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
                if (depth == 0)
                {
                    open.Clear();
                    if (f[0] == "GameObject") { GameObject g = Make(f[1], f.Skip(2)); open.Add(g); bundle.assets.Add(g); }
                    else if (f[0] == "AnimationClip") bundle.assets.Add(new AnimationClip { name = f[1], length = f.Length > 2 ? float.Parse(f[2], CultureInfo.InvariantCulture) : 1f });
                    else if (f[0] == "PostProcessingProfile") bundle.assets.Add(new PostProcessing.PostProcessingProfile { name = f[1] });
                    continue;
                }
                GameObject child = Make(f[0], f.Skip(1));
                child.transform.parentValue = open[depth - 1].transform;
                open[depth - 1].transform.children.Add(child.transform);
                open.RemoveRange(depth, open.Count - depth);
                open.Add(child);
            }
            Loaded.Add(bundle.file);
            return bundle;
        }

        private static GameObject Make(string name, IEnumerable<string> components)
        {
            var g = new GameObject(name, false);
            foreach (string c in components)
            {
                string[] kv = c.Split('=');
                if (kv[0] == "Animation")
                {
                    Animation a = g.AddComponent<Animation>();
                    foreach (string clip in kv[1].Split(',')) a.AddClip(new AnimationClip { name = clip }, clip);
                }
                else if (kv[0] == "SkinnedMeshRenderer") g.AddComponent<SkinnedMeshRenderer>().sharedMesh = new Mesh { name = name };
                else g.AddComponent(Type.GetType("UnityEngine." + kv[0], true));
            }
            return g;
        }

        public static AssetBundle CreateFromFile(string path) => LoadFromFile(path);

        public Object LoadAsset(string name, Type type) => assets.FirstOrDefault(a => a.name == name && type.IsInstanceOfType(a));
        public T LoadAsset<T>(string name) where T : Object => (T)LoadAsset(name, typeof(T));
        /// <summary>
        /// The request already holds its asset when it is returned, whereas Unity's LoadAssetAsync
        /// finishes over later frames and its asset is only ready once isDone is true.
        /// </summary>
        public AssetBundleRequest LoadAssetAsync(string name, Type type) => new AssetBundleRequest { asset = LoadAsset(name, type) };
        public T[] LoadAllAssets<T>() where T : Object => assets.OfType<T>().ToArray();
        public void Unload(bool unloadAllLoadedObjects) { Loaded.Remove(file); if (unloadAllLoadedObjects) assets.Clear(); }
    }
}
