/*
 * Runs a copy of the game world behind the menus. LoadContent fills the static texture slots of
 * Sphere, SpecialSphere and Nugget, then builds the World from the same sprite sets the gameplay
 * screen uses. Update advances the world on every call, and Draw renders it in a plain sprite
 * batch. UnloadContent clears the world's particles and then releases the assets loaded through
 * this screen's own ContentManager.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;

namespace NormansLeap
{
    class BackgroundScreen : GameScreen
    {
        #region Fields

        /// <summary>
        /// Private content manager, created on the first LoadContent, so UnloadContent frees only
        /// this screen's assets.
        /// </summary>
        ContentManager content;
        Texture2D backgroundTexture;
        /// <summary>
        /// Built in LoadContent; Update, Draw and UnloadContent all dereference it, so none of them
        /// may run before content is loaded.
        /// </summary>
        World world;
        

        #endregion

        #region Initialization


        /// <summary>
        /// Constructor.
        /// </summary>
        public BackgroundScreen()
        {
            TransitionOnTime = TimeSpan.FromSeconds(0.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);
        }


        /// <summary>
        /// Loads graphics content for this screen into its own ContentManager
        /// and builds the world that is shown behind the menus.
        /// </summary>
        public override void LoadContent()
        {
            if (content == null)
            {
                content = new ContentManager(ScreenManager.Game.Services, "Content");
            }

            backgroundTexture = content.Load<Texture2D>("MenuSprites\\background");

            // World bounds span the whole viewport, e.g. a 1280 by 720 viewport gives a rectangle
            // from (0,0) to (1280,720).
            Rectangle rectangle = new Rectangle(0, 0, ScreenManager.GraphicsDevice.Viewport.Width,
                                                                ScreenManager.GraphicsDevice.Viewport.Height);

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
            // The twelve body layers are passed in reverse of their load numbering, rear dome
            // first and tail last.
            Norman n = new Norman(reardome, belly, organs, right, purpleline, core, coreline, dome, shine, whiteline, left, tail);

            //load environment
            Texture2D seaF = content.Load<Texture2D>("seafloorpngs\\sea_0000_Layer-6");
            Texture2D seaFlower = content.Load<Texture2D>("seafloorpngs\\sea_0001_Layer-7");
            Texture2D seaMg = content.Load<Texture2D>("seafloorpngs\\sea_0002_Layer-1");
            Texture2D seaMg2 = content.Load<Texture2D>("seafloorpngs\\sea_0003_Layer-3");
            Texture2D seaF2 = content.Load<Texture2D>("seafloorpngs\\sea_0004_Layer-4");
            Texture2D seaDebris = content.Load<Texture2D>("seafloorpngs\\sea_0005_Layer-0");

            //load power-up graphics
            Sphere.Texture3 = content.Load<Texture2D>("Sphere\\sphere_0000_Layer-2");
            Sphere.Texture2 = content.Load<Texture2D>("Sphere\\sphere_0001_Layer-1");
            Sphere.Texture1 = content.Load<Texture2D>("Sphere\\sphere_0002_Layer-3");

            // SpecialSphere's constructor reads Texture1's width, so these static setters must run
            // before any SpecialSphere is constructed.
            SpecialSphere.Texture3 = content.Load<Texture2D>("Sphere\\redbubble_0000_Layer-2");
            SpecialSphere.Texture2 = content.Load<Texture2D>("Sphere\\redbubble_0001_Layer-1");
            SpecialSphere.Texture1 = content.Load<Texture2D>("Sphere\\redbubble_0002_Layer-3");
            Nugget.Texture1 = content.Load<Texture2D>("MagicNut");

            // Static state is assigned before the World constructor runs, so it is in place while
            // the world is built.
            World.screenManager = ScreenManager;
            world = new World(seaF, seaFlower, seaMg, seaMg2, seaF2, seaDebris, rectangle, n);
            World.stopMusic();
            World.Start = true;
            world.fakeScores();

        }
        #endregion

        #region Update and Draw

        /// <summary>
        /// Unloads graphics content for this screen.
        /// </summary>
        public override void UnloadContent()
        {
            // Particles are cleared before the content manager unloads the textures the world
            // draws with.
            world.killParticles();
            content.Unload();

        }


        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            // Passes false in place of coveredByOtherScreen so the base transition logic never
            // treats this screen as covered by the menus above it; the world is updated on every
            // call regardless of focus.
            base.Update(gameTime, otherScreenHasFocus, false);
            world.Update(gameTime);

        }


        /// <summary>
        /// Draws the background screen.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            // Default Begin with no camera matrix, unlike the camera-transformed batch in
            // GameplayScreen.
            spriteBatch.Begin();
          
            world.Draw(spriteBatch);

            spriteBatch.End();
        }


        #endregion
    }
}
