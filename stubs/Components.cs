// Stand-in for Unity's animation, audio, rendering and UI components: they hold what is set; Animator plays
// host-made clips that stand in for the animation assets. Nothing is drawn or heard.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        internal string state;
        public bool IsName(string name) => state == name;
    }

    /// <summary>
    /// Unity's Animator runs a controller asset. This one plays only clips added through AddClip,
    /// started when SetBool turns a parameter true or by SetTrigger, and advanced by Tick, which
    /// sends each event by SendMessage.
    /// </summary>
    public class Animator : Behaviour
    {
        class Clip { public string state, parameter; public float length; public string[] events; }
        List<Clip> clips = new List<Clip>();
        Dictionary<string, bool> bools = new Dictionary<string, bool>();
        Dictionary<string, float> floats = new Dictionary<string, float>();
        Clip playing;
        float clipTime;
        int nextEvent;

        /// <summary>Host side: a clip standing in for an animation asset. It plays when the parameter turns
        /// true; its events go out by SendMessage, evenly spaced, the last at its end.</summary>
        public void AddClip(string state, string parameter, float length, params string[] events) =>
            clips.Add(new Clip { state = state, parameter = parameter, length = length, events = events });

        public void SetBool(string name, bool value)
        {
            bool was = GetBool(name);
            bools[name] = value;
            if (value && !was) Fire(name);
        }
        public bool GetBool(string name) => bools.TryGetValue(name, out bool v) && v;
        public void SetFloat(string name, float value) => floats[name] = value;
        public float GetFloat(string name) => floats.TryGetValue(name, out float v) ? v : 0;
        public void SetTrigger(string name) => Fire(name);
        public void Rebind() { bools.Clear(); floats.Clear(); playing = null; }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { state = playing?.state };

        void Fire(string parameter)
        {
            if (!enabled) return;
            Clip clip = clips.FirstOrDefault(c => c.parameter == parameter);
            if (clip != null && clip != playing) { playing = clip; clipTime = 0; nextEvent = 0; }
        }

        internal void Tick(float dt)
        {
            if (playing == null || !isActiveAndEnabled || destroyed) return;
            Clip clip = playing;
            clipTime += dt;
            while (playing == clip && nextEvent < clip.events.Length && clipTime >= clip.length * (nextEvent + 1) / clip.events.Length - 1e-4f)
                gameObject.SendMessage(clip.events[nextEvent++]);
            if (playing == clip && clipTime >= clip.length - 1e-4f) playing = null;
        }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;
        public bool isPlaying { get; private set; }
        /// <summary>The name of the last clip it played, for the host to show.</summary>
        public string lastClip { get; private set; }

        /// <summary>
        /// Nothing is heard, and isPlaying stays true until Stop or Pause. In Unity it turns false
        /// once a non-looping clip ends.
        /// </summary>
        public void Play() { isPlaying = clip != null; lastClip = clip?.name; }
        public void Stop() => isPlaying = false;
        public void Pause() => isPlaying = false;
        public void PlayOneShot(AudioClip oneShot, float volumeScale = 1f) => lastClip = oneShot?.name;
    }

    public static class AudioListener
    {
        public static float volume { get; set; } = 1f;
        public static bool pause { get; set; }
    }

    public class Camera : Behaviour
    {
        public Color backgroundColor;
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
    }

    public class Light : Behaviour
    {
        public float intensity = 1f;
        public Color color = Color.white;
    }

    public class Shader : Object
    {
        static readonly Dictionary<string, Shader> registered = new Dictionary<string, Shader>();
        static readonly Dictionary<string, int> ids = new Dictionary<string, int>();

        /// <summary>Host side: makes a shader that Shader.Find can find.</summary>
        public static Shader Register(string name) => registered[name] = new Shader { name = name };
        public static Shader Find(string name) => registered.TryGetValue(name, out Shader s) ? s : null;
        public static int PropertyToID(string name)
        {
            if (!ids.TryGetValue(name, out int id)) ids[name] = id = ids.Count + 1;
            return id;
        }
    }

    public class Material : Object
    {
        readonly Dictionary<int, float> values = new Dictionary<int, float>();
        public Shader shader;
        public Material(Shader shader) { this.shader = shader; name = shader?.name ?? ""; }
        public void SetFloat(string name, float value) => SetFloat(Shader.PropertyToID(name), value);
        public void SetFloat(int nameID, float value) => values[nameID] = value;
        public float GetFloat(string name) => GetFloat(Shader.PropertyToID(name));
        public float GetFloat(int nameID) => values.TryGetValue(nameID, out float v) ? v : 0;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        Material mat;
        public Material material { get => mat ?? (mat = new Material(null) { name = name + " (Instance)" }); set => mat = value; }
    }

    public enum FilterMode { Point = 0, Bilinear = 1, Trilinear = 2 }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
        public FilterMode filterMode = FilterMode.Bilinear;
    }

    public class Texture2D : Texture
    {
        readonly Color[] pixels;
        public Texture2D(int width, int height) { this.width = width; this.height = height; pixels = new Color[width * height]; }
        public void SetPixel(int x, int y, Color color) => pixels[y * width + x] = color;
        /// <summary>
        /// Apply does nothing here, whereas Unity uploads the set pixels to the GPU.
        /// </summary>
        public void Apply() { }
    }

    public class RenderTexture : Texture { }

    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public static class RenderSettings
    {
        public static Color ambientSkyColor, ambientEquatorColor, ambientGroundColor, fogColor;
        public static float fogDensity, reflectionIntensity, ambientIntensity;
        internal static void Reset()
        {
            ambientSkyColor = ambientEquatorColor = ambientGroundColor = Color.gray; fogColor = Color.white;
            fogDensity = 0.003f; reflectionIntensity = 1f; ambientIntensity = 1f;
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
    }

    public class Slider : MonoBehaviour
    {
        public float minValue, maxValue = 1;
        float current;
        /// <summary>
        /// Setting value here only clamps it. Unity's Slider also rounds when wholeNumbers is set
        /// and raises onValueChanged, neither of which exists here.
        /// </summary>
        public float value { get => current; set => current = Mathf.Clamp(value, minValue, maxValue); }
    }

    public class Image : MonoBehaviour
    {
        public Sprite sprite;
    }
}
