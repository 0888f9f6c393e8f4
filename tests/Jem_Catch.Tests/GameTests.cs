/*
 * Tests for Game1 that run through TestGame, with no window or real input. Each test builds a
 * fresh game, which has already run one frame. It then taps screen coordinates to move between
 * screens, sets Game1's private fields by name to reach a given state, steps fixed frames of
 * 333333 ticks, and reads the fields back. The screen is checked as the text of mCurrentScreen. A
 * touch is queued on the touch panel and only takes effect on the next Step, which is why Tap
 * steps between press and release.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input.Touch;

using Xunit;

namespace Jem_Catch.Tests
{
    public class GameTests
    {
        [Fact]
        public void OpensOnTheTitleScreen()
        {
            using (TestGame game = new TestGame())
            {
                Assert.Equal("Title", game.Screen);
            }
        }

        [Fact]
        public void TouchInStartBoxStartsTheLevel()
        {
            using (TestGame game = new TestGame())
            {
                // The first tap, at x 200, must leave the title screen alone, while the same row
                // at x 400 starts level 1; the start box lies between them.
                game.Tap(200, 330);
                Assert.Equal("Title", game.Screen);
                game.Tap(400, 330);
                Assert.Equal("Level1", game.Screen);
            }
        }

        [Fact]
        public void DragMovesTheCartAlongTheBottomAndCatchesABall()
        {
            using (TestGame game = new TestGame())
            {
                game.Tap(400, 330);
                // The first drag of 100 lands the cart at x 120, and its y stays 400 even though
                // the finger moved up 50. The second drag would go far past the right side, but
                // the cart is expected to stop at x 720.
                Drag(game, 100);
                Assert.Equal(new Vector2(120, 400), game.Get<Vector2>("mPlayerPosition"));
                Drag(game, 1000);
                Assert.Equal(new Vector2(720, 400), game.Get<Vector2>("mPlayerPosition"));

                // The ball is 70 pixels right of the cart's x and 30 below it, so it is caught. A
                // catch raises both Score and Total.
                game.Set("mPlayerPosition", new Vector2(100, 400));
                game.Set("mRedBallPos", new Vector2(170, 430));
                game.Step();
                Assert.Equal(1, game.Get<int>("Score"));
                Assert.Equal(1, game.Get<int>("Total"));
                // Reset to the top, then fallen one frame at level 1's speed
                Assert.Equal(3f, game.Get<Vector2>("mRedBallPos").Y);
            }
        }

        [Fact]
        public void PauseIconPausesAndResumeKeepsTheGame()
        {
            using (TestGame game = new TestGame())
            {
                game.Tap(400, 330);
                game.Set("Score", 3);
                game.Set("Miss", 2);
                game.Set("Level", 2);
                // (80, 150) is the pause icon. The five steps that follow check that paused frames
                // leave both balls where they were.
                game.Tap(80, 150);
                Assert.Equal("Paused", game.Screen);

                Vector2 red = game.Get<Vector2>("mRedBallPos");
                Vector2 green = game.Get<Vector2>("mGreenBallPos");
                game.Step(5);
                Assert.Equal(red, game.Get<Vector2>("mRedBallPos"));
                Assert.Equal(green, game.Get<Vector2>("mGreenBallPos"));

                // (160, 400) is Resume. Score, Miss and Level must come back unchanged.
                game.Tap(160, 400);
                Assert.Equal("Level1", game.Screen);
                Assert.Equal(3, game.Get<int>("Score"));
                Assert.Equal(2, game.Get<int>("Miss"));
                Assert.Equal(2, game.Get<int>("Level"));
            }
        }

        [Fact]
        public void QuitGoesToTheTitleWithANewGame()
        {
            using (TestGame game = new TestGame())
            {
                game.Tap(400, 330);
                game.Set("Score", 3);
                game.Set("Miss", 2);
                game.Set("Level", 2);
                game.Set("Total", 13);
                game.Tap(80, 150);
                // (640, 400) is Quit, reached from the pause screen opened by the tap just before.
                // Every counter goes back to a new game's values.
                game.Tap(640, 400);
                Assert.Equal("Title", game.Screen);
                Assert.Equal(0, game.Get<int>("Score"));
                Assert.Equal(0, game.Get<int>("Miss"));
                Assert.Equal(1, game.Get<int>("Level"));
                Assert.Equal(0, game.Get<int>("Total"));
            }
        }

        [Fact]
        public void FinishingLevelFiveShowsTheEndAndPlayAgainStartsAgain()
        {
            using (TestGame game = new TestGame())
            {
                game.Tap(400, 330);
                game.Set("Level", 5);
                game.Set("Score", 6);
                game.Set("Miss", 4);
                game.Set("Total", 31);
                // At level 5, Score 6 plus Miss 4 makes 10, which ends the game. Level is reset to
                // 1 at once, but Total is kept at 31 so the end screen can still draw it.
                game.Step();
                Assert.Equal("End", game.Screen);
                Assert.Equal(1, game.Get<int>("Level"));
                Assert.Equal(31, game.Get<int>("Total"));
                game.DrawFrame();

                // (400, 420) is Play Again. It starts level 1 straight away and clears Total.
                game.Tap(400, 420);
                Assert.Equal("Level1", game.Screen);
                Assert.Equal(0, game.Get<int>("Total"));

                // Back from the end screen also leaves the last game's total behind
                game.Set("Level", 5);
                game.Set("Score", 10);
                game.Set("Total", 31);
                game.Step();
                // Level 5 with Score 10 reaches the end screen again. Back then leads to the title
                // and clears the kept Total.
                game.Back(3);
                Assert.Equal("Title", game.Screen);
                Assert.Equal(0, game.Get<int>("Total"));
            }
        }

        [Fact]
        public void BackHeldForSomeFramesGoesBackOneScreen()
        {
            using (TestGame game = new TestGame())
            {
                game.Tap(400, 330);
                // Back during a level pauses it, and Back again from the pause screen goes to the
                // title.
                game.Back(3);
                Assert.Equal("Paused", game.Screen);
                game.Back(3);
                Assert.Equal("Title", game.Screen);
            }
        }

        [Fact]
        public void LevelRisesWhenCatchesAndMissesReachTen()
        {
            using (TestGame game = new TestGame())
            {
                game.Tap(400, 330);
                // 4 + 5 = 9 is one short of ten, so the level holds. Raising Miss to 6 makes 10,
                // so the level rises and both counts restart at 0.
                game.Set("Score", 4);
                game.Set("Miss", 5);
                game.Step();
                Assert.Equal(1, game.Get<int>("Level"));

                game.Set("Miss", 6);
                game.Step();
                Assert.Equal(2, game.Get<int>("Level"));
                Assert.Equal(0, game.Get<int>("Score"));
                Assert.Equal(0, game.Get<int>("Miss"));
            }
        }

        [Fact]
        public void BallsFallFasterEachLevel()
        {
            using (TestGame game = new TestGame())
            {
                game.Tap(400, 330);
                // In one frame the red ball falls level + 2 and the green ball level + 3. At level
                // 5, for example, they go from 100 to 107 and 108.
                for (int level = 1; level <= 5; level++)
                {
                    game.Set("Level", level);
                    game.Set("mRedBallPos", new Vector2(300, 100));
                    game.Set("mGreenBallPos", new Vector2(500, 100));
                    game.Step();
                    Assert.Equal(100f + level + 2, game.Get<Vector2>("mRedBallPos").Y);
                    Assert.Equal(100f + level + 3, game.Get<Vector2>("mGreenBallPos").Y);
                }
            }
        }

        [Fact]
        public void GroundedBallCountsAMissOnlyAfterItsWait()
        {
            using (TestGame game = new TestGame())
            {
                game.Tap(400, 330);
                // At y 450 both balls sit on the ground, so their wait timers start running.
                game.Set("mRedBallPos", new Vector2(300, 450));
                game.Set("mGreenBallPos", new Vector2(500, 450));

                // 33 ms a frame: green is out after 22 frames (726 ms), red after 61 (2013 ms)
                game.Step(21);
                Assert.Equal(0, game.Get<int>("Miss"));
                game.Step();
                Assert.Equal(1, game.Get<int>("Miss"));
                Assert.Equal(0f, game.Get<Vector2>("mGreenBallPos").Y);
                // The missed green ball goes back to the top, and its timer is cleared so the next
                // wait starts from zero.
                Assert.Equal(0f, game.Get<float>("timerGreen"));

                // 22 + 38 = 60 frames in all, one short of the red ball's 61.
                game.Step(38);
                Assert.Equal(1, game.Get<int>("Miss"));
                game.Step();
                Assert.Equal(2, game.Get<int>("Miss"));
                Assert.Equal(0f, game.Get<Vector2>("mRedBallPos").Y);
                Assert.Equal(0f, game.Get<float>("timerRed"));
            }
        }

        [Fact]
        public void BallOverTheCartsFirstFiftyPixelsIsNotCaught()
        {
            using (TestGame game = new TestGame())
            {
                game.Tap(400, 330);
                game.Set("mPlayerPosition", new Vector2(100, 400));
                // The ball is only 15 pixels right of the cart's x, inside the first fifty. Test
                // 145 shows the same row caught at 70.
                game.Set("mRedBallPos", new Vector2(115, 430));
                game.Step();
                Assert.Equal(0, game.Get<int>("Score"));
            }
        }

        /// <summary>
        /// A finger pressed away from every button and moved sideways by dx and up by 50, a
        /// FreeDrag; the cart is pushed back down to the bottom row within the two frames.
        /// </summary>
        private static void Drag(TestGame game, float dx)
        {
            // The press and the move are queued before a single step, so they reach the game
            // together as one drag.
            game.Touch(TouchLocationState.Pressed, 300, 300);
            game.Touch(TouchLocationState.Moved, 300 + dx, 250);
            game.Step();
            game.Touch(TouchLocationState.Released, 300 + dx, 250);
            // The release is consumed only by this second step, which ends the drag.
            game.Step();
        }
    }
}
