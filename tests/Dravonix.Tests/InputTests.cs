/*
 * Checks input devices and the cast queue, using input fed through the Input hooks: the mouse
 * follows the left button, touch follows one finger until it lifts, and QueuedActions keeps one
 * cast per card.
 */
using Dravonix;
using Dravonix.UI;
using UnityEngine;
using Xunit;

namespace Dravonix.Tests
{
    public class InputTests
    {
        static Touch Finger(int id, float x, TouchPhase phase)
        {
            // The finger sits at (x, x), so a test can tell fingers apart by one number.
            return new Touch { fingerId = id, position = new Vector2(x, x), phase = phase };
        }

        [Fact]
        public void MouseIsTheLeftButton()
        {
            var mouse = new MouseInputDevice();
            Input.FeedMouse(new Vector3(3, 4, 0), true);
            mouse.Update();
            Assert.True(mouse.IsPressed());
            Assert.Equal(new Vector2(3, 4), mouse.InputPos());
            Input.FeedMouse(new Vector3(3, 4, 0), false);
            // No Update is called before this check, yet the release already shows.
            Assert.False(mouse.IsPressed());
        }

        [Fact]
        public void TouchFollowsOneFingerUntilItLifts()
        {
            var touch = new TouchInputDevice();
            Input.FeedTouches(Finger(1, 1, TouchPhase.Began), Finger(2, 5, TouchPhase.Began));
            touch.Update();
            // Of two fingers that began together, the device follows finger 2.
            Assert.Equal(new Vector2(5, 5), touch.InputPos());

            Input.FeedTouches(Finger(1, 2, TouchPhase.Moved), Finger(2, 6, TouchPhase.Moved));
            touch.Update();
            Assert.True(touch.IsPressed());
            Assert.Equal(new Vector2(6, 6), touch.InputPos());

            Input.FeedTouches(Finger(1, 2, TouchPhase.Stationary), Finger(2, 6, TouchPhase.Ended));
            touch.Update();
            // Finger 1 is still down, but once the followed finger ends, touch is not pressed.
            Assert.False(touch.IsPressed());
            // Clears the fed touches so no finger is left down for later tests.
            Input.FeedTouches();
        }

        [Fact]
        public void QueueKeepsOneCastPerCardInArrivalOrder()
        {
            var queue = new QueuedActions();
            queue.QueueCastSkill(0, new DataCellPos(1, 1));
            queue.QueueCastSkill(1, new DataCellPos(2, 2));
            // Queuing card 0 again replaces its earlier cast and moves it behind card 1. So card 1
            // comes out first, then card 0 at (3,3).
            queue.QueueCastSkill(0, new DataCellPos(3, 3));
            Assert.Equal(2, queue.Count);
            var first = (DataFightLogActionCastSkill)queue.GetNext();
            var second = (DataFightLogActionCastSkill)queue.GetNext();
            Assert.Equal(1, first.cardIndex);
            Assert.Equal(new DataCellPos(3, 3), second.skillPos);
            // An empty queue returns null.
            Assert.Null(queue.GetNext());
        }
    }
}
