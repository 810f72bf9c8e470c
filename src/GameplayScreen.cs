/*
 * Plays the game. LoadContent builds the World, loads two effects and creates two
 * back-buffer-sized render targets. Update runs its logic only while the screen is active:
 * sign-in, Rich Presence, a one-time ScoreKeeper load, the world update and the values fed to the
 * shaders. HandleInput either pauses or forwards input to the world. Draw renders the world
 * through the camera into ShaderRenderTarget, passes that image through testShader into
 * bloomTarget, then through Bloomatic pass 0 back into ShaderRenderTarget, and finally through
 * pass 1 onto the original target.
 */
#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
#endregion

namespace NormansLeap
{
    /// <summary>
    /// This screen implements the actual game logic.
    /// </summary>
    class GameplayScreen : GameScreen
    {
        #region Fields

        /// <summary>
        /// Presence mode given to the controlling gamer once they are on Live; Update sets it a
        /// single time.
        /// </summary>
        const GamerPresenceMode PlayingPresenceMode = (GamerPresenceMode)26;

        ContentManager content;
        SpriteFont gameFont;
        World world;
        Random random = new Random();
        /// <summary>
        /// amp is sent to testShader as amplitude on each active update and sweeps between about
        /// -0.002 and 0.002.
        /// </summary>
        float amp=0.01f,sc=1;
        /// <summary>
        /// ShaderRenderTarget holds the camera-drawn world and later the output of Bloomatic pass
        /// 0; bloomTarget holds the testShader output. The Texture2D fields beside them are
        /// replaced by GetTexture results during Draw.
        /// </summary>
        RenderTarget2D ShaderRenderTarget;
        Texture2D ShaderTexture;
        RenderTarget2D bloomTarget;
        Texture2D bloomTexture;
        Effect spriteEffect;
        Effect bloomEffect;
        Viewport viewport;
        bool up = true;
        /// <summary>
        /// Grows by 2 per second of active play; Draw turns it into cos(alphaFrame)*0.5+0.5, an
        /// alpha that runs from 1 to 0 and back every π seconds.
        /// </summary>
        double alphaFrame;
        float mag;
        bool magup=true,pulseup=true;
        /// <summary>
        /// Norman's height divided by 100000 and clamped to 0..2, e.g. a height of 150000 gives
        /// 1.5, anything above 200000 gives 2 and negative heights give 0.
        /// </summary>
        float pulse;
        SignedInGamer player;
        Texture2D pic;
        /// <summary>
        /// donePresence makes presence be set only once. signedIn limits the prompt for a gamer
        /// signed in locally but not on Live to a single attempt. load makes ScoreKeeper.init run
        /// once, after the guide closes.
        /// </summary>
        bool donePresence,signedIn,load=true;
        bool drawnYet;

        #endregion

        #region Initialization


        /// <summary>
        /// Constructor.
        /// </summary>
        public GameplayScreen()
        {
            TransitionOnTime = TimeSpan.FromSeconds(1.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);
        }


