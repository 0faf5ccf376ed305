// Stand-in for Unity's yield instructions. The frame loop (StandIn.Engine) reads what each one waits for.
using System;
using System.Collections;

namespace UnityEngine
{
    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string methodName;
        internal bool done;
        internal Func<bool> waitUntil;
        internal bool atEndOfFrame;
        internal Coroutine() { }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame { }
    /// <summary>A load that finishes on its own; a coroutine that yields it waits for isDone.</summary>
    public class AsyncOperation
    {
        internal Func<bool> finished = () => true;
        public bool isDone { get { return finished(); } }
        public float progress { get { return isDone ? 1f : 0f; } }
    }
}
