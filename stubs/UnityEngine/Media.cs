// Stand-in for the Unity engine: nothing is rendered or heard. Cameras, lights, materials, textures, sprites,
// particles, audio and animators are plain data that keep what was asked of them; an Animation plays its clips
// for their length and fires their events by SendMessage.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace UnityEngine
{
    public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

    public class AnimationEvent
    {
        public float time, floatParameter;
        public int intParameter;
        public string functionName, stringParameter;
        public Object objectReferenceParameter;
    }
    public class AnimationClip : Object
    {
        public float length = 1f, frameRate = 60f;
        public WrapMode wrapMode;
        public bool legacy = true;
        internal readonly List<AnimationEvent> events = new List<AnimationEvent>();
        public void AddEvent(AnimationEvent e) { events.Add(e); }
        public AnimationEvent[] eventsArray { get { return events.ToArray(); } }
    }
    public class AnimationState
    {
        internal AnimationClip clipRef;
        public float time, speed = 1f, weight = 1f;
        public bool enabled;
        public WrapMode wrapMode;
        public string name { get; internal set; }
        public AnimationClip clip { get { return clipRef; } }
        public float length { get { return clipRef.length; } }
    }
    public class Animation : Behaviour, IEnumerable<AnimationState>
    {
        readonly List<AnimationState> states = new List<AnimationState>();
        public AnimationClip clip;
        public bool animatePhysics;
        public WrapMode wrapMode;
        public AnimationState this[string name] { get { return states.FirstOrDefault(s => s.name == name); } }
        public IEnumerator<AnimationState> GetEnumerator() { return states.GetEnumerator(); }
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return states.GetEnumerator(); }
        public void AddClip(AnimationClip c, string name)
        {
            states.RemoveAll(s => s.name == name);
            states.Add(new AnimationState { clipRef = c, name = name, wrapMode = c.wrapMode });
            if (clip == null) clip = c;
        }
        public AnimationClip GetClip(string name) { return this[name]?.clip; }
        public bool isPlaying { get { return states.Any(s => s.enabled); } }
        public bool IsPlaying(string name) { var s = this[name]; return s != null && s.enabled; }
        public bool Play() { return clip != null && Play(StateOf(clip).name); }
        public bool Play(string name)
        {
            var s = this[name];
            if (s == null) return false;
            foreach (var o in states) if (o != s) { o.enabled = false; }
            if (!s.enabled && s.speed >= 0 && s.time >= s.length) s.time = 0;
            s.enabled = true;
            return true;
        }
        /// <summary>
        /// The fade length is ignored: the named state starts at once and every other state stops,
        /// where Unity fades between them over the given time.
        /// </summary>
        public void CrossFade(string name, float fade = 0.3f) { Play(name); }
        /// <summary>
        /// The fade is ignored and the weight is set at once, where Unity moves the weight toward
        /// it over the fade time.
        /// </summary>
        public void Blend(string name, float weight = 1f, float fade = 0.3f) { var s = this[name]; if (s != null) { s.weight = weight; s.enabled = true; } }
        public void Stop() { foreach (var s in states) { s.enabled = false; s.time = 0; } }
        public void Stop(string name) { var s = this[name]; if (s != null) { s.enabled = false; s.time = 0; } }
        public void Rewind() { foreach (var s in states) s.time = 0; }
        public void Rewind(string name) { var s = this[name]; if (s != null) s.time = 0; }
        AnimationState StateOf(AnimationClip c)
        {
            var s = states.FirstOrDefault(x => x.clip == c);
            if (s == null) { AddClip(c, c.name); s = states.Last(); }
            return s;
        }
        internal void Advance(float dt)
        {
            if (!enabled) return;
            foreach (var s in states.Where(x => x.enabled).ToArray())
            {
                float from = s.time, to = s.time + dt * s.speed;
                bool loop = (s.wrapMode == WrapMode.Loop || s.wrapMode == WrapMode.PingPong) && s.length > 0;
                bool end = !loop && (s.speed >= 0 ? to >= s.length : to <= 0);
                if (end) to = s.speed >= 0 ? s.length : 0;
                s.time = to;
                foreach (var e in s.clip.events.ToArray())
                    if (s.speed >= 0 ? e.time > from && e.time <= to || from == 0 && e.time == 0 : e.time < from && e.time >= to)
                        gameObject.SendMessage(e.functionName, e, SendMessageOptions.DontRequireReceiver);
                if (loop && s.time > s.length) s.time %= s.length;
                if (end && s.enabled) { s.enabled = false; if (s.speed >= 0) s.time = 0; }
            }
        }
    }

    public struct AnimatorStateInfo
    {
        internal int hash;
        public bool IsName(string name) { return Animator.StringToHash(name) == hash; }
    }
    public class Animator : Behaviour
    {
        readonly Dictionary<int, object> parameters = new Dictionary<int, object>();
        int state;
        public static int StringToHash(string name) { unchecked { int h = 17; foreach (char c in name) h = h * 31 + c; return h; } }
        public void Play(string name, int layer = -1, float t = 0) { Play(StringToHash(name), layer, t); }
        /// <summary>
        /// Layer and normalized time are ignored and only the hash is kept;
        /// GetCurrentAnimatorStateInfo reports it for any layer. The Bool and Float parameters set
        /// below are stored but never change the state, unlike transitions in Unity's state
        /// machine.
        /// </summary>
        public void Play(int hash, int layer = -1, float t = 0) { state = hash; }
        public void CrossFade(string name, float fade, int layer = -1, float t = 0) { Play(name, layer, t); }
        public void CrossFade(int hash, float fade, int layer = -1, float t = 0) { Play(hash, layer, t); }
        public void SetBool(string name, bool v) { parameters[StringToHash(name)] = v; }
        public void SetBool(int id, bool v) { parameters[id] = v; }
        public void SetFloat(string name, float v) { parameters[StringToHash(name)] = v; }
        public void SetFloat(int id, float v) { parameters[id] = v; }
        public float GetFloat(string name) { return parameters.TryGetValue(StringToHash(name), out var v) && v is float f ? f : 0; }
        public void StopPlayback() { }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) { return new AnimatorStateInfo { hash = state }; }
        // The skeleton under the Animator: while it is off (a ragdoll) physics moves the bones; turned on again it poses them.
        Transform[] bones; Transform[] boneParents; Vector3[] bonePositions; Quaternion[] boneRotations; bool posed;
        internal void Advance(float dt)
        {
            if (!enabled) { posed = false; return; }
            if (bones == null)
            {
                bones = gameObject.GetComponentsInChildren<Transform>(true);
                boneParents = Array.ConvertAll(bones, b => b.parent);
                bonePositions = Array.ConvertAll(bones, b => b.localPosition);
                boneRotations = Array.ConvertAll(bones, b => b.localRotation);
            }
            else if (!posed)
                for (int i = 1; i < bones.Length; i++)
                    if (bones[i] != null && bones[i].parent == boneParents[i]) { bones[i].localPosition = bonePositions[i]; bones[i].localRotation = boneRotations[i]; }
            posed = true;
        }
    }

    public class AudioClip : Object
    {
        public float length;
        public int channels = 1, frequency = 44100;
    }
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f, pitch = 1f, time, spatialBlend, panStereo;
        public bool loop, mute, playOnAwake = true, ignoreListenerVolume, ignoreListenerPause, bypassEffects;
        public int priority = 128;
        bool playing;
        float startedAt;
        public bool isPlaying { get { return playing && clip != null && (loop || Time.time - startedAt < clip.length / Math.Max(0.01f, Math.Abs(pitch))); } }
        public void Play() { playing = true; startedAt = Time.time; }
        /// <summary>
        /// The delay is ignored and playback starts at once.
        /// </summary>
        public void Play(ulong delay) { Play(); }
        public void Stop() { playing = false; }
        /// <summary>
        /// Pause keeps no position and acts like Stop here, since this stub has no UnPause to
        /// resume from.
        /// </summary>
        public void Pause() { playing = false; }
        /// <summary>
        /// Does nothing: neither clip nor isPlaying changes, where Unity plays the clip alongside
        /// the source's own sound.
        /// </summary>
        public void PlayOneShot(AudioClip c) { }
        public void PlayOneShot(AudioClip c, float volumeScale) { }
    }
    public class AudioReverbFilter : Behaviour { public float reverbLevel, decayTime = 1f; }
    public class AudioListener : Behaviour
    {
        public static float volume = 1f;
    }

    public enum CameraClearFlags { Skybox = 1, Color = 2, SolidColor = 2, Depth = 3, Nothing = 4 }
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f, orthographicSize = 5f, nearClipPlane = 0.3f, farClipPlane = 1000f, depth;
        public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
        /// <summary>
        /// Setting aspect is ignored and the value always follows the screen size, where Unity
        /// keeps a set aspect until it is reset.
        /// </summary>
        public float aspect { get { return (float)Screen.width / Screen.height; } set { } }
        public static Camera main { get { var g = GameObject.FindGameObjectWithTag("MainCamera"); return g == null ? null : g.GetComponent<Camera>(); } }
    }

    public class Light : Behaviour
    {
        public float intensity = 1f, range = 10f, spotAngle = 30f, shadowStrength = 1f;
        public Color color = Color.white;
    }

    public class Material : Object
    {
        readonly Dictionary<string, object> props = new Dictionary<string, object>();
        public Texture mainTexture;
        public Vector2 mainTextureScale = Vector2.one;
        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        internal Material() { }
        public void SetColor(string n, Color c) { props[n] = c; }
        public Color GetColor(string n) { return props.TryGetValue(n, out var v) && v is Color c ? c : Color.white; }
        public void SetFloat(string n, float f) { props[n] = f; }
        public float GetFloat(string n) { return props.TryGetValue(n, out var v) && v is float f ? f : 0; }
        public void SetTexture(string n, Texture t) { props[n] = t; if (n == "_MainTex") mainTexture = t; }
    }
    public class Renderer : Component
    {
        Material[] mats = { new Material() };
        public bool enabled = true, receiveShadows = true;
        public Material material { get { return mats[0]; } set { mats[0] = value; } }
        public Material[] materials { get { return mats; } set { mats = value; } }
        /// <summary>
        /// Bounds come from the transform's position and lossy scale rather than from a mesh as in
        /// Unity.
        /// </summary>
        public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
        public int sortingOrder;
    }
    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }

    public class ParticleSystem : Component
    {
        bool playing;
        public bool enableEmission = true, loop = true, playOnAwake = true;
        public float startSize = 1f, startSpeed = 5f, startLifetime = 5f, duration = 5f, playbackSpeed = 1f, time, startRotation;
        public bool isPlaying { get { return playing; } }
        public void Play() { playing = true; }
        /// <summary>
        /// The children flag is ignored here and in Stop, and Clear removes nothing.
        /// </summary>
        public void Play(bool withChildren) { playing = true; }
        public void Stop() { playing = false; }
        public void Stop(bool withChildren) { playing = false; }
        public void Pause() { playing = false; }
        public void Clear() { }
        public void Clear(bool withChildren) { }
    }

    public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, DXT1 = 10, DXT5 = 12 }
    public class Texture : Object
    {
        public int width, height;
    }
    /// Pixels are kept, so a captured screen encodes to a real (blank) PNG.
    public class Texture2D : Texture
    {
        Color[] pixels;
        public TextureFormat format = TextureFormat.RGBA32;
        public Texture2D(int width, int height) { Resize(width, height); }
        public Texture2D(int width, int height, TextureFormat format, bool mipmap) { Resize(width, height); this.format = format; }
        internal Texture2D() { Resize(2, 2); }
        public bool Resize(int w, int h) { width = w; height = h; pixels = new Color[w * h]; return true; }
        public void ReadPixels(Rect source, int destX, int destY) { ReadPixels(source, destX, destY, false); }
        public void ReadPixels(Rect source, int destX, int destY, bool mipmap) { }
        public void Apply() { }
        public void Apply(bool mipmaps) { }
        /// Reads the size from PNG bytes; the pixels stay blank.
        public bool LoadImage(byte[] data)
        {
            // Only PNG bytes are accepted here; Unity's LoadImage also takes JPG data, which gives
            // false in this stub.
            if (data == null || data.Length < 24 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G') return false;
            Resize(BigEndian(data, 16), BigEndian(data, 20));
            return true;
        }
        static int BigEndian(byte[] d, int i) { return d[i] << 24 | d[i + 1] << 16 | d[i + 2] << 8 | d[i + 3]; }
        public byte[] EncodeToPNG()
        {
            var raw = new MemoryStream();
            for (int y = height - 1; y >= 0; y--)
            {
                raw.WriteByte(0);
                for (int x = 0; x < width; x++)
                {
                    Color c = pixels[y * width + x];
                    foreach (float v in new[] { c.r, c.g, c.b, c.a }) raw.WriteByte((byte)(Mathf.Clamp01(v) * 255));
                }
            }
            var z = new MemoryStream();
            using (var zs = new ZLibStream(z, CompressionLevel.Fastest, true)) raw.WriteTo(zs);
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            var header = new byte[13];
            Put(header, 0, width); Put(header, 4, height); header[8] = 8; header[9] = 6;
            Chunk(png, "IHDR", header); Chunk(png, "IDAT", z.ToArray()); Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }
        static void Put(byte[] b, int i, int v) { b[i] = (byte)(v >> 24); b[i + 1] = (byte)(v >> 16); b[i + 2] = (byte)(v >> 8); b[i + 3] = (byte)v; }
        static void Chunk(Stream s, string type, byte[] data)
        {
            var head = new byte[8];
            Put(head, 0, data.Length);
            for (int i = 0; i < 4; i++) head[4 + i] = (byte)type[i];
            s.Write(head, 0, 8); s.Write(data, 0, data.Length);
            uint crc = 0xFFFFFFFF;
            foreach (byte b in head.Skip(4).Concat(data)) { crc ^= b; for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1; }
            var tail = new byte[4];
            Put(tail, 0, (int)~crc);
            s.Write(tail, 0, 4);
        }
    }
    public class Sprite : Object
    {
        public Texture2D texture;
        public Vector2 pivot;
        /// <summary>
        /// The rect and pixels-per-unit are dropped; only the texture and pivot are kept.
        /// </summary>
        public static Sprite Create(Texture2D t, Rect r, Vector2 pivot) { return new Sprite { texture = t, pivot = pivot }; }
        public static Sprite Create(Texture2D t, Rect r, Vector2 pivot, float pixelsPerUnit) { return Create(t, r, pivot); }
    }
    public static class RenderSettings
    {
        public static Material skybox;
        public static bool fog;
        public static Color fogColor, ambientLight;
        public static float fogStartDistance, fogEndDistance, ambientIntensity = 1f;
    }
    public static class GUI { public static string TextArea(Rect r, string text) { return text; } }
}
