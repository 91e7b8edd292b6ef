// Stand-in for the Unity engine's rendering, audio, animation and particle components. Nothing is drawn
// or heard here: they keep and report their state. Camera projects with plain pinhole math (or, for an
// orthographic UI camera, maps screen pixels to world units).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture : Object { }

    public class Texture2D : Texture { }

    public class Material : Object
    {
        readonly Dictionary<string, object> properties = new Dictionary<string, object>();

        public Material() { }

        public Material(Material source)
        {
            name = source.name;
            foreach (KeyValuePair<string, object> p in source.properties) properties[p.Key] = p.Value;
        }

        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }

        public void SetColor(string name, Color value) { properties[name] = value; }
        public void SetFloat(string name, float value) { properties[name] = value; }
        public void SetTexture(string name, Texture value) { properties[name] = value; }

        public Color GetColor(string name)
        {
            object v;
            return properties.TryGetValue(name, out v) && v is Color ? (Color)v : Color.white;
        }

        public float GetFloat(string name)
        {
            object v;
            return properties.TryGetValue(name, out v) && v is float ? (float)v : 0f;
        }
    }

    public class Renderer : Component
    {
        [SerializeField] Material m_SharedMaterial;
        [SerializeField] bool m_Enabled = true;
        Material instance;

        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }

        public Material sharedMaterial { get { return m_SharedMaterial; } set { m_SharedMaterial = value; instance = null; } }

        /// <summary>As in Unity, the renderer's own copy of its material, made on first use.</summary>
        public Material material
        {
            get
            {
                if (instance == null) instance = m_SharedMaterial == null ? new Material() : new Material(m_SharedMaterial);
                return instance;
            }
            set { instance = value; }
        }
    }

    public class MeshRenderer : Renderer { }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public bool orthographic;
        public float orthographicSize = 5f;
        public float depth;

        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine.LiveObjects())
                {
                    if (go.tag != "MainCamera" || !go.activeInHierarchy) continue;
                    Camera c = go.GetComponent<Camera>();
                    if (c != null && c.enabled) return c;
                }
                return null;
            }
        }

        public int pixelWidth { get { return Screen.width; } }
        public int pixelHeight { get { return Screen.height; } }

        float Focal { get { return pixelHeight * 0.5f / (float)System.Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); } }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float z = local.z == 0f ? 1E-05f : local.z;
            return new Vector3(pixelWidth * 0.5f + local.x * Focal / z, pixelHeight * 0.5f + local.y * Focal / z, local.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            if (orthographic)
            {
                float unit = orthographicSize * 2f / pixelHeight;
                return transform.position + transform.rotation * new Vector3((position.x - pixelWidth * 0.5f) * unit, (position.y - pixelHeight * 0.5f) * unit, position.z);
            }
            var local = new Vector3((position.x - pixelWidth * 0.5f) * position.z / Focal, (position.y - pixelHeight * 0.5f) * position.z / Focal, position.z);
            return transform.position + transform.rotation * local;
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            var local = new Vector3((position.x - pixelWidth * 0.5f) / Focal, (position.y - pixelHeight * 0.5f) / Focal, 1f);
            return new Ray(transform.position, transform.rotation * local);
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 s = WorldToScreenPoint(position);
            return new Vector3(s.x / pixelWidth, s.y / pixelHeight, s.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            return ScreenToWorldPoint(new Vector3(position.x * pixelWidth, position.y * pixelHeight, position.z));
        }
    }

    public class AudioClip : Object
    {
        /// <summary>Seconds; a clip of length 0 ends at once.</summary>
        public float length;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool playOnAwake = true;
        bool playing;
        float startedAt;

        internal override void EngineAwake()
        {
            if (playOnAwake) Play();
        }

        public bool isPlaying
        {
            get { return playing && (loop || (clip != null && Time.realtimeSinceStartup - startedAt < clip.length)); }
        }

        public void Play()
        {
            playing = true;
            startedAt = Time.realtimeSinceStartup;
        }

        public void Stop() { playing = false; }
    }

    public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

    public enum QueueMode { CompleteOthers = 0, PlayNow = 2 }

    public class AnimationState
    {
        public string name;
    }

    /// <summary>Legacy animation: every clip lasts one second; a queued clip follows the one playing.</summary>
    public class Animation : Behaviour
    {
        string current;
        float startedAt;
        readonly Queue<string> queued = new Queue<string>();

        void Advance()
        {
            while (current != null && queued.Count > 0 && Time.time - startedAt >= 1f)
            {
                current = queued.Dequeue();
                startedAt += 1f;
            }
        }

        public bool Play(string animation)
        {
            queued.Clear();
            current = animation;
            startedAt = Time.time;
            return true;
        }

        public void Stop()
        {
            queued.Clear();
            current = null;
        }

        public bool CrossFade(string animation) { return Play(animation); }
        public bool CrossFade(string animation, float fadeLength) { return Play(animation); }

        public AnimationState CrossFadeQueued(string animation, float fadeLength, QueueMode queue, PlayMode mode)
        {
            Advance();
            if (current == null || queue == QueueMode.PlayNow) Play(animation); else queued.Enqueue(animation);
            return new AnimationState { name = animation };
        }

        public bool IsPlaying(string name)
        {
            Advance();
            return current == name;
        }
    }

    public struct AnimatorStateInfo
    {
        internal string state;
        internal float time;

        public bool IsName(string name)
        {
            if (state == null) return false;
            return state == name || state.EndsWith("." + name) || name.EndsWith("." + state);
        }

        public float normalizedTime { get { return time; } }
    }

    /// <summary>Every state lasts one second of game time; normalizedTime counts from when it was entered.</summary>
    public class Animator : Behaviour
    {
        string state;
        float enteredAt;

        public bool applyRootMotion { get; set; }
        public bool isHuman { get { return false; } }

        public void Play(string stateName) { Play(stateName, -1, 0f); }
        public void Play(string stateName, int layer) { Play(stateName, layer, 0f); }

        public void Play(string stateName, int layer, float normalizedTime)
        {
            state = stateName;
            enteredAt = Time.time - normalizedTime;
        }

        public void CrossFade(string stateName, float transitionDuration, int layer) { Play(stateName, layer, 0f); }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo { state = state, time = state == null ? 0f : Time.time - enteredAt };
        }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void Simulate(float t, bool withChildren, bool restart) { }
    }

    public class GUIText : Behaviour
    {
        public string text { get; set; }
        public Color color { get; set; }
    }
}

/// <summary>Stand-in for the Standard Assets image effect: it only keeps whether it is on.</summary>
public class GrayscaleEffect : UnityEngine.MonoBehaviour { }
