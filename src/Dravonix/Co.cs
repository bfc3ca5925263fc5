using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Dravonix.Unity
{
    /// <summary>
    /// The game's coroutine scheduler, stepped once a frame through Update. A routine runs at once
    /// up to its first wait. Yielding an IEnumerator runs it nested; null waits a frame; a
    /// CustomYieldInstruction (WaitForSeconds, WWW) waits until it is over. An exception thrown in
    /// a nested routine ends the whole routine: the scheduler holds it, and the finally blocks of
    /// the routines around it can take it with TakeSubCoroutineException.
    /// </summary>
    public static class Co
    {
        public class Breaker
        {
            public bool isBroken { get; private set; }

            /// <summary>
            /// The routine stops at its next step; its finally blocks run then.
            /// </summary>
            public void Break()
            {
                isBroken = true;
            }
        }

        private class Routine
        {
            public readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
            public Breaker breaker;
            public Action onFinish;
            public CustomYieldInstruction wait;
        }

        private static readonly List<Routine> routines = new List<Routine>();
        private static Exception subCoroutineException;

        public static void Start(IEnumerator routine)
        {
            Breaker breaker;
            Start(routine, out breaker);
        }

        public static void Start(IEnumerator routine, out Breaker breaker)
        {
            breaker = new Breaker();
            Run(routine, breaker, null);
        }

        public static void Start(IEnumerator routine, Action onFinish)
        {
            Run(routine, new Breaker(), onFinish);
        }

        /// <summary>
        /// Returns the exception held from a nested routine and clears it, or null.
        /// </summary>
        public static Exception TakeSubCoroutineException()
        {
            Exception e = subCoroutineException;
            subCoroutineException = null;
            return e;
        }

        /// <summary>
        /// Steps every routine once; the game's start object calls this each frame.
        /// </summary>
        public static void Update()
        {
            foreach (Routine r in routines.ToArray())
            {
                if (Step(r))
                {
                    routines.Remove(r);
                }
            }
        }

        private static void Run(IEnumerator routine, Breaker breaker, Action onFinish)
        {
            Routine r = new Routine { breaker = breaker, onFinish = onFinish };
            r.stack.Push(routine);
            if (!Step(r))
            {
                routines.Add(r);
            }
        }

        /// <summary>
        /// Runs the routine to its next wait; true once it has ended.
        /// </summary>
        private static bool Step(Routine r)
        {
            if (r.breaker.isBroken)
            {
                Unwind(r, null);
                return true;
            }
            if (r.wait != null && r.wait.keepWaiting)
            {
                return false;
            }
            r.wait = null;
            while (r.stack.Count > 0)
            {
                IEnumerator top = r.stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    r.stack.Pop();
                    Unwind(r, e);
                    return true;
                }
                if (!moved)
                {
                    r.stack.Pop();
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator)
                {
                    r.stack.Push((IEnumerator)current);
                    continue;
                }
                r.wait = current as CustomYieldInstruction;
                return false;
            }
            Finish(r);
            return true;
        }

        /// <summary>
        /// Ends the routine from the inside out; each finally block may take the exception, or
        /// throw one that the blocks further out see instead.
        /// </summary>
        private static void Unwind(Routine r, Exception e)
        {
            subCoroutineException = e;
            while (r.stack.Count > 0)
            {
                IDisposable d = r.stack.Pop() as IDisposable;
                try
                {
                    if (d != null)
                    {
                        d.Dispose();
                    }
                }
                catch (Exception thrown)
                {
                    subCoroutineException = thrown;
                }
            }
            Exception left = TakeSubCoroutineException();
            if (left != null)
            {
                LogMan.Error("Exception in coroutine: {0}", left);
            }
            Finish(r);
        }

        private static void Finish(Routine r)
        {
            if (r.onFinish != null)
            {
                r.onFinish();
            }
        }
    }
}