        /// <summary>
        /// Load graphics content for the game.
        /// </summary>
        public override void LoadContent()
        {
            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");

            gameFont = content.Load<SpriteFont>("Fonts\\gamefont");
            Rectangle rectangle = new Rectangle(0, 0, ScreenManager.GraphicsDevice.Viewport.Width,
                                                                ScreenManager.GraphicsDevice.Viewport.Height);

            // testShader drives the first post pass and Bloomatic the two after it; ViewportSize
            // is set only here, from the viewport at load time.
            spriteEffect = content.Load<Effect>("testShader");
            bloomEffect = content.Load<Effect>("Bloomatic");
            viewport = ScreenManager.GraphicsDevice.Viewport;

            Vector2 viewportSize = new Vector2(viewport.Width, viewport.Height);
            spriteEffect.Parameters["ViewportSize"].SetValue(viewportSize);
            //load norman
            Texture2D left = content.Load<Texture2D>("machbody\\mach_0001_left-thrust");
            Texture2D whiteline = content.Load<Texture2D>("machbody\\mach_0002_whiteline");
            Texture2D shine = content.Load<Texture2D>("machbody\\mach_0003_shine");
            Texture2D dome = content.Load<Texture2D>("machbody\\mach_0004_dome");
            Texture2D coreline = content.Load<Texture2D>("machbody\\mach_0005_coreline");
            Texture2D core = content.Load<Texture2D>("machbody\\mach_0006_core");
            Texture2D purpleline = content.Load<Texture2D>("machbody\\mach_0007_purpleline");
            Texture2D right = content.Load<Texture2D>("machbody\\mach_0008_right-thrust");
            Texture2D organs = content.Load<Texture2D>("machbody\\mach_0009_organs");
            Texture2D belly = content.Load<Texture2D>("machbody\\mach_0010_belly");
            Texture2D reardome = content.Load<Texture2D>("machbody\\mach_0011_reardome");
            Texture2D tail = content.Load<Texture2D>("machbody\\tail");
            Norman n = new Norman(reardome,belly,organs,right,purpleline,core,coreline,dome,shine,whiteline,left,tail);

            //load power-up graphics
            Sphere.Texture3 = content.Load<Texture2D>("Sphere\\sphere_0000_Layer-2");
            Sphere.Texture2 = content.Load<Texture2D>("Sphere\\sphere_0001_Layer-1");
            Sphere.Texture1 = content.Load<Texture2D>("Sphere\\sphere_0002_Layer-3");

            // SpecialSphere reads Texture1 in its constructor, so these static textures are set
            // before the World is built.
            SpecialSphere.Texture3 = content.Load<Texture2D>("Sphere\\redbubble_0000_Layer-2");
            SpecialSphere.Texture2 = content.Load<Texture2D>("Sphere\\redbubble_0001_Layer-1");
            SpecialSphere.Texture1 = content.Load<Texture2D>("Sphere\\redbubble_0002_Layer-3");
            Nugget.Texture1 = content.Load<Texture2D>("MagicNut");

            //load environment
            World.screenManager = ScreenManager;
            Texture2D seaF = content.Load<Texture2D>("seafloorpngs\\sea_0000_Layer-6");
            Texture2D seaFlower =content.Load<Texture2D>("seafloorpngs\\sea_0001_Layer-7");
            Texture2D seaMg = content.Load<Texture2D>("seafloorpngs\\sea_0002_Layer-1");
            Texture2D seaMg2 = content.Load<Texture2D>("seafloorpngs\\sea_0003_Layer-3");
            Texture2D seaF2 = content.Load<Texture2D>("seafloorpngs\\sea_0004_Layer-4");
            Texture2D seaDebris = content.Load<Texture2D>("seafloorpngs\\sea_0005_Layer-0");
            // Built only after World.screenManager and the static pickup textures are assigned.
            world = new World(seaF,seaFlower,seaMg,seaMg2,seaF2,seaDebris, rectangle,n);
            world.fakeScores();
            // Both targets match the back buffer size and display format, with one level and
            // DiscardContents. Each pass clears a target right after switching to it instead of
            // relying on what it held.
            ShaderRenderTarget = new RenderTarget2D(ScreenManager.GraphicsDevice, ScreenManager.GraphicsDevice.PresentationParameters.BackBufferWidth, ScreenManager.GraphicsDevice.PresentationParameters.BackBufferHeight, 1, ScreenManager.Game.GraphicsDevice.DisplayMode.Format, RenderTargetUsage.DiscardContents);
            ShaderTexture = new Texture2D(ScreenManager.GraphicsDevice, ShaderRenderTarget.Width, ShaderRenderTarget.Height, 1, TextureUsage.None, ShaderRenderTarget.Format);
            bloomTarget = new RenderTarget2D(ScreenManager.GraphicsDevice, ScreenManager.GraphicsDevice.PresentationParameters.BackBufferWidth, ScreenManager.GraphicsDevice.PresentationParameters.BackBufferHeight, 1, ScreenManager.Game.GraphicsDevice.DisplayMode.Format, RenderTargetUsage.DiscardContents);
            bloomTexture = new Texture2D(ScreenManager.GraphicsDevice, bloomTarget.Width, bloomTarget.Height, 1, TextureUsage.None, bloomTarget.Format);
            
            // once the load has finished, we use ResetElapsedTime to tell the game's
            // timing mechanism that we have just finished a very long frame, and that
            // it should not try to catch up.
            ScreenManager.Game.ResetElapsedTime();
        }


        /// <summary>
        /// Unload graphics content used by the game.
        /// </summary>
        public override void UnloadContent()
        {
            content.Unload();
            // The render targets are made with new, so unloading the content does not free them.
            ShaderRenderTarget.Dispose();
            bloomTarget.Dispose();
        }
        #endregion
        #region Update and Draw


