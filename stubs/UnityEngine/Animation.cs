// Stand-in for Unity's animation. Animator keeps the state it was told to play (by name or hash) and the
// parameters set on it; no clip is loaded, so no state moves on by itself. A controller's data file (at its path
// under Resources/) may key the animation events of the state it starts in
// ({"type": "UnityEngine.RuntimeAnimatorController", "fields": {"events": [{"time": ..., "function": ...}]}}): once the
// controller is set, the animator raises each at its time as SendMessage on its object. Animation (the old
// component) has no clip to play. AnimationCurve holds keys and Evaluate interpolates them as Unity does.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class RuntimeAnimatorController : Object
    {
        /// <summary>A blank controller: no clip.</summary>
        public AnimationClip[] animationClips { get { return new AnimationClip[0]; } }
        /// <summary>The stand-in's animation events of the state the controller starts in, which its data file gives (the clips are art).</summary>
        public KeyedEvent[] events = new KeyedEvent[0];

        [Serializable]
        public class KeyedEvent
        {
            public float time;
            public string function;
        }
    }

    public sealed class AnimationClip : Object
    {
        public float length { get { return 1f; } }
    }

    public struct AnimatorStateInfo
    {
        public int fullPathHash { get; internal set; }
        public int shortNameHash { get; internal set; }
    }

    public enum AnimatorControllerParameterType { Float = 1, Int = 3, Bool = 4, Trigger = 9 }

    public class AnimatorControllerParameter
    {
        public string name { get; set; }
        public AnimatorControllerParameterType type { get; set; }
    }

    public sealed class Animator : Behaviour
    {
        readonly Dictionary<string, KeyValuePair<AnimatorControllerParameterType, object>> values = new Dictionary<string, KeyValuePair<AnimatorControllerParameterType, object>>();
        AnimatorStateInfo state;
        RuntimeAnimatorController controller;
        float time;

        /// <summary>The animators whose controller has events still to raise; the frame loop steps them.</summary>
        internal static readonly List<Animator> Playing = new List<Animator>();

        /// <summary>Setting a controller starts its first state from its beginning.</summary>
        public RuntimeAnimatorController runtimeAnimatorController
        {
            get { return controller; }
            set
            {
                controller = value;
                time = 0f;
                Playing.Remove(this);
                if (value != null && value.events.Length > 0) Playing.Add(this);
            }
        }
        public float speed { get; set; } = 1f;

        /// <summary>A name's hash (FNV-1a): the same name always gives the same number.</summary>
        public static int StringToHash(string name)
        {
            uint h = 2166136261;
            foreach (var c in name) h = (h ^ c) * 16777619;
            return (int)h;
        }

        /// <summary>The parameters set so far (the stand-in has no controller to declare them).</summary>
        public AnimatorControllerParameter[] parameters
        {
            get { return values.Select(v => new AnimatorControllerParameter { name = v.Key, type = v.Value.Key }).ToArray(); }
        }
        public void SetBool(string name, bool value) { Set(name, AnimatorControllerParameterType.Bool, value); }
        public void SetInteger(string name, int value) { Set(name, AnimatorControllerParameterType.Int, value); }
        public void SetFloat(string name, float value) { Set(name, AnimatorControllerParameterType.Float, value); }
        public void SetTrigger(string name) { Set(name, AnimatorControllerParameterType.Trigger, true); }
        public void ResetTrigger(string name) { Set(name, AnimatorControllerParameterType.Trigger, false); }
        void Set(string name, AnimatorControllerParameterType type, object value)
        {
            values[name] = new KeyValuePair<AnimatorControllerParameterType, object>(type, value);
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return state; }

        public void Play(string stateName) { Play(stateName, -1, 0f); }
        public void Play(string stateName, int layer, float normalizedTime)
        {
            state = new AnimatorStateInfo { shortNameHash = StringToHash(stateName), fullPathHash = StringToHash("Base Layer." + stateName) };
        }
        /// <summary>By the hash of a state's name or of its full path.</summary>
        public void Play(int stateNameHash, int layer, float normalizedTime)
        {
            if (stateNameHash != state.fullPathHash && stateNameHash != state.shortNameHash)
                state = new AnimatorStateInfo { shortNameHash = stateNameHash, fullPathHash = stateNameHash };
        }
        public void PlayInFixedTime(string stateName, int layer, float fixedTime) { Play(stateName, layer, 0f); }
        public void PlayInFixedTime(int stateNameHash, int layer, float fixedTime) { Play(stateNameHash, layer, 0f); }
        /// <summary>Unity's old name for StopPlayback, which ends a recording's playback; there is none here.</summary>
        public void Stop() { }

        /// <summary>One frame of the controller's first state: raises the events its time passes (an inactive animator holds still).</summary>
        internal void Step()
        {
            if (destroyed) { Playing.Remove(this); return; }
            if (!isActiveAndEnabled) return;
            float from = time;
            time += Time.deltaTime * speed;
            var passed = controller.events.Where(e => from < e.time && e.time <= time).ToList();
            if (controller.events.All(e => e.time <= time)) Playing.Remove(this);
            foreach (var e in passed) gameObject.SendMessage(e.function);
        }
    }

    public abstract class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    /// <summary>The old animation component: no clip is loaded, so there is nothing to play, stop or rewind.</summary>
    public sealed class Animation : Behaviour
    {
        public bool Play() { return true; }
        public bool Play(string animation) { return true; }
        public void Stop() { }
        public void Rewind() { }
        public void Rewind(string name) { }
    }

    [Serializable]
    public struct Keyframe
    {
        public Keyframe(float time, float value) : this(time, value, 0f, 0f) { }
        public Keyframe(float time, float value, float inTangent, float outTangent)
        {
            this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent;
        }

        public float time { get; set; }
        public float value { get; set; }
        public float inTangent { get; set; }
        public float outTangent { get; set; }
    }

    [Serializable]
    public class AnimationCurve
    {
        [SerializeField] List<Keyframe> keys = new List<Keyframe>();

        public AnimationCurve(params Keyframe[] keys) { foreach (var k in keys) AddKey(k); }

        public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
        {
            float tangent = (valueEnd - valueStart) / (timeEnd - timeStart);
            return new AnimationCurve(new Keyframe(timeStart, valueStart, tangent, tangent), new Keyframe(timeEnd, valueEnd, tangent, tangent));
        }

        /// <summary>Adds a key in time order; -1 when there is one at that time already.</summary>
        public int AddKey(Keyframe key)
        {
            if (keys.Any(k => k.time == key.time)) return -1;
            int i = keys.Count(k => k.time < key.time);
            keys.Insert(i, key);
            return i;
        }

        /// <summary>The curve's value at a time: Hermite between the keys by their tangents, the end values outside them.</summary>
        public float Evaluate(float time)
        {
            if (keys.Count == 0) return 0f;
            if (time <= keys[0].time) return keys[0].value;
            if (time >= keys[keys.Count - 1].time) return keys[keys.Count - 1].value;
            int i = keys.FindIndex(k => k.time >= time);
            Keyframe a = keys[i - 1], b = keys[i];
            float dt = b.time - a.time, s = (time - a.time) / dt, s2 = s * s, s3 = s2 * s;
            return (2 * s3 - 3 * s2 + 1) * a.value + (s3 - 2 * s2 + s) * dt * a.outTangent
                 + (3 * s2 - 2 * s3) * b.value + (s3 - s2) * dt * b.inTangent;
        }
    }
}
