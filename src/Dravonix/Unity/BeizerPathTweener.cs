/*
 * Moves a transform's local position along a quadratic Bézier curve from p0 through control point
 * p1 to p2 over duration seconds, timed from Time.time at Begin. Begin reuses a component already
 * on the object through GetOrAdd, so a second call restarts the curve with the new points. When
 * time runs out, the object is placed exactly on p2 and the tweener stops updating.
 */
using UnityEngine;
using System;

namespace Dravonix.Unity
{
    public class BeizerPathTweener : Tweener
    {
        public Vector3 p0;
        public Vector3 p1;
        public Vector3 p2;
        public float duration;
        public float timeStart;
        public Action<BeizerPathTweener> onComplete;
        private Transform trans;

        public override void Reset()
        {
            enabled = false;
        }

        public static BeizerPathTweener Begin(GameObject go, float duration, Vector3 p0, Vector3 p1, Vector3 p2)
        {
            // Update divides by duration, so zero or NaN would give an invalid rate.
            Global.Assert(duration != 0 && !float.IsNaN(duration));

            BeizerPathTweener mpt = GetOrAdd(go);
            mpt.duration = duration;
            mpt.p0 = p0;
            mpt.p1 = p1;
            mpt.p2 = p2;
            mpt.enabled = true;
            mpt.timeStart = Time.time;
            mpt.trans = go.transform;
            return mpt;
        }

        public static BeizerPathTweener GetOrAdd(GameObject go)
        {
            BeizerPathTweener mpt = go.GetComponent<BeizerPathTweener>();
            if (mpt != null)
            {
                return mpt;
            }
            return go.AddComponent<BeizerPathTweener>();
        }

        void Update()
        {
            float delta = Time.time - timeStart;
            float rate = delta / duration;

            bool complete = false;
            if (delta >= duration)
            {
                rate = 1.0f;
                complete = true;
            }

            float ratep = 1 - rate;
            // This is (1−t)²p0 + 2(1−t)t·p1 + t²p2. For example, t = 0.5 gives 0.25·p0 + 0.5·p1 +
            // 0.25·p2.
            Vector3 pos = (ratep * ratep) * p0 + (2f * ratep * rate) * p1 + (rate * rate) * p2;
            trans.localPosition = pos;

            if (complete)
            {
                // With a callback, the component is destroyed after the callback runs. Without
                // one, it only stays on the object disabled, where GetOrAdd can find it again.
                if (onComplete != null)
                {
                    onComplete(this);
                    Destroy(this);
                }
                enabled = false;
            }
        }
    }
}
