using System;

namespace Jem_Catch
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        static void Main(string[] args)
        {
            using (Game1 game = new Game1())
            {
                // The mouse stands in for the phone's touch screen
                game.Components.Add(new MouseTouch(game));
                game.Run();
            }
        }
    }
}
