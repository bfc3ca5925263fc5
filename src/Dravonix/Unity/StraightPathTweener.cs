/*
 * Moves a transform's local position in a straight line from p0 to p1 over duration seconds. At
 * the end it calls onComplete if set and then destroys itself. Begin adds a new component each
 * time, and timing starts in Start, before the component's first Update. BeginAnim calls Begin and
 * waits duration seconds, so a coroutine can yield on it.
 */
using UnityEngine;
using System.Collections;
using System;

namespace Dravonix.Unity
{
    public class StraightPathTweener : Tweener
    {
        public Vector3 p0;
        public Vector3 p1;
        public float duration;
        public float timeStart;
        public Action<StraightPathTweener> onComplete;
        private Transform trans;

        public override void Reset()
        {
            enabled = false;
        }

        public static StraightPathTweener Begin(GameObject go, float duration, Vector3 p0, Vector3 p1)
        {
            Global.Assert(duration != 0 && !float.IsNaN(duration));

            StraightPathTweener mpt = go.AddComponent<StraightPathTweener>();
            mpt.duration = duration;
            mpt.p0 = p0;
            mpt.p1 = p1;
            return mpt;
        }

        public static IEnumerator BeginAnim(GameObject go, float duration, Vector3 p0, Vector3 p1)
        {
            Begin(go, duration, p0, p1);
            // Waits in scaled time, the same clock as the Time.time the tween uses.
            yield return new WaitForSeconds(duration);
        }

        void Start()
        {
            timeStart = Time.time;
            trans = gameObject.transform;
        }
        
        void Update()
        {
            float delta = Time.time - timeStart;
            // For example, with duration 2 and 0.5 s elapsed, rate is 0.25 and the position is
            // 0.75·p0 + 0.25·p1.
            float rate = delta / duration;

            bool complete = false;
            if (delta >= duration)
            {
                rate = 1.0f;
                complete = true;
            }

            // The object stays at p1 at the end.
            Vector3 pos = (1 - rate) * p0 + rate * p1;
            trans.localPosition = pos;

            if (complete)
            {
                if (onComplete != null)
                {
                    onComplete(this);
                }
                Destroy(this);
            }
        }
    }
}