        /// <summary>
        /// Updates the state of the game. This method checks the GameScreen.IsActive
        /// property, so the game will stop updating when the pause menu is active,
        /// or if you tab away to a different application.
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus,
                                                       bool coveredByOtherScreen)
        {
            // Base update runs first so IsActive reflects this frame's focus and transition state.
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            // ControllingPlayer must be set; reading Value on an empty nullable throws.
            int i = (int)ControllingPlayer.Value;
            if (IsActive)
            {
                PlayerIndex p = (PlayerIndex)i;
                // While no gamer is signed in on this pad, the sign-in guide is reopened whenever
                // it is closed. A gamer signed in locally but not on Live gets one prompt, after
                // which signedIn makes the second test fail.
                if (Gamer.SignedInGamers[p] == null
                    || (!Gamer.SignedInGamers[p].IsSignedInToLive && !signedIn))
                {
                    // If we don't have a signed in gamer for our platform, immediately
                    // show the signin guide.
                    if (!Guide.IsVisible)
                        Guide.ShowSignIn(1, true);
                    signedIn = true;
                }
                //set player's Rich Presence to what they're doing
                if (Gamer.SignedInGamers[p] != null && 
                        Gamer.SignedInGamers[p].IsSignedInToLive 
                        && !donePresence)
                {
                    // The gamer is stored and presence is set once; PresenceValue takes the score
                    // at that moment and is not refreshed later here.
                    player = Gamer.SignedInGamers[p];
                    Gamer.SignedInGamers[p].Presence.PresenceMode = PlayingPresenceMode;
                    Gamer.SignedInGamers[p].Presence.PresenceValue = ScoreKeeper.Score;
                    donePresence = true;
                }


                // ScoreKeeper is initialised only after the guide has closed, then Request is
                // raised so loadData runs below.
                if ((!Guide.IsVisible) && (load))
                {
                    ScoreKeeper.init(ControllingPlayer.Value);
                    load = false;
                    ScoreKeeper.Request = true;
                }
                // loadData is called on every active update for as long as ScoreKeeper.Request
                // stays true.
                if (ScoreKeeper.Request)
                    ScoreKeeper.loadData();

                world.Update(gameTime);
                if (mag >= 0.006f)
                {
                    mag = 0.006f;
                    magup = false;
                }
                if (mag <= 0)
                {
                    mag = 0;
                    magup = true;
                }
                if (magup) mag += 0.00005f; else mag -= 0.00005f;
                // At either limit amp is pulled just inside it and the direction flips. For
                // example, 0.002 becomes 0.001999 and then falls by 0.0001 per update, about 40
                // updates for each half sweep.
                if (amp >= 0.002)
                {
                    amp = 0.001999f;
                    up = false;
                }
                if (amp <= -0.002)
                {
                    amp = -0.001999f;
                    up = true;
                }
                if (up)
                    amp += 0.0001f;
                else
                    amp -= 0.0001f;
                sc += 0.02f;
                spriteEffect.Parameters["amplitude"].SetValue(amp);
                alphaFrame += gameTime.ElapsedGameTime.TotalSeconds * 2;
                pulse = world.normanHeight() / 100000f;
                pulse = MathHelper.Clamp(pulse, 0, 2);
            }
            else{
                // When the screen is not active, such as under the pause menu or with the guide
                // open, vibration on the controlling pad is turned off so it does not keep
                // rumbling.
                GamePad.SetVibration((PlayerIndex)i, 0, 0);
            }
        }


        /// <summary>
        /// Lets the game respond to player input. Unlike the Update method,
        /// this will only be called when the gameplay screen is active.
        /// </summary>
        public override void HandleInput(InputState input)
        {
            // The world's score display is shown on the first input call, before the null check
            // below.
            if (!drawnYet)
            {
                world.showScores();
                drawnYet = true;
            }
            if (input == null)
                throw new ArgumentNullException("input");

            // Look up inputs for the active player profile.
            int i = (int)ControllingPlayer.Value;

            KeyboardState keyboardState = input.CurrentKeyboardStates[i];
            GamePadState gamePadState = input.CurrentGamePadStates[i];
            
            // The game pauses either if the user presses the pause button, or if
            // they unplug the active gamepad. This requires us to keep track of
            // whether a gamepad was ever plugged in, because we don't want to pause
            // on PC if they are playing with a keyboard and have no gamepad at all!
            bool gamePadDisconnected = !gamePadState.IsConnected &&
                                       input.GamePadWasConnected[i];

            // In trial mode a score above 50000 pushes the pause menu over this screen and opens
            // the Marketplace for the controlling player.
            if(Guide.IsTrialMode){
                if (ScoreKeeper.Score > 50000)
                {
                    ScreenManager.AddScreen(new PauseMenuScreen(world), ControllingPlayer);
                    Guide.ShowMarketplace((PlayerIndex)i);
                }
            }
            // Pausing also zeroes vibration, and the world gets no input on that call; otherwise
            // all input goes to world.HandleInput.
            if (input.IsPauseGame(ControllingPlayer) || gamePadDisconnected)
            {
                ScreenManager.AddScreen(new PauseMenuScreen(world), ControllingPlayer);
                GamePad.SetVibration((PlayerIndex)i, 0, 0);
            }
            else
            {
                world.HandleInput(input, ControllingPlayer);
            }
        }




