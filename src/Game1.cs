using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

using Microsoft.Xna.Framework.Input.Touch;

namespace Jem_Catch
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public class Game1 : Game
    {
        GraphicsDeviceManager graphics;
        SpriteBatch spriteBatch;
        //Create A Background For Our Game
        Texture2D mBackground;
        private Vector2 mPosition = new Vector2(0.0f, 0.0f);

        // Create PlayerSprite
        Texture2D mPlayerSprite;
        private Vector2 mPlayerPosition = new Vector2(20, 400);

        //Create An RedBall
        Texture2D mRedBall;
        Vector2 mRedBallPos;

        // Create An Green Ball
        Texture2D mGreenBall;
        Vector2 mGreenBallPos;

        private Vector2 mPauseIconPos = new Vector2(30, 100);

        // Create Timer To Track Time
        private Random random = new Random();
        private float timerRed;
        private float timerGreen;

        // Create Score, Level And Misses
        private int Score = 0;
        private int Total = 0;
        private int Level = 1;
        private int Miss = 0;
        private SpriteFont Font;

        //Create Textures For Screen
        private Texture2D mTitle;
        private Texture2D mEnd;

        private Texture2D mPaused;
        private Texture2D mPauseIcon;

        // Back's State Last Frame, So A Press Held Over Several Frames Counts Once
        private ButtonState mOldBack;

        // Create An Enum For Screen

        private enum ScreenState
        {
            Title,
            Level1,
            Paused,
            End

        }
        /// <summary>
        /// Default enum value is Title, so the game opens on the title screen.
        /// </summary>
        ScreenState mCurrentScreen;

        public Game1()
        {
            graphics = new GraphicsDeviceManager(this);
            Content.RootDirectory = "Content";

            // 333333 ticks is 33.3 ms, so Update runs about 30 times a second; ball speeds in
            // BallsDrop are per frame and scale with this rate.
            TargetElapsedTime = TimeSpan.FromTicks(333333);
            InactiveSleepTime = TimeSpan.FromSeconds(1);
        }

        /// <summary>
        /// Allows the game to perform any initialization it needs to before starting to run.
        /// This is where it can query for any required services and load any non-graphic
        /// related content.  Calling base.Initialize will enumerate through any components
        /// and initialize them as well.
        /// </summary>

        protected override void Initialize()
        {
            // Only FreeDrag gestures are delivered, which drive the cart in UpdatePlayer.
            TouchPanel.EnabledGestures = GestureType.FreeDrag;

            base.Initialize();
        }

        /// <summary>
        /// LoadContent will be called once per game and is the place to load
        /// all of your content.
        /// </summary>
        protected override void LoadContent()
        {
            // Create a new SpriteBatch, which can be used to draw textures.
            spriteBatch = new SpriteBatch(GraphicsDevice);

            // Loads Our Screens
            mEnd = Content.Load<Texture2D>("Images/End");
            mTitle = Content.Load<Texture2D>("Images/Title2");
            mPaused = Content.Load<Texture2D>("Images/Paused");
            mPauseIcon = Content.Load<Texture2D>("Images/PauseIcon");

            //  Load Images For Ball
            mBackground = Content.Load<Texture2D>("Images/Background");
            mPlayerSprite = Content.Load<Texture2D>("Sprites/PlayerBarrow");
            mRedBall = Content.Load<Texture2D>("Sprites/RedBall");
            mGreenBall = Content.Load<Texture2D>("Sprites/GreenBall");

            // Loads Our Font
            Font = Content.Load<SpriteFont>("Font");

            //Reset Position Of Red and Green ball
            ResetRed();
            ResetGreen();
        }

        private void ResetRed()
        {
            // Next's upper bound is exclusive, so red spawns at x 80 to 779 and green at 80 to
            // 769; resetting the timer restarts the ground wait.
            int Xposition = random.Next(80, 780);
            mRedBallPos = new Vector2(Xposition, 0);
            timerRed = 0;
        }

        private void ResetGreen()
        {
            int Xposition = random.Next(80, 770);
            mGreenBallPos = new Vector2(Xposition, 0);
            timerGreen = 0;
        }

        /// <summary>
        /// UnloadContent will be called once per game and is the place to unload
        /// game-specific content.
        /// </summary>
        protected override void UnloadContent()
        {
        }

        /// <summary>
        /// Allows the game to run logic such as updating the world,
        /// checking for collisions, gathering input, and playing audio.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Update(GameTime gameTime)
        {

            //Create TouchCollection To Check Every Screen
            TouchCollection t;
            switch (mCurrentScreen)
            {
                case ScreenState.Title:

                    //Create A GamePad To Exit Game
                    GamePadState myButtons = GamePad.GetState(PlayerIndex.One);
                    GamePadButtons buttons = myButtons.Buttons;

                    // If we use the GamePadState to check which buttons are down, we can use the following syntax.
                    if (buttons.Back == ButtonState.Pressed && mOldBack == ButtonState.Released)
                    {
                        this.Exit();
                    }

                    //If Touch Position Match Start Button Start Game
                    t = TouchPanel.GetState();
                    foreach (TouchLocation tl in t)
                    {
                        // Touch areas are fixed pixel boxes matching the buttons drawn in the
                        // title, pause and end images; moving art means changing these numbers.
                        if (tl.State == TouchLocationState.Pressed && tl.Position.X > 270 && tl.Position.X < 525 && tl.Position.Y > 300 && tl.Position.Y < 355)
                        {
                            mCurrentScreen = ScreenState.Level1;
                        }
                    }
                    break;


                case ScreenState.Level1:

                    //Create A GamePad To Pause Game
                    GamePadState myButtons1 = GamePad.GetState(PlayerIndex.One);
                    GamePadButtons buttons1 = myButtons1.Buttons;

                    // If we use the GamePadState to check which buttons are down, we can use the following syntax.
                    if (buttons1.Back == ButtonState.Pressed && mOldBack == ButtonState.Released)
                    {
                        mCurrentScreen = ScreenState.Paused;
                    }

                    //If Touch Position Match Paused Button Pause Game
                    t = TouchPanel.GetState();
                    // Touch is read with GetState here, while UpdatePlayer reads gestures; both
                    // come from the same panel in the same frame.
                    foreach (TouchLocation tl in t)

                        if (tl.State == TouchLocationState.Pressed && tl.Position.X > 30 && tl.Position.X < 130 && tl.Position.Y > 100 && tl.Position.Y < 200)
                        {
                            mCurrentScreen = ScreenState.Paused;
                        }
                    // Collisions runs before BallsDrop, so a hit is tested against last frame's
                    // ball positions and a ball reset by a catch does not also count as a miss.
                    Collisions(gameTime);
                    BallsDrop(gameTime);
                    UpdatePlayer(gameTime);
                    break;

                case ScreenState.Paused:

                    //Create A GamePad To Return To Title
                    GamePadState myButtons4 = GamePad.GetState(PlayerIndex.One);
                    GamePadButtons buttons4 = myButtons4.Buttons;

                    // If we use the GamePadState to check which buttons are down, we can use the following syntax.
                    if (buttons4.Back == ButtonState.Pressed && mOldBack == ButtonState.Released)
                    {
                        mCurrentScreen = ScreenState.Title;
                    }

                    //If Touch Position Match Resume Button Resume Game, If It Match Quit Button Return To Title
                    t = TouchPanel.GetState();
                    foreach (TouchLocation tl in t)
                    {
                        // Resume keeps all counters; Quit below resets them so a new game starts
                        // at level 1 with fresh balls.
                        if (tl.State == TouchLocationState.Pressed && tl.Position.X > 60 && tl.Position.X < 260 && tl.Position.Y > 360 && tl.Position.Y < 450)
                        {
                            mCurrentScreen = ScreenState.Level1;
                        }
                        if (tl.State == TouchLocationState.Pressed && tl.Position.X > 540 && tl.Position.X < 740 && tl.Position.Y > 360 && tl.Position.Y < 450)
                        {
                            mCurrentScreen = ScreenState.Title;
                            ResetGreen();
                            ResetRed();
                            Score = 0;
                            Total = 0;
                            Miss = 0;
                            Level = 1;
                        }
                    }
                    break;
                case ScreenState.End:
                    //Create A GamePad To Return To Title For Pc
                    GamePadState myButtons2 = GamePad.GetState(PlayerIndex.One);
                    if (myButtons2.Buttons.Back == ButtonState.Pressed && mOldBack == ButtonState.Released)
                    {
                        mCurrentScreen = ScreenState.Title;
                        Total = 0;
                    }

                    //Touch To Play Again
                    t = TouchPanel.GetState();
                    foreach (TouchLocation tl in t)
                    {
                        // Play again goes straight to the game without resetting ball positions.
                        if (tl.State == TouchLocationState.Pressed && tl.Position.X > 310 && tl.Position.X < 500 && tl.Position.Y > 380 && tl.Position.Y < 460)
                        {
                            mCurrentScreen = ScreenState.Level1;
                            Total = 0;
                        }
                    }
                    break;

            }

            // Keep Back For Next Frame
            mOldBack = GamePad.GetState(PlayerIndex.One).Buttons.Back;

            base.Update(gameTime);
        }

        /// <summary>
        /// This is called when the game should draw itself.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Draw(GameTime gameTime)
        {
            // Clears the Window To This Color
            GraphicsDevice.Clear(Color.CornflowerBlue);

            spriteBatch.Begin();

            switch (mCurrentScreen)
            {
                case ScreenState.Title:
                    //Draws Title Screen
                    spriteBatch.Draw(mTitle, mPosition, Color.White);
                    break;

                case ScreenState.Level1:
                    DrawGame();
                    break;

                // The paused screen draws the frozen game first and then lays the pause image over
                // it.
                case ScreenState.Paused:
                    DrawGame();
                    spriteBatch.Draw(mPaused, mPosition, Color.White);
                    break;

                case ScreenState.End:
                    //  Draw End Screen
                    spriteBatch.Draw(mEnd, mPosition, Color.White);
                    // Total adds up every catch across all levels, unlike Score which restarts
                    // each level.
                    spriteBatch.DrawString(Font, "Total Score : " + Total, new Vector2(200, 100), Color.Black);
                    break;

            }

            spriteBatch.End();

            base.Draw(gameTime);
        }

        private void DrawGame()
        {
            // Draws Background Instead Of Clearing The Screen
            spriteBatch.Draw(mBackground, mPosition, Color.White);
            //Draw Pause Button
            spriteBatch.Draw(mPauseIcon, mPauseIconPos, Color.White);

            // Draw PlayerSprite
            spriteBatch.Draw(mPlayerSprite, mPlayerPosition, Color.White);

            //Draw GreenBall
            spriteBatch.Draw(mGreenBall, mGreenBallPos, Color.White);

            //Draw RedBall
            spriteBatch.Draw(mRedBall, mRedBallPos, Color.White);

            // Draw Score And Level To The Screen
            spriteBatch.DrawString(Font, "Score : " + Score, new Vector2(600, 45), Color.Black);
            spriteBatch.DrawString(Font, "Level : " + Level, new Vector2(600, 65), Color.Black);
        }
        private void UpdatePlayer(GameTime gameTime)
        {
            // Every pending gesture is drained each frame so drags do not pile up; only FreeDrag
            // is enabled in Initialize, so others should not appear.
            while (TouchPanel.IsGestureAvailable)
            {
                GestureSample g = TouchPanel.ReadGesture();
                if (g.GestureType == GestureType.FreeDrag)
                {
                    mPlayerPosition += g.Delta;
                }
            }

            // Eighty is kept clear on the right so the cart stays on screen; this assumes the cart
            // sprite is about 80 wide.
            mPlayerPosition.X = MathHelper.Clamp(mPlayerPosition.X, 0, GraphicsDevice.Viewport.Width - 80);
            // Forty is added to Y every frame before clamping, so the cart is pushed down to the
            // lowest allowed row, Height - 80, whatever vertical drag there was.
            mPlayerPosition.Y = MathHelper.Clamp(mPlayerPosition.Y + 40, 0, GraphicsDevice.Viewport.Height - 80);
        }
        private void BallsDrop(GameTime gameTime)
        {
            if (Level == 1)
            {
                mRedBallPos = new Vector2(mRedBallPos.X, mRedBallPos.Y + 3.0f);
                mGreenBallPos = new Vector2(mGreenBallPos.X, mGreenBallPos.Y + 4.0f);
            }
            if (Level == 2)
            {
                mRedBallPos = new Vector2(mRedBallPos.X, mRedBallPos.Y + 4.0f);
                mGreenBallPos = new Vector2(mGreenBallPos.X, mGreenBallPos.Y + 5.0f);
            }
            if (Level == 3)
            {
                mRedBallPos = new Vector2(mRedBallPos.X, mRedBallPos.Y + 5.0f);
                mGreenBallPos = new Vector2(mGreenBallPos.X, mGreenBallPos.Y + 6.0f);
            }
            if (Level == 4)
            {
                mRedBallPos = new Vector2(mRedBallPos.X, mRedBallPos.Y + 6.0f);
                mGreenBallPos = new Vector2(mGreenBallPos.X, mGreenBallPos.Y + 7.0f);
            }
            if (Level == 5)
            {
                mRedBallPos = new Vector2(mRedBallPos.X, mRedBallPos.Y + 7.0f);
                mGreenBallPos = new Vector2(mGreenBallPos.X, mGreenBallPos.Y + 8.0f);
            }
            // A ball that reaches y 450 is not reset at once; it sits there while its timer runs,
            // and can still be caught by the cart during that wait.
            if(mRedBallPos.Y >= 450)
            {
                // Milliseconds is only the millisecond part of the elapsed TimeSpan, which is
                // enough at about 33 ms per frame.
                timerRed += gameTime.ElapsedGameTime.Milliseconds;
                // Red waits over 2000 ms on the ground before counting as a miss, green only over
                // 700 ms, so a grounded red ball stays catchable longer.
                if(timerRed > 2000)
                {
                    ResetRed();
                    Miss ++;
                }
            }
            if(mGreenBallPos.Y >= 450)
            {
                timerGreen += gameTime.ElapsedGameTime.Milliseconds;
                if (timerGreen > 700)
                {
                    ResetGreen();
                    Miss ++;
                }
            }
            
        }

        private void Collisions(GameTime gameTime)
        {
            // The cart's hit box skips its first 50 pixels from the left and starts 20 down, so
            // only the tray area catches balls.
            Rectangle playerRect = new Rectangle((int)mPlayerPosition.X + 50, (int)mPlayerPosition.Y + 20, mPlayerSprite.Width - 50, mPlayerSprite.Height);
            Rectangle redBallRect = new Rectangle((int)mRedBallPos.X, (int)mRedBallPos.Y, mRedBall.Width, mRedBall.Height);
            Rectangle greenBallRect = new Rectangle((int)mGreenBallPos.X, (int)mGreenBallPos.Y , mGreenBall.Width , mGreenBall.Height);

            // Green is tested before red; both can score in the same frame, and the level check
            // below sees both points.
            if(greenBallRect.Intersects(playerRect))
            {
                Score++;
                Total++;
                ResetGreen();
            }

            if(redBallRect.Intersects(playerRect))
            {
                Score++;
                Total++;
                ResetRed();
            }
            // Level rises once caught balls plus misses reach ten, e.g. 7 caught and 3 missed;
            // both counts then restart from zero for the next level.
            if(Score + Miss >= 10)
            {
                Level++;
                Score = 0;
                Miss = 0;
            }
            // After level 5 completes, Level becomes 6 and the game ends; Total is kept for the
            // end screen, while Score and Level restart for the next run.
            if(Level > 5)
            {
                // Miss is not cleared here, but it was already zeroed by the level-up step just
                // above in this same call.
                mCurrentScreen = ScreenState.End;
                Score = 0;
                Level = 1;
            }
        }

    }
}
