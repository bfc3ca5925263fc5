/*
 * Drops an object with growing speed after a delay and stops once its localPosition.y has fallen a
 * set distance. Begin always adds a new component. Start records the start time, the transform and
 * the initial y, so the delay is counted from the component's first frame rather than from Begin.
 */
using UnityEngine;
using System;

namespace Dravonix.Unity
{
    public class DropTweener : Tweener
    {
        public Action<DropTweener> onComplete;
        public float timeStart;
        Transform trans;

        private float delay;
        private float speed = 0.0f;
        private float gravity = 0.0f;
        private float distance = 0.0f;
        private float initY;

        public override void Reset()
        {
            enabled = false;
            onComplete = null;
        }
        //落体
        public static DropTweener Begin(GameObject go, float gravity, float distance, float delay)
        {
            DropTweener mpt = go.AddComponent<DropTweener>();
            mpt.delay = delay;
            mpt.gravity = gravity;
            mpt.distance = distance;
            return mpt;
        }

        void Start()
        {
            timeStart = Time.time;
            trans = gameObject.transform;
            initY = trans.localPosition.y;
        }

        void Update()
        {
            if (Time.time - timeStart < delay)
            {
                return;
            }
            // A per-frame integration: speed grows by gravity times frame time, then the object
            // moves down by speed times frame time through Transform.Translate.
            speed += gravity * Time.deltaTime;
            trans.Translate(0, -Time.deltaTime * speed, 0);

            // The overshoot is clamped. With initY 0 and distance 100, a frame that lands at −104
            // is set back to −100 before onComplete runs, and then the component is removed.
            if (initY - trans.localPosition.y >= distance)
            {
                Vector3 localPos = trans.localPosition;
                localPos.y = initY - distance;
                trans.localPosition = localPos;
                if (onComplete != null)
                {
                    onComplete(this);
                }
                Destroy(this);
            }
        }
    }
}
