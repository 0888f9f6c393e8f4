// Stand-in for the phone's hardware Back button, which the desktop does not have: the Escape
// key. Declared under MonoGame's own name, it takes MonoGame's GamePad's place for Game1.
namespace Microsoft.Xna.Framework.Input
{
    /// <summary>
    /// Reports the Escape key as the Back button of player one's game pad.
    /// </summary>
    public static class GamePad
    {
        // Whether Escape was down at the last call
        private static bool mEscapeWasDown;

        /// <summary>
        /// Back is pressed only in the first call after Escape goes down, so one press of
        /// Escape is one press of Back however many frames it lasts.
        /// </summary>
        public static GamePadState GetState(PlayerIndex playerIndex)
        {
            bool escapeDown = Keyboard.GetState().IsKeyDown(Keys.Escape);
            Buttons buttons = escapeDown && !mEscapeWasDown ? Buttons.Back : 0;
            mEscapeWasDown = escapeDown;

            return new GamePadState(new GamePadThumbSticks(), new GamePadTriggers(), new GamePadButtons(buttons), new GamePadDPad());
        }
    }
}