        /// <summary>
        /// Draws the gameplay screen.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            // The effect strength rises with the square of Norman's speed, e.g. a speed of 100
            // gives 10000/130000 ≈ 0.077.
            mag = (float) Math.Pow(world.normanSpeed(), 2)/130000;
            bloomEffect.Parameters["mag"].SetValue(mag);
            bloomEffect.Parameters["alpha"].SetValue((float)(Math.Cos(alphaFrame)*.5 + .5));
            bloomEffect.Parameters["hirange"].SetValue(false);
            bloomEffect.Parameters["pulse"].SetValue(pulse);
            // The current target is saved so the last pass can draw back onto it.
            RenderTarget2D originalRenderTarget = (RenderTarget2D)ScreenManager.GraphicsDevice.GetRenderTarget(0);
            ScreenManager.GraphicsDevice.SetRenderTarget(0, ShaderRenderTarget);
            // Every target is cleared to this dark blue-green before it is drawn into.
            Color bg = new Color(0,.08f,0.15f,1);
            ScreenManager.GraphicsDevice.Clear(bg);
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            // Only this first batch uses the camera matrix; the post passes draw full-screen
            // images at the origin.
            spriteBatch.Begin(SpriteBlendMode.AlphaBlend,SpriteSortMode.Deferred,SaveStateMode.None,World.worldCamera.CameraMatrix);
            
            world.Draw(spriteBatch);
            spriteBatch.End();

            

            Rectangle screenRectangle = new Rectangle(0, 0, ScreenManager.GraphicsDevice.Viewport.Width, ScreenManager.GraphicsDevice.Viewport.Height);

            // setup a render target for the bloom pass
            ScreenManager.GraphicsDevice.SetRenderTarget(0, bloomTarget);
            // The world image is taken from ShaderRenderTarget only after bloomTarget has replaced
            // it on slot 0, when it is no longer being drawn into.
            ShaderTexture = ShaderRenderTarget.GetTexture();
            ScreenManager.GraphicsDevice.Clear(bg);

            // draw the scene through the sprite effect
            spriteBatch.Begin(SpriteBlendMode.None, SpriteSortMode.Deferred, SaveStateMode.None);
            // Deferred mode submits the sprite at spriteBatch.End, which falls inside the begun
            // pass, so the draw goes through testShader.
            spriteEffect.Begin();
            spriteEffect.CurrentTechnique.Passes[0].Begin();
            spriteBatch.Draw(ShaderTexture, Vector2.Zero, Color.White);
            spriteBatch.End();
            spriteEffect.CurrentTechnique.Passes[0].End();
            spriteEffect.End();
            // restore the render target
            ScreenManager.GraphicsDevice.SetRenderTarget(0, ShaderRenderTarget);
            // ShaderRenderTarget's earlier image was already taken as ShaderTexture, so it is
            // reused here as the output of Bloomatic pass 0 while bloomTarget's result is read.
            bloomTexture = bloomTarget.GetTexture();
            ScreenManager.GraphicsDevice.Clear(bg);

            // draw the scene with the current shader technique
            spriteBatch.Begin(SpriteBlendMode.None, SpriteSortMode.Deferred, SaveStateMode.None);
            bloomEffect.Begin();
            bloomEffect.CurrentTechnique.Passes[0].Begin();
            spriteBatch.Draw(bloomTexture, Vector2.Zero, Color.White);
            spriteBatch.End();
            bloomEffect.CurrentTechnique.Passes[0].End();
            bloomEffect.End();


            // restore the render target
            ScreenManager.GraphicsDevice.SetRenderTarget(0, originalRenderTarget);

            // ShaderRenderTarget now holds the pass 0 result, which Bloomatic pass 1 draws onto
            // the original target.
            bloomTexture = ShaderRenderTarget.GetTexture();
            ScreenManager.GraphicsDevice.Clear(bg);

            spriteBatch.Begin(SpriteBlendMode.None, SpriteSortMode.Deferred, SaveStateMode.None);
            bloomEffect.Begin();
            bloomEffect.CurrentTechnique.Passes[1].Begin();
            spriteBatch.Draw(bloomTexture, Vector2.Zero, Color.White);
            spriteBatch.End();
            bloomEffect.CurrentTechnique.Passes[1].End();
            bloomEffect.End();

            
            // Optional overlay, drawn only when set, at 80% of the viewport width and 15% of its
            // height.
            if(pic!=null){
            spriteBatch.Begin();
            spriteBatch.Draw(pic, new Vector2(viewport.Width * 0.8f, viewport.Height * 0.15f), Color.White);
            spriteBatch.End();
            }
            // During a transition the finished frame is darkened: fully on gives alpha 255 and no
            // fade, while halfway gives about 127.
            if (TransitionPosition > 0)
                ScreenManager.FadeBackBufferToBlack(255 - TransitionAlpha);
        }

        #endregion
    }
}
