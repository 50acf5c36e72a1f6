// Stand-in for Unity's coroutines and yield instructions (Coroutine, YieldInstruction,
// WaitForSeconds, WaitForEndOfFrame): a coroutine is stepped once a frame by the loop in Host.cs.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
        internal virtual void Begin() { }
        internal virtual bool KeepWaiting { get { return false; } }
    }

    /// <summary>Waits in scaled game time, counted from the yield.</summary>
    public class WaitForSeconds : YieldInstruction
    {
        readonly float seconds;
        float until;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
        internal override void Begin() { until = Time.time + seconds; }
        internal override bool KeepWaiting { get { return Time.time < until; } }
    }

    public sealed class Coroutine : YieldInstruction
    {
        readonly MonoBehaviour owner;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        YieldInstruction waitingOn;
        bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            stack.Push(routine);
        }

        internal override bool KeepWaiting { get { return !done; } }

        internal void Stop()
        {
            done = true;
            owner.coroutines.Remove(this);
        }

        /// <summary>Runs the routine on to its next yield, unless what it waits on is still going.</summary>
        internal void Step()
        {
            if (waitingOn != null && waitingOn.KeepWaiting) return;
            waitingOn = null;
            while (!done)
            {
                IEnumerator top = stack.Peek();
                if (!top.MoveNext())
                {
                    stack.Pop();
                    if (stack.Count == 0) Stop();
                    continue;
                }
                if (top.Current is IEnumerator nested) { stack.Push(nested); continue; }
                waitingOn = top.Current as YieldInstruction;
                waitingOn?.Begin();
                return;
            }
        }
    }
}
