using System;
using System.Collections;

namespace Dravonix
{
    /// <summary>
    /// A result that arrives later: coroutines yield Wait(), callbacks hang on OnFinish.
    /// </summary>
    public class WaitResult
    {
        private bool finished;
        private Action onFinish;

        public virtual bool IsFinished
        {
            get { return finished; }
        }

        public void SetFinish()
        {
            finished = true;
            Action a = onFinish;
            onFinish = null;
            if (a != null)
            {
                a();
            }
        }

        public IEnumerator Wait()
        {
            while (!IsFinished)
            {
                yield return null;
            }
        }

        /// <summary>
        /// Runs the action when the result arrives, or at once if it is there already.
        /// </summary>
        public WaitResult OnFinish(Action action)
        {
            if (finished)
            {
                action();
            }
            else
            {
                onFinish += action;
            }
            return this;
        }
    }

    /// <summary>
    /// A result that is over when it arrives or when the seconds have passed, with no result.
    /// </summary>
    public class WaitResultOrTimeout<T> : WaitResult<T>
    {
        private readonly float until;

        public WaitResultOrTimeout(float seconds)
        {
            until = UnityEngine.Time.time + seconds;
        }

        public override bool IsFinished
        {
            get { return base.IsFinished || UnityEngine.Time.time >= until; }
        }
    }

    public class WaitResult<T> : WaitResult
    {
        public T Result { get; private set; }

        public static WaitResult<T> CreateFinished(T result)
        {
            WaitResult<T> w = new WaitResult<T>();
            w.SetFinish(result);
            return w;
        }

        public void SetFinish(T result)
        {
            Result = result;
            SetFinish();
        }

        public WaitResult<T> OnFinish(Action<T> action)
        {
            base.OnFinish(() => action(Result));
            return this;
        }
    }
}
