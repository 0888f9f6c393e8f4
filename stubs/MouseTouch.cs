// Stand-in for the phone's touch screen, which the desktop does not have: the left mouse
// button is the finger.
using System.Reflection;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;

namespace Jem_Catch
{
    /// <summary>
    /// Hands the left mouse button to MonoGame's own touch panel as one finger, so that
    /// TouchPanel.GetState and the FreeDrag gestures work as on the phone.
    /// </summary>
    public class MouseTouch : GameComponent
    {
        // MonoGame's entry for touch events is internal, so it is reached by reflection
        private static readonly MethodInfo mAddEvent = typeof(TouchPanel).GetMethod("AddEvent",
            BindingFlags.Static | BindingFlags.NonPublic, null,
            new[] { typeof(int), typeof(TouchLocationState), typeof(Vector2), typeof(bool) }, null);

        private bool mWasDown;

        public MouseTouch(Game game)
            : base(game)
        {
        }

        /// <summary>
        /// Lets the mouse's touches and gestures through.
        /// </summary>
        public override void Initialize()
        {
            TouchPanel.EnableMouseTouchPoint = true;
            TouchPanel.EnableMouseGestures = true;

            base.Initialize();
        }

        /// <summary>
        /// Sends Pressed on the frame the button goes down, Moved while it is held and
        /// Released on the frame it comes up, at the pointer.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        public override void Update(GameTime gameTime)
        {
            MouseState mouse = Mouse.GetState();
            bool down = mouse.LeftButton == ButtonState.Pressed;
            if (down || mWasDown)
            {
                TouchLocationState state = !mWasDown ? TouchLocationState.Pressed : down ? TouchLocationState.Moved : TouchLocationState.Released;
                mAddEvent.Invoke(null, new object[] { 0, state, new Vector2(mouse.X, mouse.Y), true });
            }
            mWasDown = down;

            base.Update(gameTime);
        }
    }
}
