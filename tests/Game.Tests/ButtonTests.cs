/*
 * Drives a tk2dButtonPhysics2D through simulated touches and checks which of its four events fire,
 * and in what order. The constructor builds a camera and a button with a BoxCollider2D at (2, 3).
 * Each handler appends a word to the shared events list that the asserts compare. Touch feeds one
 * input state at the screen point that the camera maps the world position to, then advances the
 * engine by the given number of frames.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Game.Tests
{
    public class ButtonTests : EngineTest
    {
        readonly List<string> events = new List<string>();
        readonly Camera camera;
        readonly tk2dButtonPhysics2D button;

        public ButtonTests()
        {
            camera = new GameObject("camera").AddComponent<Camera>();
            var go = new GameObject("button");
            go.transform.position = new Vector3(2f, 3f, 0f);
            go.AddComponent<BoxCollider2D>();
            button = go.AddComponent<tk2dButtonPhysics2D>();
            button.ButtonDownEvent += b => events.Add("down");
            button.ButtonUpEvent += b => events.Add("up");
            button.ButtonPressedEvent += b => events.Add("pressed");
            button.ButtonLongPressedEvent += b => events.Add("long");
        }

        void Touch(bool? press, Vector3 world, int frames = 1)
        {
            Input.Feed(press, camera.WorldToScreenPoint(world));
            Engine.Frames(frames);
        }

        [Fact]
        public void PressAndReleaseOnTheButtonRaisesDownUpPressed()
        {
            Touch(true, button.transform.position);
            Touch(false, button.transform.position);
            Assert.Equal(new[] { "down", "up", "pressed" }, events);
        }

        [Fact]
        public void ReleaseOffTheButtonOrAfterALongPressIsNoPress()
        {
            Touch(true, button.transform.position);
            Touch(null, new Vector3(-4f, -4f, 0f));
            Touch(false, new Vector3(-4f, -4f, 0f));
            Assert.Equal(new[] { "down" }, events);

            events.Clear();
            // Holding for 40 frames instead of 1 makes the press a long one. "long" fires while
            // the button is still held, and the later release then raises neither up nor pressed.
            Touch(true, button.transform.position, 40);
            Assert.Equal(new[] { "down", "long" }, events);
            Touch(false, button.transform.position);
            Assert.Equal(new[] { "down", "long" }, events);
        }

        [Fact]
        public void PressStartedElsewhereIsNoPress()
        {
            Touch(true, new Vector3(-4f, -4f, 0f));
            Touch(null, button.transform.position);
            Touch(false, button.transform.position);
            Assert.Empty(events);
        }
    }
}
