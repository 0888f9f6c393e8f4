// Stand-in for the phone's hardware Back button, which the desktop does not have: the Escape
// key. Declared under MonoGame's own name, it takes MonoGame's GamePad's place for Game1.
namespace Microsoft.Xna.Framework.Input
{
    /// <summary>
    /// Reports the Escape key as the Back button of player one's game pad.
    /// </summary>
    public static class GamePad
    {
        /// <summary>
        /// Back is pressed for as long as Escape is held down.
        /// </summary>
        public static GamePadState GetState(PlayerIndex playerIndex)
        {
            Buttons buttons = Keyboard.GetState().IsKeyDown(Keys.Escape) ? Buttons.Back : 0;

            return new GamePadState(new GamePadThumbSticks(), new GamePadTriggers(), new GamePadButtons(buttons), new GamePadDPad());
        }
    }
}
