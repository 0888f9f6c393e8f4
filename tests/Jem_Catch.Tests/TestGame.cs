using System;
using System.Collections.Generic;
using System.Reflection;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;

using Xunit;

// MonoGame runs one game at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Jem_Catch.Tests
{
    /// <summary>
    /// Game1 with its content loaded by one frame, stepped by hand at its own frame rate and
    /// touched through MonoGame's touch panel as a phone's screen would.
    /// </summary>
    public class TestGame : Game1
    {
        private static readonly MethodInfo mAddEvent = typeof(TouchPanel).GetMethod("AddEvent",
            BindingFlags.Static | BindingFlags.NonPublic, null,
            new[] { typeof(int), typeof(TouchLocationState), typeof(Vector2) }, null);

        // Game1's TargetElapsedTime, so that timers are exact
        private static readonly GameTime mFrame = new GameTime(TimeSpan.Zero, TimeSpan.FromTicks(333333));

        public TestGame()
        {
            RunOneFrame();
        }

        public string Screen
        {
            get { return Get<object>("mCurrentScreen").ToString(); }
        }

        public void Step(int frames = 1)
        {
            for (int i = 0; i < frames; i++)
            {
                Update(mFrame);
            }
        }

        public void DrawFrame()
        {
            Draw(mFrame);
        }

        public void Touch(TouchLocationState state, float x, float y)
        {
            mAddEvent.Invoke(null, new object[] { 1, state, new Vector2(x, y) });
        }

        /// <summary>
        /// A finger down for one frame at x, y, then lifted.
        /// </summary>
        public void Tap(float x, float y)
        {
            Touch(TouchLocationState.Pressed, x, y);
            Step();
            Touch(TouchLocationState.Released, x, y);
        }

        /// <summary>
        /// Escape, the desktop's Back button, held down for some frames and then let go for one.
        /// </summary>
        public void Back(int frames)
        {
            List<Keys> keys = (List<Keys>)typeof(Keyboard).GetField("_keys", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
            keys.Add(Keys.Escape);
            Step(frames);
            keys.Remove(Keys.Escape);
            Step();
        }

        public T Get<T>(string name)
        {
            return (T)Field(name).GetValue(this);
        }

        public void Set(string name, object value)
        {
            Field(name).SetValue(this, value);
        }

        private static FieldInfo Field(string name)
        {
            return typeof(Game1).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic);
        }
    }
}
