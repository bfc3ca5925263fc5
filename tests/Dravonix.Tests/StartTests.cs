using System;
using System.Collections;
using System.Collections.Generic;
using Dravonix;
using Dravonix.Unity;
using UnityEngine;
using Xunit;

namespace Dravonix.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartObjectEntersTheFirstStateAndStepsCoroutines()
        {
            var go = new GameObject("GameStart");
            go.AddComponent<GameStart>();
            var done = new WaitResult<int>();
            Co.Start(After(done));
            FrameLoop.Tick(0.1f);
            Assert.NotNull(Bean<GameMan>.Instance.GetState<GameMainMenu>());
            Assert.Equal(1, done.Result);
            UnityEngine.Object.Destroy(go);
            FrameLoop.Tick(0.1f);
        }

        static IEnumerator After(WaitResult<int> done)
        {
            yield return null;
            done.SetFinish(1);
        }

        static IEnumerator Throwing()
        {
            yield return null;
            throw new InvalidOperationException("boom");
        }

        static IEnumerator Guarded(List<string> log)
        {
            try
            {
                yield return Throwing();
                log.Add("after");
            }
            finally
            {
                Exception e = Co.TakeSubCoroutineException();
                log.Add(e == null ? "none" : e.Message);
            }
        }

        static IEnumerator Waiting(WaitResult<string> input, List<string> log)
        {
            try
            {
                yield return input.Wait();
                log.Add(input.Result);
                yield return new WaitForSeconds(1);
                log.Add("later");
            }
            finally
            {
                log.Add("end");
            }
        }

        [Fact]
        public void NestedExceptionReachesTheFinallyAroundIt()
        {
            var log = new List<string>();
            Co.Start(Guarded(log));
            Co.Update();
            Assert.Equal(new[] { "boom" }, log);
            Assert.Null(Co.TakeSubCoroutineException());
        }

        [Fact]
        public void RoutineWaitsForItsResultAndTimeAndStopsWhenBroken()
        {
            var log = new List<string>();
            var input = new WaitResult<string>();
            Co.Start(Waiting(input, log));
            Co.Update();
            Assert.Empty(log);
            input.SetFinish("name");
            Co.Update();
            FrameLoop.Tick(1.1f);
            Co.Update();
            Assert.Equal(new[] { "name", "later", "end" }, log);

            log.Clear();
            Co.Breaker breaker;
            Co.Start(Waiting(new WaitResult<string>(), log), out breaker);
            breaker.Break();
            Co.Update();
            Assert.Equal(new[] { "end" }, log);
        }
    }
}
