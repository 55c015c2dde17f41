// Stand-in for the Unity engine's built-in components (Renderer, MeshRenderer, Camera, Collider,
// BoxCollider, AudioSource, Animation and its AnimationState): no drawing, sound or physics; they keep their state.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public int sortingOrder;
        [SerializeField] private Material m_Material;

        /// <summary>This renderer's own material (made on first use, as Unity makes an instance).</summary>
        public Material material
        {
            get { return m_Material ?? (m_Material = new Material { name = name }); }
        }
    }

    public class MeshRenderer : Renderer { }

    public class Camera : Behaviour
    {
        public float orthographicSize = 1f;
        /// <summary>Viewport rectangle, 0..1 of the screen.</summary>
        public Rect rect = new Rect(0, 0, 1, 1);

        /// <summary>Orthographic mapping: the screen's height spans 2 * orthographicSize world units.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float h = Screen.height * rect.height, w = Screen.width * rect.width;
            float unit = 2f * orthographicSize / h;
            Vector3 local = new Vector3((p.x - Screen.width * rect.x - w / 2f) * unit, (p.y - Screen.height * rect.y - h / 2f) * unit, p.z);
            return transform.TransformPoint(new Vector3(local.x / transform.lossyScale.x, local.y / transform.lossyScale.y, local.z));
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool playOnAwake = true;
        public bool loop;
        public bool mute;

        /// <summary>Clips played, in order (nothing is heard here).</summary>
        public readonly List<AudioClip> played = new List<AudioClip>();

        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = clip != null;
            if (clip != null)
                played.Add(clip);
        }

        public void PlayOneShot(AudioClip c, float volumeScale = 1f)
        {
            if (c != null)
                played.Add(c);
        }
    }

    public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

    public class AnimationClip : Object
    {
        public float length;
        public WrapMode wrapMode;
    }

    /// <summary>Play settings of one clip of an Animation: speed (negative plays backwards) and time, kept as set.</summary>
    public class AnimationState
    {
        public readonly AnimationClip clip;
        public float speed = 1f;
        public float time;

        public AnimationState(AnimationClip clip)
        {
            this.clip = clip;
        }

        public string name { get { return clip.name; } }
        public float length { get { return clip.length; } }
    }

    /// <summary>
    /// Legacy animation: clips by name; Play starts one and it ends after its length in game time. Art
    /// is not here, so a clip name not known yet gets a blank clip (length 0).
    /// </summary>
    public class Animation : Behaviour, IEnumerable
    {
        private readonly List<AnimationState> states = new List<AnimationState>();

        /// <summary>The state of each clip, in clip order.</summary>
        public IEnumerator GetEnumerator()
        {
            foreach (AnimationClip c in m_Animations.ToArray())
            {
                if (c == null)
                    continue;
                AnimationState state = states.Find(s => s.clip == c);
                if (state == null)
                    states.Add(state = new AnimationState(c));
                yield return state;
            }
        }

        public AnimationClip clip;
        public WrapMode wrapMode;
        [SerializeField] private List<AnimationClip> m_Animations = new List<AnimationClip>();
        private AnimationClip playing;
        private float playStart;

        public AnimationClip GetClip(string clipName)
        {
            AnimationClip found = m_Animations.Find(c => c != null && c.name == clipName);
            if (found == null)
                m_Animations.Add(found = new AnimationClip { name = clipName });
            return found;
        }

        public bool isPlaying
        {
            get
            {
                if (playing == null)
                    return false;
                WrapMode mode = wrapMode != WrapMode.Default ? wrapMode : playing.wrapMode;
                return mode == WrapMode.Loop || mode == WrapMode.PingPong || mode == WrapMode.ClampForever
                    || Time.time - playStart < playing.length;
            }
        }

        public bool IsPlaying(string clipName)
        {
            return isPlaying && playing.name == clipName;
        }

        public bool Play()
        {
            return clip != null && Play(clip.name);
        }

        public bool Play(string clipName)
        {
            playing = clip != null && clip.name == clipName ? clip : GetClip(clipName);
            playStart = Time.time;
            return true;
        }

        public void CrossFade(string clipName)
        {
            Play(clipName);
        }

        public void Stop()
        {
            playing = null;
        }
    }
}
