// Stand-in for the engine components the game's scripts hold (colliders, rigid bodies, legacy
// Animation and the Animator, audio, particles, renderers, cameras, the character controller): each
// keeps the values the game gives it and draws, plays or simulates nothing, but legacy Animation
// times its clips; a ray is tested against the colliders as unit boxes. Trigger messages come from
// the host.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
    }
    public class BoxCollider : Collider { }
    public class SphereCollider : Collider { }

    /// <summary>No physics step: the body keeps the velocity it is given and turns when told.</summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool useGravity = true;
        public void MoveRotation(Quaternion rot) { transform.rotation = rot; }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class TextMesh : Component
    {
        public string text;
    }

    public enum TransparencySortMode { Default, Orthographic }

    /// <summary>A perspective camera (60 degrees high) over the fixed-size screen; it draws nothing.</summary>
    public class Camera : Behaviour
    {
        public TransparencySortMode transparencySortMode;

        /// <summary>The first enabled camera tagged "MainCamera".</summary>
        public static Camera main
        {
            get { return Host.LiveComponents().OfType<Camera>().FirstOrDefault(c => c.enabled && c.gameObject.activeInHierarchy && c.tag == "MainCamera"); }
        }

        /// <summary>The world point at the screen pixel (x, y), position.z units in front of the camera.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float halfHeight = position.z * (float)Math.Tan(30 * Mathf.Deg2Rad), halfWidth = halfHeight * Screen.width / Screen.height;
            float nx = position.x / Screen.width * 2 - 1, ny = position.y / Screen.height * 2 - 1;
            Transform t = transform;
            return t.position + t.TransformDirection(new Vector3(nx * halfWidth, ny * halfHeight, position.z));
        }
    }

    public enum PlayMode { StopSameLayer, StopAll }

    /// <summary>One clip of an Animation: its speed and layer, and its length, which a clip asset
    /// would hold: clips hold no data here, so every clip lasts one second unless the host sets it.</summary>
    public class AnimationState
    {
        public float speed = 1f;
        public int layer;
        public float length = 1f;
        internal bool playing;
        internal float started;
        /// <summary>The time into the clip while it plays, else 0.</summary>
        public float time { get { float t = (Time.time - started) * speed; return playing && t < length ? t : 0; } }
        internal AnimationState Copy() { return (AnimationState)MemberwiseClone(); }
    }

    /// <summary>Legacy Animation: each clip plays on its layer until a clip of the same layer (or
    /// any, with StopAll) replaces it, Stop, or its length has passed at its speed (no clip loops:
    /// the game sets no wrap mode). A clip fires no event by itself: the host sends them.</summary>
    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

        public AnimationState this[string name]
        {
            get
            {
                if (!states.TryGetValue(name, out AnimationState s)) states[name] = s = new AnimationState();
                return s;
            }
        }
        /// <summary>Stops the other clips of its layer (or all); a clip already playing goes on from where it is.</summary>
        public void Play(string animation, PlayMode mode = PlayMode.StopSameLayer)
        {
            AnimationState clip = this[animation];
            bool going = IsPlaying(animation);
            foreach (AnimationState s in states.Values)
                if (mode == PlayMode.StopAll || s.layer == clip.layer) s.playing = false;
            clip.playing = true;
            if (!going) clip.started = Time.time;
        }
        public void CrossFade(string animation) { Play(animation); }
        public void Stop() { foreach (AnimationState s in states.Values) s.playing = false; }
        public bool IsPlaying(string name)
        {
            return states.TryGetValue(name, out AnimationState s) && s.playing && (Time.time - s.started) * s.speed < s.length;
        }
    }

    /// <summary>Mecanim Animator: its state machine is engine data, not here, so a trigger set on it
    /// moves nothing.</summary>
    public class Animator : Behaviour
    {
        public void SetTrigger(string name) { }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        /// <summary>Plays the clip over whatever plays; a placeholder clip has no length, so it is over at once.</summary>
        public void PlayOneShot(AudioClip clip) { }
    }

    public class ParticleSystem : Component
    {
        public Color startColor = Color.white;
    }

    /// <summary>Moves its transform by what it is told to move, and stops on the ground the scenes stand on (y 0).</summary>
    public class CharacterController : Collider
    {
        public void Move(Vector3 motion)
        {
            Vector3 to = transform.position + motion;
            transform.position = new Vector3(to.x, Math.Max(to.y, 0), to.z);
        }
    }

    /// <summary>No physics step; a ray is tested against every enabled collider as the engine's default
    /// unit box around its object, scaled by its transform's localScale.</summary>
    public static class Physics
    {
        /// <summary>The nearest collider the ray enters within maxDistance (direction of unit length).</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default(RaycastHit);
            float nearest = maxDistance;
            foreach (Collider c in Host.LiveComponents().OfType<Collider>().Where(c => c.enabled && c.gameObject.activeInHierarchy))
            {
                Vector3 p = c.transform.position, s = c.transform.localScale;
                float enter = 0, exit = nearest;
                if (Slab(origin.x, direction.x, p.x, s.x, ref enter, ref exit) && Slab(origin.y, direction.y, p.y, s.y, ref enter, ref exit)
                    && Slab(origin.z, direction.z, p.z, s.z, ref enter, ref exit))
                {
                    nearest = enter;
                    hitInfo.collider = c;
                }
            }
            return hitInfo.collider != null;
        }

        static bool Slab(float origin, float direction, float center, float size, ref float enter, ref float exit)
        {
            float low = center - size / 2 - origin, high = center + size / 2 - origin;
            if (direction == 0) return low <= 0 && high >= 0;
            enter = Math.Max(enter, Math.Min(low / direction, high / direction));
            exit = Math.Min(exit, Math.Max(low / direction, high / direction));
            return enter <= exit;
        }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
    }
}
