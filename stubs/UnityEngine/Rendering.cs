// Stand-in for the Unity engine's rendering side: Shader, Material, MaterialPropertyBlock, renderers,
// Camera, Graphics, Gizmos, textures, Sprite, Resources, TextAsset, Animator and audio. Nothing is drawn
// or heard: values are kept, and calls are recorded or logged so a run can be read off.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.IO.Hashing;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public class Shader : Object
    {
        /// <summary>
        /// Any name gives a new Shader, never null, and two calls with one name give two different
        /// objects; Unity's Shader.Find returns null for a shader it cannot find.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    /// <summary>Keeps its properties by name.</summary>
    public class Material : Object
    {
        readonly Dictionary<string, object> properties = new Dictionary<string, object>();

        public Shader shader { get; set; }

        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source)
        {
            shader = source.shader;
            name = source.name;
            foreach (var p in source.properties) properties[p.Key] = p.Value;
        }

        public void SetColor(string name, Color value) { properties[name] = value; }
        public Color GetColor(string name) { return properties.TryGetValue(name, out object v) && v is Color c ? c : default(Color); }
        public void SetFloat(string name, float value) { properties[name] = value; }
        public float GetFloat(string name) { return properties.TryGetValue(name, out object v) && v is float f ? f : 0f; }
    }

    /// <summary>Keeps its properties by name; a renderer copies them in and out.</summary>
    public class MaterialPropertyBlock
    {
        internal Dictionary<string, object> values = new Dictionary<string, object>();

        public void SetColor(string name, Color value) { values[name] = value; }
        public Color GetColor(string name) { return values.TryGetValue(name, out object v) && v is Color c ? c : default(Color); }
        public void SetFloat(string name, float value) { values[name] = value; }
        public float GetFloat(string name) { return values.TryGetValue(name, out object v) && v is float f ? f : 0f; }
    }

    public class Renderer : Component
    {
        static readonly Dictionary<string, Material> defaults = new Dictionary<string, Material>();
        static Renderer() { Host.Resetting += defaults.Clear; }

        Material[] shared;
        // The copies this renderer made itself (renderer.material); any other material is shared.
        List<Material> owned = new List<Material>();
        Dictionary<string, object> block = new Dictionary<string, object>();

        public string sortingLayerName { get; set; } = "Default";

        /// <summary>The material the engine gives a new renderer of this kind (null: none).</summary>
        internal virtual Material DefaultMaterial() { return null; }

        internal static Material Default(string name, string shader)
        {
            Material m;
            if (!defaults.TryGetValue(name, out m)) defaults[name] = m = new Material(Shader.Find(shader)) { name = name };
            return m;
        }

        Material[] Slots()
        {
            if (shared == null)
            {
                Material m = DefaultMaterial();
                shared = m == null ? new Material[0] : new[] { m };
            }
            return shared;
        }

        Material Own(int slot)
        {
            Material m = Slots()[slot];
            if (m == null || owned.Contains(m)) return m;
            var copy = new Material(m) { name = m.name + " (Instance)" };
            owned.Add(copy);
            return shared[slot] = copy;
        }

        public Material sharedMaterial
        {
            get { return Slots().Length > 0 ? shared[0] : null; }
            set
            {
                if (Slots().Length == 0) shared = new Material[1];
                shared[0] = value;
            }
        }

        /// <summary>This renderer's own copy of its first material, made on first use.</summary>
        public Material material
        {
            get { return Slots().Length > 0 ? Own(0) : null; }
            set { sharedMaterial = value; }
        }

        public void GetPropertyBlock(MaterialPropertyBlock properties)
        {
            properties.values = new Dictionary<string, object>(block);
        }

        public void SetPropertyBlock(MaterialPropertyBlock properties)
        {
            block = properties == null ? new Dictionary<string, object>() : new Dictionary<string, object>(properties.values);
        }

        internal override void OnCopied()
        {
            owned = new List<Material>();
            block = new Dictionary<string, object>(block);
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Color color { get; set; } = Color.white;

        internal override Material DefaultMaterial() { return Default("Sprites-Default", "Sprites/Default"); }
    }

    public class ParticleSystemRenderer : Renderer
    {
        internal override Material DefaultMaterial() { return Default("Default-ParticleSystem", "Particles/Standard Unlit"); }
    }

    public enum ParticleSystemSimulationSpace { Local, World }
    public enum ParticleSystemCurveMode { Constant, Curve }

    /// <summary>
    /// Keeps its modules' values; particles are not simulated one by one. A playing system emits; a
    /// non-looping one stops emitting after main.duration. Once emitting ends (that way or by Stop) it
    /// stays alive for main.startLifetime, the life of its last particles, unless cleared.
    /// With playOnAwake it plays when its object wakes.
    /// </summary>
    [RequireComponent(typeof(ParticleSystemRenderer))]
    public class ParticleSystem : Component
    {
        float duration = 5f;
        bool loop = true, playOnAwake = true;
        MinMaxCurve startLifetime = 5f, startSpeed = 5f;
        MinMaxGradient startColor = Color.white;

        bool velocityEnabled;
        ParticleSystemSimulationSpace velocitySpace = ParticleSystemSimulationSpace.Local;
        MinMaxCurve velocityX, velocityY, velocityZ;

        bool playing, emitting, ticking;
        float time, particlesLeft;

        public MainModule main { get { return new MainModule(this); } }
        public VelocityOverLifetimeModule velocityOverLifetime { get { return new VelocityOverLifetimeModule(this); } }

        public bool isPlaying { get { return playing; } }

        IEnumerable<ParticleSystem> Systems(bool withChildren)
        {
            if (!withChildren) return new[] { this };
            return new[] { this }.Concat(GetComponentsInChildren<ParticleSystem>()).Distinct();
        }

        public void Play(bool withChildren = true)
        {
            foreach (ParticleSystem s in Systems(withChildren)) s.PlayOne();
        }

        public void Stop(bool withChildren = true)
        {
            foreach (ParticleSystem s in Systems(withChildren))
            {
                if (s.emitting) s.particlesLeft = s.startLifetime.Longest();
                s.emitting = s.playing = false;
            }
        }

        public void Clear(bool withChildren = true)
        {
            foreach (ParticleSystem s in Systems(withChildren)) s.particlesLeft = 0;
        }

        public bool IsAlive(bool withChildren = true)
        {
            return Systems(withChildren).Any(s => s.emitting || s.particlesLeft > 0);
        }

        void PlayOne()
        {
            if (playing) return;
            playing = emitting = true;
            time = 0;
            if (ticking) return;
            ticking = true;
            Host.AddUpdater(Tick);
        }

        bool Tick(float dt)
        {
            if (this == null || !gameObject.activeInHierarchy)
            {
                // A destroyed or deactivated system is stopped and empty.
                playing = emitting = ticking = false;
                particlesLeft = 0;
                return false;
            }
            if (emitting)
            {
                time += dt;
                if (loop) while (duration > 0 && time >= duration) time -= duration;
                else if (time >= duration)
                {
                    emitting = false;
                    particlesLeft = startLifetime.Longest() - (time - duration);
                }
            }
            else particlesLeft -= dt;
            if (emitting || particlesLeft > 0) return true;
            playing = ticking = false;
            particlesLeft = 0;
            return false;
        }

        void Awake()
        {
            if (playOnAwake) Play(false);
        }

        internal override void OnCopied()
        {
            playing = emitting = ticking = false;
            time = particlesLeft = 0;
        }

        public struct MainModule
        {
            readonly ParticleSystem system;
            internal MainModule(ParticleSystem system) { this.system = system; }

            public float duration { get { return system.duration; } set { system.duration = value; } }
            public bool loop { get { return system.loop; } set { system.loop = value; } }
            public MinMaxCurve startLifetime { get { return system.startLifetime; } set { system.startLifetime = value; } }
            public MinMaxCurve startSpeed { get { return system.startSpeed; } set { system.startSpeed = value; } }
            public MinMaxGradient startColor { get { return system.startColor; } set { system.startColor = value; } }
        }

        public struct VelocityOverLifetimeModule
        {
            readonly ParticleSystem system;
            internal VelocityOverLifetimeModule(ParticleSystem system) { this.system = system; }

            public bool enabled { get { return system.velocityEnabled; } set { system.velocityEnabled = value; } }
            public ParticleSystemSimulationSpace space { get { return system.velocitySpace; } set { system.velocitySpace = value; } }
            public MinMaxCurve x { get { return system.velocityX; } set { system.velocityX = value; } }
            public MinMaxCurve y { get { return system.velocityY; } set { system.velocityY = value; } }
            public MinMaxCurve z { get { return system.velocityZ; } set { system.velocityZ = value; } }
        }

        public struct MinMaxCurve
        {
            public ParticleSystemCurveMode mode { get; set; }
            public float constant { get; set; }
            public float curveMultiplier { get; set; }
            public AnimationCurve curve { get; set; }

            public MinMaxCurve(float constant) : this() { mode = ParticleSystemCurveMode.Constant; this.constant = constant; }
            public MinMaxCurve(float multiplier, AnimationCurve curve) : this()
            {
                mode = ParticleSystemCurveMode.Curve;
                curveMultiplier = multiplier;
                this.curve = curve;
            }

            /// <summary>The value at a point of the particle's life, 0 to 1.</summary>
            public float Evaluate(float time)
            {
                return mode == ParticleSystemCurveMode.Curve ? curve.Evaluate(time) * curveMultiplier : constant;
            }

            internal float Longest()
            {
                if (mode == ParticleSystemCurveMode.Constant) return constant;
                return curve.length == 0 ? 0 : curve.keys.Max(k => k.value) * curveMultiplier;
            }

            public static implicit operator MinMaxCurve(float constant) { return new MinMaxCurve(constant); }
        }

        public struct MinMaxGradient
        {
            public Color color { get; set; }

            public MinMaxGradient(Color color) : this() { this.color = color; }

            public static implicit operator MinMaxGradient(Color color) { return new MinMaxGradient(color); }
        }
    }

    [Flags]
    public enum DepthTextureMode { None = 0, Depth = 1, DepthNormals = 2, MotionVectors = 4 }

    /// <summary>Screen and world coordinates are the same here: the conversions pass them straight through.</summary>
    public class Camera : Behaviour
    {
        /// <summary>The first enabled camera, on an active object, tagged "MainCamera".</summary>
        public static Camera main { get { return FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera")); } }

        public float nearClipPlane { get; set; } = 0.3f;
        public DepthTextureMode depthTextureMode { get; set; }

        /// <summary>
        /// The point comes back unchanged, with no projection through the camera, unlike Unity,
        /// which maps screen pixels and the z distance into world space.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
    }

    public static class RectTransformUtility
    {
        /// <summary>
        /// The camera is ignored and the point's x and y are returned as they are, unlike Unity,
        /// which projects the world point through the given camera.
        /// </summary>
        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint) { return worldPoint; }
    }

    /// <summary>Blit records each call in Blits.</summary>
    public static class Graphics
    {
        public static readonly List<(Texture source, RenderTexture dest, Material material)> Blits = new List<(Texture, RenderTexture, Material)>();
        static Graphics() { Host.Resetting += Blits.Clear; }

        /// <summary>
        /// Only recorded: dest gets no pixels, unlike Unity, where Blit renders source into dest
        /// through the material.
        /// </summary>
        public static void Blit(Texture source, RenderTexture dest, Material mat) { Blits.Add((source, dest, mat)); }
        public static void Blit(Texture source, RenderTexture dest) { Blits.Add((source, dest, null)); }
    }

    /// <summary>Each drawing is recorded in Drawn with the colour of the moment ("line": from, to; "wiresphere": centre, radius).</summary>
    public static class Gizmos
    {
        public static readonly List<(string shape, Vector3 from, Vector3 to, float radius, Color color)> Drawn
            = new List<(string, Vector3, Vector3, float, Color)>();
        static Gizmos() { Host.Resetting += () => { Drawn.Clear(); color = Color.white; }; }

        public static Color color { get; set; } = Color.white;

        public static void DrawLine(Vector3 from, Vector3 to) { Drawn.Add(("line", from, to, 0f, color)); }
        public static void DrawWireSphere(Vector3 center, float radius) { Drawn.Add(("wiresphere", center, center, radius, color)); }
    }

    public class Texture : Object
    {
        public int width { get; internal set; }
        public int height { get; internal set; }
    }

    /// <summary>Keeps the PNG it was given; a texture never given one encodes as a blank (transparent) PNG of its size.</summary>
    public class Texture2D : Texture
    {
        byte[] png;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        /// <summary>Takes a PNG and its size; any other data is refused (false) and the texture is left as it was.</summary>
        public bool LoadImage(byte[] data)
        {
            int w, h;
            // Only PNG data is taken, and only its size is read from the IHDR header; Unity's
            // LoadImage also reads JPG, which is refused here.
            if (!Png.Size(data, out w, out h)) return false;
            png = (byte[])data.Clone();
            width = w;
            height = h;
            return true;
        }

        public byte[] EncodeToPNG() { return png != null ? (byte[])png.Clone() : Png.Blank(width, height); }
    }

    public class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth)
        {
            // depth is ignored, unlike Unity, where it sets the bits of the texture's depth
            // buffer.
            this.width = width;
            this.height = height;
        }
    }

    /// <summary>Reads a PNG's size and writes blank RGBA PNGs.</summary>
    static class Png
    {
        static readonly byte[] Signature = { 137, 80, 78, 71, 13, 10, 26, 10 };

        internal static bool Size(byte[] data, out int width, out int height)
        {
            width = height = 0;
            if (data == null || data.Length < 24 || !data.Take(8).SequenceEqual(Signature)) return false;
            if (Encoding.ASCII.GetString(data, 12, 4) != "IHDR") return false;
            width = BinaryPrimitives.ReadInt32BigEndian(data.AsSpan(16));
            height = BinaryPrimitives.ReadInt32BigEndian(data.AsSpan(20));
            return true;
        }

        internal static byte[] Blank(int width, int height)
        {
            var header = new byte[13];
            BinaryPrimitives.WriteInt32BigEndian(header, width);
            BinaryPrimitives.WriteInt32BigEndian(header.AsSpan(4), height);
            header[8] = 8;   // bits per channel
            header[9] = 6;   // RGBA
            byte[] rows = new byte[(width * 4 + 1) * height];   // filter 0 and zero pixels on each row
            var packed = new MemoryStream();
            using (var z = new ZLibStream(packed, CompressionLevel.Optimal, true)) z.Write(rows, 0, rows.Length);
            var png = new MemoryStream();
            png.Write(Signature, 0, Signature.Length);
            Chunk(png, "IHDR", header);
            Chunk(png, "IDAT", packed.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void Chunk(Stream s, string type, byte[] data)
        {
            var number = new byte[4];
            BinaryPrimitives.WriteInt32BigEndian(number, data.Length);
            s.Write(number, 0, 4);
            byte[] body = Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
            s.Write(body, 0, body.Length);
            BinaryPrimitives.WriteUInt32BigEndian(number, Crc32.HashToUInt32(body));
            s.Write(number, 0, 4);
        }
    }

    public class Sprite : Object
    {
        Sprite() { }

        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            // pivot is dropped, unlike Unity, where it sets the sprite's pivot point.
            return new Sprite { texture = texture, rect = rect };
        }
    }

    public class TextAsset : Object
    {
        readonly byte[] data;

        internal TextAsset(byte[] bytes) { data = bytes; }

        public string text
        {
            get
            {
                using (var reader = new StreamReader(new MemoryStream(data), Encoding.UTF8, true)) return reader.ReadToEnd();
            }
        }
        public override string ToString() { return text; }
    }

    /// <summary>
    /// The game's art is missing: a Sprite, Texture2D or AudioClip loads as a blank one named after its
    /// path. A TextAsset is read from the folder Resources beside the running program (the build copies
    /// src/Resources there), as path plus .txt, .json, .csv, .bytes or .xml, the first that exists;
    /// null when none does. Each path and type gives the same object until the host resets.
    /// </summary>
    public static class Resources
    {
        static readonly string[] TextExtensions = { ".txt", ".json", ".csv", ".bytes", ".xml" };
        static readonly Dictionary<(string, Type), Object> loaded = new Dictionary<(string, Type), Object>();
        static Resources() { Host.Resetting += loaded.Clear; }

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        public static Object Load(string path, Type systemTypeInstance)
        {
            var key = (path, systemTypeInstance);
            Object found;
            if (loaded.TryGetValue(key, out found) && found) return found;
            found = Find(path, systemTypeInstance);
            if (found) loaded[key] = found;
            return found;
        }

        static Object Find(string path, Type type)
        {
            if (type.IsAssignableFrom(typeof(TextAsset)))
            {
                string folder = Path.Combine(AppContext.BaseDirectory, "Resources");
                foreach (string ext in TextExtensions)
                {
                    string file = Path.Combine(folder, path + ext);
                    if (File.Exists(file)) return new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileName(path) };
                }
            }
            if (type.IsAssignableFrom(typeof(Sprite)))
            {
                Sprite sprite = Sprite.Create(new Texture2D(1, 1) { name = path }, new Rect(0, 0, 1, 1), new Vector2(0.5f, 0.5f));
                sprite.name = path;
                return sprite;
            }
            if (type.IsAssignableFrom(typeof(Texture2D))) return new Texture2D(1, 1) { name = path };
            if (type == typeof(AudioClip)) return AudioClip.Create(path, 0, 1, 44100, false);
            return null;
        }
    }

    /// <summary>Records the triggers it is given, in order.</summary>
    public class Animator : Behaviour
    {
        public List<string> triggers = new List<string>();

        public void SetTrigger(string name) { triggers.Add(name); }
    }

    public class AudioClip : Object
    {
        AudioClip() { }

        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = frequency > 0 ? (float)lengthSamples / frequency : 0 };
        }
    }

    /// <summary>Nothing is heard: each clip played is logged ("AudioSource.Play: name").</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool playOnAwake { get; set; } = true;
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool isPlaying { get; private set; }

        /// <summary>Like the engine, a source set to play on awake plays each time it is enabled.</summary>
        void OnEnable()
        {
            if (playOnAwake) Play();
        }

        void OnDisable() { isPlaying = false; }

        public void Play()
        {
            if (clip == null) return;
            // isPlaying stays true until the source is disabled, because no clip ever ends here;
            // in Unity it turns false once a non-looping clip has finished.
            isPlaying = true;
            Debug.Log("AudioSource.Play: " + clip.name);
        }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { PlayClipAtPoint(clip, position, 1f); }
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume)
        {
            // Only logs; Unity creates a temporary object with an AudioSource at position, which
            // plays the clip and is then destroyed.
            Debug.Log("AudioSource.PlayClipAtPoint: " + clip.name + " at volume " + volume.ToString(System.Globalization.CultureInfo.InvariantCulture));
        }
    }
}
