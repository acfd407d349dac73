// A plain stand-in for the Unity engine: the Animator with a small controller that the scene
// gives in place of the game's animation assets, and the sound, particle and render components.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    // States in priority order; the first one added is the entry state.
    public class RuntimeAnimatorController : Object
    {
        internal readonly List<AnimState> states = new List<AnimState>();

        // A state entered when the trigger or bool named by when is set; a bool state lasts while
        // its bool is true. At its end the Animator goes to the entry state, or to Then's state.
        internal AnimState State(string name, float length, string when = null)
        {
            var state = new AnimState { name = name, length = length, when = when };
            states.Add(state);
            return state;
        }
    }

    internal class AnimState
    {
        internal string name, when, ifParam, next;
        internal int ifValue;
        internal float length, speed;
        internal readonly List<(float time, string method, object arg, string child, Vector3 local)> events =
            new List<(float, string, object, string, Vector3)>();

        internal AnimState If(string param, int value)
        {
            ifParam = param;
            ifValue = value;
            return this;
        }

        // An animation event: the method is sent to the object's scripts at that time.
        internal AnimState Event(float time, string method, object arg = null)
        {
            events.Add((time, method, arg, null, Vector3.zero));
            return this;
        }

        // The clip moves a child to a local position at that time; it goes back when the state ends.
        internal AnimState Pose(float time, string child, Vector3 local)
        {
            events.Add((time, null, null, child, local));
            return this;
        }

        // Root motion: forward speed in units per second.
        internal AnimState Speed(float unitsPerSecond)
        {
            speed = unitsPerSecond;
            return this;
        }

        internal AnimState Then(string state)
        {
            next = state;
            return this;
        }
    }

    public struct AnimatorStateInfo
    {
        readonly string state;

        internal AnimatorStateInfo(string state) => this.state = state;

        public bool IsName(string name) => state == name;
    }

    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController;

        internal readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        internal readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        internal readonly HashSet<string> triggers = new HashSet<string>();
        readonly Dictionary<Transform, Vector3> rest = new Dictionary<Transform, Vector3>();
        AnimState state;
        float time;

        public bool GetBool(string name) => bools.TryGetValue(name, out var v) && v;
        public void SetBool(string name, bool value) => bools[name] = value;
        public int GetInteger(string name) => ints.TryGetValue(name, out var v) ? v : 0;
        public void SetInteger(string name, int value) => ints[name] = value;
        public void SetTrigger(string name) => triggers.Add(name);

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo(Current?.name);

        internal string StateName => Current?.name;

        AnimState Current => state ?? runtimeAnimatorController?.states.FirstOrDefault();

        bool Ready(AnimState s) =>
            s.when != null && (triggers.Contains(s.when) || GetBool(s.when)) && (s.ifParam == null || GetInteger(s.ifParam) == s.ifValue);

        internal void Tick(float dt)
        {
            if (runtimeAnimatorController == null) return;
            var states = runtimeAnimatorController.states;
            var current = Current;
            // A state may cut in on the entry state or on a state added after it.
            int limit = current == states[0] ? states.Count : states.IndexOf(current);
            var next = states.Take(limit).FirstOrDefault(Ready);
            if (next != null)
            {
                triggers.Remove(next.when);
                Enter(next);
            }
            else if (current.when != null && bools.ContainsKey(current.when) && !GetBool(current.when)) Enter(states[0]);
            current = Current;
            float before = time;
            time += dt;
            foreach (var e in current.events.Where(e => e.time > before && e.time <= time).ToList())
            {
                if (e.child == null) gameObject.SendMessage(e.method, e.arg);
                else if (transform.Find(e.child) is Transform t)
                {
                    if (!rest.ContainsKey(t)) rest[t] = t.localPosition;
                    t.localPosition = e.local;
                }
            }
            if (current.speed != 0) Physics.Move(gameObject, transform.forward * (current.speed * dt));
            if (current.length > 0 && time >= current.length)
            {
                if (current.when != null && GetBool(current.when)) time -= current.length;
                else Enter(states.FirstOrDefault(s => s.name == current.next) ?? states[0]);
            }
        }

        void Enter(AnimState s)
        {
            foreach (var pose in rest) pose.Key.localPosition = pose.Value;
            rest.Clear();
            state = s;
            time = 0;
        }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        internal AudioClip lastPlayed;

        public void PlayOneShot(AudioClip clip) => lastPlayed = clip;
    }

    public class ParticleSystem : Component
    {
        public bool playOnAwake = true;
        bool? playing;

        public bool isPlaying => playing ?? playOnAwake;

        IEnumerable<ParticleSystem> Systems(bool withChildren) => withChildren
            ? transform.Tree().SelectMany(t => t.gameObject.components.OfType<ParticleSystem>())
            : new[] { this };

        public void Play()
        {
            foreach (var ps in Systems(true)) ps.playing = true;
        }

        public void Stop() => Stop(true);

        public void Stop(bool withChildren)
        {
            foreach (var ps in Systems(withChildren)) ps.playing = false;
        }

        public bool IsAlive(bool withChildren) => Systems(withChildren).Any(ps => ps.isPlaying);
    }

    public class Material : Object
    {
        readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

        public void SetTextureOffset(string name, Vector2 value) => offsets[name] = value;

        public Vector2 GetTextureOffset(string name) => offsets.TryGetValue(name, out var v) ? v : Vector2.zero;
    }

    public class Renderer : Component
    {
        public Material[] materials = new Material[0];
    }

    public class Texture2D : Object { }

    public class Camera : Behaviour { }

    public class Canvas : Behaviour
    {
        public Camera worldCamera;
    }
}
