// Stand-in for UnityEngine's assets and media components: Animator (state time only), AudioSource
// (prints a line where a speaker would play), Renderer and Material (keep their values), Camera,
// Canvas, Sprite, AudioClip, AnimationClip. Assets are blank named placeholders.
using System.Collections.Generic;
using System.Linq;
using StandIn;

namespace UnityEngine
{
    public class Sprite : Object { }

    public class AudioClip : Object { }

    public class AnimationClip : Object
    {
        public float length = 1f;
    }

    public class RuntimeAnimatorController : Object
    {
        public AnimationClip[] animationClips = new AnimationClip[0];
    }

    public struct AnimatorStateInfo
    {
        internal string name;
        public float normalizedTime { get; internal set; }
        public bool IsName(string name) => this.name == name;
    }

    public struct AnimatorClipInfo
    {
        public AnimationClip clip { get; internal set; }
    }

    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController;
        readonly Dictionary<string, bool> m_bools = new Dictionary<string, bool>();
        string m_state = "";
        float m_normalizedTime;

        // The state that plays and the bools set, for the start's `show`.
        public string stateName => m_state;
        public string bools => string.Join(",", m_bools.Select(b => b.Key + "=" + b.Value));

        AnimationClip Clip() =>
            runtimeAnimatorController?.animationClips.FirstOrDefault(c => c.name == m_state) ?? new AnimationClip { name = m_state };

        public void Play(string stateName, int layer, float normalizedTime)
        {
            m_state = stateName;
            m_normalizedTime = normalizedTime;
        }

        public void SetBool(string name, bool value) => m_bools[name] = value;
        public bool GetBool(string name) => m_bools.TryGetValue(name, out var v) && v;
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { name = m_state, normalizedTime = m_normalizedTime };
        public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex) => new[] { new AnimatorClipInfo { clip = Clip() } };

        internal void Advance() => m_normalizedTime += Time.deltaTime / Clip().length;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Host.Output.WriteLine($"[audio] {Host.PathOf(gameObject)} plays {(clip ? clip.name : "nothing")}");
        }

        // The sound plays from an object of its own at the position, which outlives the caller
        // (kept until the scene unloads: clips have no length here).
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
            var source = new GameObject("One shot audio").AddComponent<AudioSource>();
            source.transform.position = position;
            source.clip = clip;
            source.Play();
        }

        public void PlayOneShot(AudioClip clip) => Host.Output.WriteLine($"[audio] {Host.PathOf(gameObject)} plays {(clip ? clip.name : "nothing")} once");

        public void Stop()
        {
            isPlaying = false;
            Host.Output.WriteLine($"[audio] {Host.PathOf(gameObject)} stops {(clip ? clip.name : "nothing")}");
        }
    }

    public class Material : Object
    {
        readonly Dictionary<string, Color> m_colors = new Dictionary<string, Color>();
        readonly HashSet<string> m_keywords = new HashSet<string>();

        public Material() { }

        public Material(Material source)
        {
            name = source.name;
            m_colors = new Dictionary<string, Color>(source.m_colors);
            m_keywords = new HashSet<string>(source.m_keywords);
        }

        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        public void SetColor(string name, Color value) => m_colors[name] = value;
        public Color GetColor(string name) => m_colors.TryGetValue(name, out var c) ? c : Color.white;
        public void EnableKeyword(string keyword) => m_keywords.Add(keyword);
    }

    public class Renderer : Component
    {
        public Material sharedMaterial;
        bool m_instanced;

        // As Unity: reading material gives this renderer its own copy.
        public Material material
        {
            get
            {
                if (!m_instanced && sharedMaterial != null)
                {
                    sharedMaterial = new Material(sharedMaterial);
                    m_instanced = true;
                }
                return sharedMaterial;
            }
            set
            {
                sharedMaterial = value;
                m_instanced = false;
            }
        }
    }

    public class MeshRenderer : Renderer { }

    public class Camera : Behaviour
    {
        public static Camera main => World.Components<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera");
    }

    public class Canvas : Behaviour
    {
        public Camera worldCamera;
    }
}
