// Stand-in for the Unity engine (coroutines and yield instructions), written for this project.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    // A running coroutine: a stack of nested IEnumerators resumed by Engine.Frame after Update.
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator Routine;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool finished;
        internal int lastFrame;
        internal double resumeAt;
        internal Coroutine waitFor;

        internal bool Ready => (waitFor == null || waitFor.finished) && Engine.GameTime + 1e-6 >= resumeAt;

        internal void Step()
        {
            waitFor = null;
            resumeAt = 0;
            lastFrame = Engine.FrameCount;
            while (!finished)
            {
                IEnumerator top = stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { finished = true; Engine.LogException(e); return; }
                if (finished) return;
                if (!more)
                {
                    stack.Pop();
                    if (stack.Count == 0) finished = true;
                    continue;
                }
                switch (top.Current)
                {
                    case IEnumerator inner: stack.Push(inner); continue;
                    case Coroutine c: waitFor = c; return;
                    case WaitForSeconds w: resumeAt = Engine.GameTime + w.seconds; return;
                    // Anything else yielded, null included, resumes on the next frame; Unity
                    // instead holds some yielded values, such as an AsyncOperation until it
                    // completes.
                    default: return;
                }
            }
        }
    }
}
