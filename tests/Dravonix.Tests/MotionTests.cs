/*
 * Checks the time-scale manager and the path, drop and animation helpers by stepping FrameLoop and
 * Co by hand with chosen frame lengths. Each test then reads Time.timeScale, a transform's local
 * position, or whether the tweener component is still attached.
 */
using Dravonix;
using Dravonix.Unity;
using UnityEngine;
using Xunit;

namespace Dravonix.Tests
{
    public class MotionTests
    {
        /// <summary>
        /// Each round is one FrameLoop tick of the given length plus one coroutine pass, at 1/30 s
        /// by default.
        /// </summary>
        static void Frames(int count, float seconds = 1f / 30)
        {
            for (int i = 0; i < count; i++)
            {
                FrameLoop.Tick(seconds);
                Co.Update();
            }
        }

        /// <summary>
        /// Compares each axis to three decimal places, so float rounding in the tweeners does not
        /// fail the test.
        /// </summary>
        static void Near(Vector3 expected, Vector3 actual)
        {
            Assert.Equal(expected.x, actual.x, 3);
            Assert.Equal(expected.y, actual.y, 3);
            Assert.Equal(expected.z, actual.z, 3);
        }

        [Fact]
        public void TimeScaleIsTheProductOfAllControllers()
        {
            var man = Bean<TimeScaleMan>.Instance;
            man.GetController("slow").TimeScale = 0.5f;
            man.GetController("fast").TimeScale = 4f;
            // Two controllers give 0.5 × 4 = 2, and removing "fast" leaves 0.5.
            Assert.Equal(2f, Time.timeScale);
            man.RemoveController("fast");
            Assert.Equal(0.5f, Time.timeScale);

            // Scale reaches its target after the given real time, whatever the scale on the way.
            Co.Start(man.Scale("slow", 0.25f, 1f));
            // Forty frames of 1/30 s add up to about 1.33 s, which is more than the 1 s given to
            // Scale.
            Frames(40);
            Assert.Equal(0.25f, Time.timeScale);
            man.RemoveController("slow");
            Assert.Equal(1f, Time.timeScale);
        }

        [Fact]
        public void BezierTweenerFollowsTheCurveAndStopsAtTheEnd()
        {
            var go = new GameObject("bezier");
            var tween = BeizerPathTweener.Begin(go, 1f, new Vector3(0, 0, 0), new Vector3(2, 2, 0), new Vector3(4, 0, 0));
            Frames(1, 0.5f);
            // Half the duration on the curve through (0,0,0), (2,2,0) and (4,0,0) gives
            // 0.25·(0,0,0) + 0.5·(2,2,0) + 0.25·(4,0,0) = (2,1,0).
            Near(new Vector3(2, 1, 0), go.transform.localPosition);
            Frames(1, 0.6f);
            // A total of 1.1 s overshoots the 1 s duration; the position stops at the end point
            // and the tweener disables itself.
            Near(new Vector3(4, 0, 0), go.transform.localPosition);
            Assert.False(tween.enabled);

            BeizerPathTweener done = null;
            BeizerPathTweener.Begin(go, 0.5f, Vector3.zero, Vector3.zero, Vector3.one).onComplete = t => done = t;
            Frames(1, 0.6f);
            // Begin on the same object reuses the disabled component, so the callback receives the
            // first tweener. Once it completes with that callback, the component is removed.
            Assert.Same(tween, done);
            Assert.Null(go.GetComponent<BeizerPathTweener>());
        }

        [Fact]
        public void StraightTweenerStartsOnItsFirstFrameAndEndsAtP1()
        {
            var go = new GameObject("straight");
            bool done = false;
            StraightPathTweener.Begin(go, 1f, new Vector3(0, 0, 0), new Vector3(10, 0, 0)).onComplete = t => done = true;
            Frames(1, 0.5f);
            // The first frame only starts the timing, so after 0.5 s the object has not moved; the
            // next 0.5 s brings it halfway, to (5,0,0).
            Near(Vector3.zero, go.transform.localPosition);
            Frames(1, 0.5f);
            Near(new Vector3(5, 0, 0), go.transform.localPosition);
            Frames(1, 0.6f);
            Near(new Vector3(10, 0, 0), go.transform.localPosition);
            Assert.True(done);
            Assert.Null(go.GetComponent<StraightPathTweener>());

            // With no callback it goes at its end too.
            StraightPathTweener.Begin(go, 0.5f, Vector3.zero, Vector3.one);
            Frames(2, 0.6f);
            Assert.Null(go.GetComponent<StraightPathTweener>());
        }

        [Fact]
        public void DropTweenerFallsTheDistanceAfterItsDelay()
        {
            var go = new GameObject("drop");
            go.transform.localPosition = new Vector3(1, 5, 0);
            DropTweener.Begin(go, 15f, 2f, 0.2f);
            // Five frames of 1/30 s add up to about 0.17 s, which is still under the 0.2 s delay,
            // so y stays at 5. Sixty more frames bring the fall of 2 to y = 3, and the component
            // is removed.
            Frames(5);
            Assert.Equal(5f, go.transform.localPosition.y);
            Frames(60);
            Near(new Vector3(1, 3, 0), go.transform.localPosition);
            Assert.Null(go.GetComponent<DropTweener>());
        }

        [Fact]
        public void AnimationTimeIsTheClipLengthOrZero()
        {
            var anim = new GameObject("box").AddComponent<Animation>();
            anim.AddClip(new AnimationClip { length = 1.5f }, "open");
            // The time is the clip's length, 1.5, and a name with no clip gives 0.
            Assert.Equal(1.5f, AnimationUtil.GetAnimationTime(anim, "open"));
            Assert.Equal(0f, AnimationUtil.GetAnimationTime(anim, "close"));
        }
    }
}
