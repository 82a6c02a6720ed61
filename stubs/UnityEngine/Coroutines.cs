// Stand-in for Unity's engine (UnityEngine): coroutines and the things they yield. Host.Frame()
// resumes them: null, WaitForSeconds, Coroutine, WWW and AsyncOperation after Update,
// WaitForFixedUpdate after a fixed step, WaitForEndOfFrame at the end of the frame.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class WaitForFixedUpdate : YieldInstruction
    {
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; private set; }

        /// <summary>
        /// progress stays 0 until Complete sets it to 1, while Unity reports partial progress while
        /// a scene loads.
        /// </summary>
        public float progress { get; private set; }

        internal void Complete()
        {
            progress = 1f;
            isDone = true;
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        readonly MonoBehaviour owner;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal bool done;
        internal int steppedFrame;
        double resumeAt;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            stack.Push(routine);
        }

        internal void Stop()
        {
            done = true;
            owner.coroutines.Remove(this);
            Host.routines.Remove(this);
        }

        // A nested IEnumerator runs in place until it ends; an exception ends this coroutine.
        internal void Step()
        {
            steppedFrame = Time.frameCount;
            while (!done)
            {
                var top = stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Stop();
                    return;
                }
                if (!moved)
                {
                    stack.Pop();
                    if (stack.Count == 0) Stop();
                    continue;
                }
                if (top.Current is IEnumerator nested)
                {
                    stack.Push(nested);
                    continue;
                }
                wait = top.Current;
                if (wait is WaitForSeconds w) resumeAt = Host.now + w.seconds;
                return;
            }
        }

        internal bool Ready()
        {
            switch (wait)
            {
                case WaitForSeconds _: return Host.now >= resumeAt - 1e-6;
                case Coroutine co: return co.done;
                case WWW www: return www.isDone;
                case AsyncOperation op: return op.isDone;
                case WaitForFixedUpdate _: return false;
                case WaitForEndOfFrame _: return false;
                default: return true;
            }
        }
    }
}
