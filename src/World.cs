/*
 * Runs one play session of a vertical leaping game. The constructor loads sounds, a font and
 * textures, places the player, seeds the first sphere, and registers a score component and twelve
 * particle systems with the game. Each Update fades the music and counts down the familiar and
 * boost timers. It then settles a finished chain into the score, moves the player, resolves
 * collisions, spawns new pickups above the camera and culls ones left behind. Draw layers the
 * background, pickups, prompt, player and foreground, then gives the particle systems the camera
 * matrices. Camera, bounds, ground height and run counters are static so other classes can read or
 * reset them; Y grows downward, so height is negative Y.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;


namespace NormansLeap
{
    /// <summary>
    /// Holds one session's state. The static members are shared by every instance, and the
    /// constructor overwrites camera, bounds, content and startY, so building a new World changes
    /// what every static reader sees.
    /// </summary>
    class World
    {

        /// <summary>
        /// Positive Y points down the screen, so this pulls objects downward by 0.4 per step when
        /// callers add it through the Gravity property.
        /// </summary>
        private static Vector2 gravity = new Vector2(0, 0.4f);
        private static Camera camera = new Camera();
        /// <summary>
        /// Set from outside through the Reset property and acted on at the next Update, which calls
        /// resetWorld and clears the flag.
        /// </summary>
        private static bool reset = false;
        private static int numSpheres = 0;
        private static int numElusives = 0;
        private static int numFish = 0;
        private static int numJumpers = 0;
        /// <summary>
        /// Longest chain seen in this run; Update raises it whenever the current chain exceeds it,
        /// and the Start setter puts it back to 1.
        /// </summary>
        private static int multMax = 1;
        /// <summary>
        /// Copied from Norman every Update and published negated, so a value that grows more
        /// negative as Norman climbs is reported as a positive height.
        /// </summary>
        private static int maxHeight = 0;
        private static bool start = false;
        private static bool ignoreInput = false;
        public static bool started = false;
        private static float startY = -100;
        /// <summary>
        /// Used only to pick a jumper's scale: random.Next(5, 10) / 10 gives 0.5 to 0.9 in steps of
        /// 0.1.
        /// </summary>
        private const int chainMin = 0, chainMax = 10;
        /// <summary>
        /// Both count Update calls: a chain closes after 30 calls without a hit, and familiar mode
        /// lasts 420 calls after a starfish is caught.
        /// </summary>
        private const int pitchTime = 30, fishMax = 420;
        /// <summary>
        /// Background layers: s6 down to s2 are drawn behind every object, and s1 is drawn after
        /// Norman so it overlays him.
        /// </summary>
        private Texture2D s1, s2, s3, s4, s5, s6;
        private Texture2D pressA;
        private static Rectangle bounds;
        private Rectangle backBounds;
        
        private float speed;

        private Norman norman;
        
        /// <summary>
        /// Starfish still floating in the world; once touched, a starfish moves to familiars and
        /// follows Norman until fishTimer runs out.
        /// </summary>
        private List<Starfish> starFish = new List<Starfish>();
        private List<Starfish> familiars = new List<Starfish>();
        private List<Jumper> jumpers = new List<Jumper>();
        private List<SpecialSphere> specials = new List<SpecialSphere>();
        private List<Nugget> nuts = new List<Nugget>();

        /// <summary>
        /// Holds only Sphere instances, since spawnSpheres is the only method that adds to it;
        /// Update and gameOver cast or iterate entries as Sphere on that basis.
        /// </summary>
        private List<WorldObject> worldObjects;
        /// <summary>
        /// multiplier grows by one with every scored pickup and is reset only by resetWorld; chain
        /// counts hits in the current window and is cleared when that window closes.
        /// </summary>
        private int multiplier = 1, chain = 0;
        /// <summary>
        /// Points of each hit in the open chain; when the chain closes their sum is multiplied by
        /// the chain length.
        /// </summary>
        private List<int> chainScores = new List<int>();
        /// <summary>
        /// Restarted to pitchTime on each hit and counted down in Update; reaching zero closes the
        /// chain.
        /// </summary>
        private int pitchTimer = pitchTime;
        private float pitchMod = 0.15f;

        private static float groundHeight;
        private GameTime time;
        private Random random;
        private ScoreKeeper scores;
        private SpriteFont scoreFont;
        /// <summary>
        /// Frame countdowns: fishTimer keeps familiar mode and its double score alive, and
        /// boostTimer holds the boosted rate set by a nugget.
        /// </summary>
        private int boostTimer, fishTimer;
        /// <summary>
        /// Current music volume, eased toward Settings.MusicVolume / 10 by Update.
        /// </summary>
        private float themeVolume;

        private static SoundEffectInstance playTheme, glitter;
        private static SoundEffect music, hitSound, redHitSound, glitterSound;
        /// <summary>
        /// Pitch of the next hit sound; it rises by pitchMod per hit and returns to -1 when a chain
        /// closes.
        /// </summary>
        private float pitch = -1f;
        private static bool over = false;

        private double boostRate = 0.005;
        private int boostMax = 1, fishMultiply = 1;

        private List<ScoreParticle> particles = new List<ScoreParticle>();

        private ParticleSystem explosionParticles;
        private ParticleSystem explosionSmokeParticles;
        private ParticleSystem projectileTrailParticles;
        private ParticleSystem smokePlumeParticles;
        private ParticleSystem fireParticles;
        private ParticleSystem bubbleParticles;
        private ParticleSystem snowParticles;
        private ParticleSystem sphereParticles;
        private ParticleSystem starfishParticles;
        private ParticleSystem specialSphereParticles;
        private ParticleSystem redMistParticles;
        private ParticleSystem fadeFish;
        public static ScreenManager screenManager;
        public static ContentManager content;

        /// <summary>
        /// Opacity of the "press A" prompt, kept in the range 0 to 0.75 by Draw.
        /// </summary>
        private float aAlpha;
        private bool drawnYet;

        /// <summary>
        /// Reads the static screenManager, so that must be assigned before any World is
        /// constructed.
        /// </summary>
        public World(Texture2D s1, Texture2D s2, Texture2D s3, Texture2D s4, Texture2D s5, Texture2D s6, Rectangle worldBounds, Norman player)
        {
            
            drawnYet = false;

            this.s1 = s1;
            this.s2 = s2;
            this.s3 = s3;
            this.s4 = s4;
            this.s5 = s5;
            this.s6 = s6;

            // Each World gets its own ContentManager; unload releases everything loaded through
            // it.
            World.content = new ContentManager(screenManager.Game.Services, "Content");

            music = content.Load<SoundEffect>("Music\\playtheme");
            hitSound = content.Load<SoundEffect>("Music\\ping");
            redHitSound = content.Load<SoundEffect>("Music\\redsound_2");
            scoreFont = content.Load<SpriteFont>("Fonts\\gameFont");
            Starfish.Texture = content.Load<Texture2D>("Critters\\starfish");
            glitterSound = content.Load<SoundEffect>("Music\\starfishglitter");
            pressA = content.Load<Texture2D>("PressA");


            
            // Starts the theme looping at zero volume; Update raises the volume gradually, so the
            // music fades in rather than starting loud.
            playTheme = music.Play(0, 0, 0, true);

            

            // Fake stays true until showScores sets it to false; DrawOrder 600 puts it above every
            // particle system registered below, whose orders run 100 to 500.
            scores = new ScoreKeeper(screenManager.Game, content);
            scores.Fake = true;
            scores.DrawOrder = 600;
            screenManager.Game.Components.Add(scores);

            bounds = worldBounds;
            // The background is 4096 tall and moved up by 3376, so its bottom edge lies 720 below
            // bounds.Y (4096 − 3376 = 720).
            backBounds = new Rectangle(bounds.X, bounds.Y - 3376, 1280, 4096);
            // Ground sits at 70% of the world height, e.g. 504 for a height of 720.
            groundHeight = bounds.Height * .7f;
            
            norman = player;
            norman.Position = new Vector2(bounds.Width / 2, groundHeight);
            
            random = new Random();
            worldObjects = new List<WorldObject>();
            
            // Replaces the shared static camera, so worldCamera and every static reader see the
            // new session's camera.
            camera = new Camera();

            ScoreKeeper.resetScore();


            startY = -100;
            // spawnSpheres reads the camera and startY, so the first call comes after both are
            // reset.
            spawnSpheres();
            //.........particles

            explosionParticles = new ExplosionParticleSystem(screenManager.Game, content);
            explosionSmokeParticles = new ExplosionSmokeParticleSystem(screenManager.Game, content);

            projectileTrailParticles = new ProjectileTrailParticleSystem(screenManager.Game, content);
            smokePlumeParticles = new SmokePlumeParticleSystem(screenManager.Game, content);

            fireParticles = new FireParticleSystem(screenManager.Game, content);
            bubbleParticles = new BubbleParticleSystem(screenManager.Game, content);
            snowParticles = new MarineSnowParticleSystem(screenManager.Game, content);

            sphereParticles = new SphereParticleSystem(screenManager.Game, content);
            specialSphereParticles = new SpecialSphereParticleSystem(screenManager.Game, content);
            starfishParticles = new StarfishParticleSystem(screenManager.Game, content);
            redMistParticles = new RedMistParticleSystem(screenManager.Game, content);
            fadeFish = new FadeFishParticleSystem(screenManager.Game, content);

            // Higher DrawOrder draws later, so plumes at 100 sit beneath the sphere and starfish
            // bursts at 400 and the fade-fish and special-sphere particles at 450.
            smokePlumeParticles.DrawOrder = 100;
            explosionSmokeParticles.DrawOrder = 200;
            projectileTrailParticles.DrawOrder = 300;
            explosionParticles.DrawOrder = 400;
            fireParticles.DrawOrder = 500;
            bubbleParticles.DrawOrder = 500;
            redMistParticles.DrawOrder = 500;
            snowParticles.DrawOrder = 500;
            sphereParticles.DrawOrder = 400;
            specialSphereParticles.DrawOrder = 450;
            starfishParticles.DrawOrder = 400;
            fadeFish.DrawOrder = 450;

            screenManager.Game.Components.Add(explosionParticles);
            screenManager.Game.Components.Add(explosionSmokeParticles);
            screenManager.Game.Components.Add(projectileTrailParticles);
            screenManager.Game.Components.Add(smokePlumeParticles);
            screenManager.Game.Components.Add(fireParticles);
            screenManager.Game.Components.Add(bubbleParticles);
            screenManager.Game.Components.Add(snowParticles);
            screenManager.Game.Components.Add(sphereParticles);
            screenManager.Game.Components.Add(specialSphereParticles);
            screenManager.Game.Components.Add(starfishParticles);
            screenManager.Game.Components.Add(redMistParticles);
            screenManager.Game.Components.Add(fadeFish);

            // Playing and then stopping at once leaves glitter holding a real instance, so the
            // State checks in Update, stopMusic and startMusic have an object to query before the
            // first starfish is caught.
            glitter = glitterSound.Play();
            glitter.Stop();
            start = false;
            
        }

        /// <summary>
        /// Each call emits one particle at the given point with a fixed upward-axis velocity; the
        /// special-sphere version uses twice the speed of the plain sphere version.
        /// </summary>
        private void updateSphereParticles(Vector3 where)
        {
            sphereParticles.AddParticle(where, new Vector3(0, 200, 0));
        }

        private void updateSpecialSphereParticles(Vector3 where)
        {
            specialSphereParticles.AddParticle(where, new Vector3(0, 400, 0));
        }

        private void updateStarfishParticles(Vector3 where)
        {
            starfishParticles.AddParticle(where, Vector3.Up * 100);
        }

        /// <summary>
        /// Emits from the fixed point (320, 230), with a 20% chance per call, one smoke and one
        /// bubble particle sharing a sideways drift between -20 and 19.
        /// </summary>
        private void updateVent()
        {
            Vector3 position = new Vector3(320,230, 0);
            if (random.NextDouble() < .2)
            {
                smokePlumeParticles.AddParticle(position, new Vector3(random.Next(-20, 20), -200f, 0));
                bubbleParticles.AddParticle(position, new Vector3(random.Next(-20, 20), -200f, 0));
            }
        }

        private void updateSnow()
        {
            // Drops one snow particle at a random X across the world width and a random Y within
            // one screen height above or below the camera's Y, so snow keeps appearing around the
            // view as it moves.
            Vector3 position = new Vector3(random.Next(0, bounds.Width), random.Next((int)camera.Position.Y - bounds.Height, (int)camera.Position.Y + bounds.Height),  0);
            snowParticles.AddParticle(position, Vector3.Zero);
        }

        private void updateBubbles()
        {
            // While Norman is thrusting, emits a bubble at his position whose velocity (0, 100) is
            // turned by his rotation, so the bubbles trail in the direction his sprite faces.
            if (norman.Thrusting)
            {
                Vector3 position = new Vector3(norman.Position, 0);
                Vector3 velocity = new Vector3(0, 100, 0);
                velocity = Vector3.Transform(velocity, Matrix.CreateRotationZ(norman.Rotation));
                bubbleParticles.AddParticle(position, velocity);
            }
        }

        private void UpdateSmokePlume()
        {
            
            // Emits one still smoke particle at Norman's position per call.
            smokePlumeParticles.AddParticle(new Vector3(norman.Position, 0), Vector3.Zero);
            
        }

        private void UpdateFire()
        {
            // Create a number of burning particles on a circle.
            for (int i = 0; i < 20; i++)
            {
                fireParticles.AddParticle(RandomPointOnCircle(), Vector3.Zero);
            }

            // Create a single exhaust smoke particle for this frame.

            smokePlumeParticles.AddParticle(RandomPointOnCircle(), Vector3.Zero);
        }

        /// <summary>
        /// Returns a point on a circle of radius 30 centred 40 units along Y from the origin; e.g.
        /// angle 0 gives (30, 40, 0).
        /// </summary>
        private Vector3 RandomPointOnCircle()
        {
            const float radius = 30;
            const float height = 40;

            double angle = random.NextDouble() * Math.PI * 2;

            float x = (float)Math.Cos(angle);
            float y = (float)Math.Sin(angle);

            return new Vector3(x * radius, y * radius + height, 0);
        }

        // Update the game world
        public void Update(GameTime gametime)
        {
            // Sampled first so the value published at the end of Update comes from Norman's record
            // as it stood before this frame's move.
            maxHeight = (int)norman.MaxHeight;

            // Fades up by 0.01 per Update until it reaches the setting, e.g. MusicVolume 5 gives
            // 0.5 after 50 Updates, but drops to a lower setting at once.
            if (themeVolume < Settings.MusicVolume / 10f)
            {
                themeVolume += .01f;
                themeVolume = MathHelper.Clamp(themeVolume, 0f, Settings.MusicVolume / 10f);
                playTheme.Volume = themeVolume;
            }
            else if (themeVolume > Settings.MusicVolume / 10f)
            {
                themeVolume = Settings.MusicVolume / 10f;
                playTheme.Volume = themeVolume;
            }

            #region Handle ethereal mode/movement/jumper on/jumper off
            // When familiar mode ends, the first familiar leaves a fading particle moving with its
            // last velocity, the glitter stops, every familiar is dropped and scoring returns to
            // single value.
            if (fishTimer <= 0)
            {
                fishTimer = 0;
                if (familiars.Count > 0)
                {
                    // The velocity is scaled by 100 so that a starfish's per-frame speed shows as
                    // visible drift in the particle system.
                    fadeFish.AddParticle(new Vector3(familiars[0].Position, 0), new Vector3(familiars[0].Velocity * 100, 0));
                }
                if (glitter.State == SoundState.Playing)
                {
                    glitter.Stop();
                }
                familiars.Clear();
                fishMultiply = 1;
            }
            else
            {
                // The glitter sound bends down and fades by 0.001 per frame, down to silence, for
                // as long as familiar mode lasts.
                glitter.Pitch -= .001f;
                glitter.Volume = MathHelper.Clamp(glitter.Volume - .001f, 0, 1);
                // While familiar mode lasts, fishMultiply is 2, so a starfish caught this frame
                // starts doubling scores from the next Update.
                fishTimer--;
                fishMultiply = 2;
            }
            // boostTimer is clamped at zero and boostRate falls back to 0.001 once it expires.
            if (boostTimer <= 0)
            {
                boostTimer = 0;
                boostRate = .001;
            }
            else
            {
                boostTimer--;
            }
            // Runs after the timers but before movement and collisions, so a requested reset takes
            // effect within the same Update.
            if (reset)
            {
                resetWorld();
            }
            if (chain > multMax)
            {
                multMax = chain;
            }

            // After 30 Updates with no hit the chain closes: points are summed and multiplied by
            // the chain length, e.g. hits worth 1, 2 and 3 give (1+2+3)×3 = 18. pitchTimer is not
            // restarted here, so until the next hit this branch runs every Update, with an empty
            // list and a chain of 0, adding nothing.
            if (pitchTimer <= 0)
            {
                pitch = -1;
                int total = 0;
                foreach (int i in chainScores)
                {
                    total += i;
                }
                total *= chain;

                
                if (total > 0)
                {
                    ScoreKeeper.increment(total, Vector2.Zero);
                    
                }
                chainScores.Clear();
                chain = 0;
            }
            else
            {
                // While the chain is open, only the running sum and chain length are shown through
                // ScoreKeeper; nothing is banked until the window closes.
                pitchTimer--;
                int total = 0;
                foreach (int i in chainScores)
                {
                    total += i;
                }
                ScoreKeeper.Current = total;
                ScoreKeeper.Multiplier = chain;
            }

            // The theme bends down by 0.001 per Update while Norman falls (positive Y velocity)
            // and climbs back by 0.01 per Update, capped at 0, once he rises or stops.
            if (norman.Velocity.Y > 0)
            {
                playTheme.Pitch -= .001f;
            }
            else
            {
                if (playTheme.Pitch < 0)
                {
                    playTheme.Pitch += .01f;
                    if (playTheme.Pitch > 0)
                    {
                        playTheme.Pitch = 0;
                    }
                }
            }
            #endregion
            time = gametime;
            
            // Norman moves first so collisions test his new position against objects not yet moved
            // this frame; spawning then refills the world before the emitters and object updates
            // run.
            norman.update(gametime);
            collideNormanWithObjects();
            spawnSpheres();
            updateBubbles();
            updateVent();
            updateSnow();
            // The concrete sphere system refreshes its own settings each Update.
            SphereParticleSystem ss = (SphereParticleSystem)sphereParticles;
            ss.updateSettings();
            foreach (Starfish s in familiars)
            {
                // Each familiar's velocity is set to a tenth of its offset from Norman, so a
                // familiar 200 units away gets speed 20 and slows as it closes in.
                s.Velocity = (norman.Position - s.Position) / 10;
                updateStarfishParticles(new Vector3(s.Position, 0));

                s.update(gametime);
            }
            foreach(Nugget n in nuts)
            {
                n.update();
            }
            foreach (SpecialSphere ss2 in specials)
            {   
                ss2.update();
                    updateSpecialSphereParticles(new Vector3(ss2.Position, 0));
            }
            // Spheres whose Y passes 250 are removed with a burst. i-- keeps the index on the
            // element that slid into the removed slot, so none is skipped.
            for (int i = 0; i < worldObjects.Count; i++)
            {
                Sphere s = (Sphere)worldObjects[i];
                    s.update();
                if (worldObjects[i].Position.Y > 250)
                {
                    updateSphereParticles(new Vector3(worldObjects[i].Position,0));
                    worldObjects.Remove(worldObjects[i]);
                    i--;
                }
            }
            for (int i = 0; i < starFish.Count; i++)
            {
                starFish[i].update(gametime);
                // Starfish are dropped once more than 100 below the camera's Y plus one screen
                // height.
                if (starFish[i].Position.Y > camera.Position.Y + World.bounds.Height + 100)
                {
                    starFish.Remove(starFish[i]);
                    i--;
                }
            }
            for (int i = 0; i < jumpers.Count; i++)
            {
                jumpers[i].update();
                if (jumpers[i].Position.Y > camera.Position.Y + World.bounds.Height + 100)
                {
                    jumpers.Remove(jumpers[i]);
                    i--;
                }
            }

            // Evaluated after all movement and culling so the check sees this frame's final
            // positions; the result is exposed through GameOver.
            over = gameOver();
            ScoreKeeper.MaxHeight = (int)-maxHeight;
            

        }

        /// <summary>
        /// Layers back to front: s6 to s2, familiars, loose starfish, jumpers, spheres, special
        /// spheres, nuggets, the prompt, Norman, s1 and then the floating score text.
        /// </summary>
        public void Draw(SpriteBatch spriteBatch)
        {
            Viewport vp = screenManager.GraphicsDevice.Viewport;
            spriteBatch.Draw(s6, backBounds, Color.White);
            spriteBatch.Draw(s5, backBounds, Color.White);
            spriteBatch.Draw(s4, backBounds, Color.White);
            spriteBatch.Draw(s3, backBounds, Color.White);
            spriteBatch.Draw(s2, backBounds, Color.White);

            foreach (Starfish s in familiars)
            {
                s.draw(spriteBatch);
            }
            foreach (Starfish s in starFish)
            {
                s.draw(spriteBatch);
                // Loose starfish emit their sparkle from Draw rather than Update, so the emission
                // rate follows the drawing rate.
                updateStarfishParticles(new Vector3(s.Position, 0));
            }
            foreach (Jumper j in jumpers)
            {
                j.draw(spriteBatch);
            }
            foreach (WorldObject ob in worldObjects)
            {
                ob.draw(spriteBatch);
            }
            foreach (SpecialSphere s in specials)
            {
                s.draw(spriteBatch);
            }
            foreach (Nugget n in nuts)
            {
                n.draw(spriteBatch);
            }
            
            
            // The prompt fades in by 0.025 per draw while the run has not started and no score box
            // is up, and fades out twice as fast otherwise.
            if (!start && !ScoreKeeper.Box)
            {
                aAlpha += .025f;

                aAlpha = MathHelper.Clamp(aAlpha, 0, .75f);
            }
            else
            {
                aAlpha -= .05f;
                aAlpha = MathHelper.Clamp(aAlpha, 0, .75f);
            }
            Color shade = new Color(1f, 1f, 1f, aAlpha);
            // Centred horizontally at 60% of the viewport height, with its origin at the texture's
            // centre.
            spriteBatch.Draw(pressA, new Vector2(vp.Width / 2, vp.Height * .6f), null, shade, 0, new Vector2(pressA.Width / 2, pressA.Height / 2), 1f, SpriteEffects.None, 0);  

            norman.draw(spriteBatch);

            // Drawn after Norman so this foreground layer covers him.
            spriteBatch.Draw(s1, backBounds, Color.White);

            // Each score particle is drawn once and then removed when its Life is spent; stepping
            // i back keeps the next one from being skipped.
            for (int i = 0; i < particles.Count; i++)
            {
                particles[i].draw(spriteBatch, scoreFont);

                if (particles[i].Life <= 0)
                {
                    particles.RemoveAt(i);
                    i--;
                }
                
            }
            // Compute a view matrix that will orient the entire model towards the camera.
            Matrix viewMatrix = Matrix.CreateScale(-1, -1, 1) * Matrix.CreateTranslation(640 + World.worldCamera.Position.X, 360 + World.worldCamera.Position.Y, 0) * Matrix.CreateRotationY(MathHelper.ToRadians(0)) * Matrix.CreateRotationX(MathHelper.ToRadians(0)) * Matrix.CreateLookAt(new Vector3(0, 0, -200f), new Vector3(0, 0, 0), Vector3.Up);

            // Compute an orthographic projection matrix.

            Matrix projection = Matrix.CreateOrthographic(1280, 720, 0, 1000);

            // The particle systems take the view and orthographic projection built here from the
            // camera position, offset by half of a 1280 by 720 screen, so their particles track
            // the same view as the sprites.
            explosionParticles.SetCamera(viewMatrix, projection);
            explosionSmokeParticles.SetCamera(viewMatrix, projection);
            projectileTrailParticles.SetCamera(viewMatrix, projection);
            smokePlumeParticles.SetCamera(viewMatrix, projection);
            fireParticles.SetCamera(viewMatrix, projection);
            bubbleParticles.SetCamera(viewMatrix, projection);
            snowParticles.SetCamera(viewMatrix, projection);
            sphereParticles.SetCamera(viewMatrix, projection);
            specialSphereParticles.SetCamera(viewMatrix, projection);
            starfishParticles.SetCamera(viewMatrix, projection);
            redMistParticles.SetCamera(viewMatrix, projection);
            fadeFish.SetCamera(viewMatrix, projection);
        }

        public void drawNorman(SpriteBatch spriteBatch)
        {
            norman.draw(spriteBatch);
        }

        /// <summary>
        /// Tops up spheres and rolls a chance each call for a starfish, jumper, special sphere and
        /// nugget; every new object is placed at or above the camera's current view.
        /// </summary>
        private void spawnSpheres()
        {
            // At most 25 spheres exist at once; below that cap at most one new sphere is tried per
            // call.
            if (worldObjects.Count < 25)
            {
                
                bool cond = false;
                // A random X within one world width of the camera's X, at the next free row
                // startY.
                Vector2 pos = new Vector2(camera.Position.X + bounds.Width *(float)random.NextDouble(), startY);
                foreach (WorldObject b in worldObjects)
                {
                    BoundingSphere bound = b.SphereBound;

                    float d = Math.Abs(bound.Center.X - pos.X);
                    
                    // The candidate is rejected if any sphere's centre is within 1.65 radii
                    // horizontally, e.g. under 33 units for a radius of 20; a rejected try leaves
                    // startY unchanged and is retried on the next call.
                    if (d < 1.5 * bound.Radius * 1.1)
                    {
                        cond = true;
                    }
                }
                if (!cond)
                {
                    Sphere s = new Sphere(pos, random);
                    // New spheres inherit the current multiplier as a speed factor, so spheres
                    // spawned late in a long run move faster.
                    s.Velocity *= multiplier;

                    worldObjects.Add(s);


                    
                    // Each accepted sphere moves the next row up by 150 to 169 units; from -100
                    // the second row lands between -250 and -269.
                    startY -= random.Next(150, 170);
                }
            }
            //0.1 perc chance per frame for starfish to spawn with max of 1
            if (random.NextDouble() < .001 && starFish.Count < 1 && familiars.Count < 1)
            {
                // The starfish appears at a random X, anywhere from the camera's Y up to one
                // screen height above it.
                starFish.Add(new Starfish(new Vector2((float)random.NextDouble() * bounds.Width, camera.Position.Y - (float)random.NextDouble() * bounds.Height)));
            }

            // 1% chance per call while fewer than 3 jumpers exist.
            if (random.NextDouble() < .01 && jumpers.Count < 3)
            {
                // Placed between one and two screen heights above the camera's Y, so it is out of
                // view when it appears.
                Vector2 pos = new Vector2((float)random.NextDouble() * bounds.Width, camera.Position.Y - bounds.Height - (float)random.NextDouble() * bounds.Height);

                bool isClose = false;
                foreach (Jumper j in jumpers)
                {
                    Vector2 comp = j.Position;

                    float d = Vector2.Distance(comp, pos);
                    // A spot within 400 units of an existing jumper is skipped for this call,
                    // which keeps jumpers spread apart.
                    if (d < 400)
                    {
                        isClose = true;
                    }
                }

                if (!isClose)
                {
                    jumpers.Add(new Jumper(pos, content.Load<Texture2D>("jumper\\jumperglow"), content.Load<Texture2D>("jumper\\jumperdead"), random.Next(chainMin + 5, chainMax) / 10.0f));
                }
            }
            // Special spheres and nuggets each have a 0.5% chance per call, at most one of each at
            // a time, appearing one screen height above the camera's Y.
            if (random.NextDouble() < .005 && specials.Count < 1)
            {
                specials.Add(new SpecialSphere(new Vector2((float)random.NextDouble() * bounds.Width, camera.Position.Y - bounds.Height), random));
            }
            if (random.NextDouble() < .005 && nuts.Count < 1)
            {
                nuts.Add(new Nugget(new Vector2((float)random.NextDouble() * bounds.Width, camera.Position.Y - bounds.Height), random));
            }
        }

        /// <summary>
        /// Tests Norman against each kind of object, updating score, chain, sound and particles,
        /// then publishes the run counters to ScoreKeeper.
        /// </summary>
        private void collideNormanWithObjects()
        {
            for (int i = 0; i < worldObjects.Count; i++)
            {

                // A sphere more than one radius below the camera's Y plus one screen height is
                // dropped unscored, and the else-if keeps a culled sphere from also being scored.
                if (worldObjects[i].Position.Y > camera.Position.Y + bounds.Height + worldObjects[i].SphereBound.Radius)
                {
                    worldObjects.Remove(worldObjects[i]);
                    i--;
                }
                else if (worldObjects[i].SphereBound.Intersects(norman.BoxBound))
                {
                    // A hit is worth multiplier × fishMultiply, e.g. multiplier 3 with a familiar
                    // active gives +6; raising multiplier afterwards makes the next pickup worth
                    // one step more.
                    norman.doPulse();
                    Vector2 center = new Vector2();
                    norman.bounce();
                    particles.Add(new ScoreParticle("+" + multiplier * fishMultiply, norman.Position));
                    chainScores.Add(multiplier * fishMultiply);
                    multiplier++;

                    updateSphereParticles(new Vector3(worldObjects[i].Position,0));
                    const int size = 25;
                    
                    // Spreads 25 bubble particles on the sphere's rim, each moving outward along
                    // its own direction at a speed equal to the radius.
                    for (int j = 0; j < size; j++)
                    {
                        

                        
                        // random.Next(-5, 5) can return 0 for both values. That zero vector is not
                        // normalized, which would give NaN, so its particle starts at the centre
                        // and stays still.
                        float xpos = random.Next(-5, 5);
                        float ypos = random.Next(-5, 5);
                        center.X = xpos;
                        center.Y = ypos;
                        if (xpos != 0 || ypos != 0)
                            center.Normalize();
                        center *= worldObjects[i].SphereBound.Radius;
                        bubbleParticles.AddParticle(new Vector3(worldObjects[i].Position + center, 0), new Vector3(center,0));
                            
                    }
                    

                    // The sound plays at the current pitch before it rises by pitchMod, so a chain
                    // climbs in tone: -1, -0.85, -0.7 and on.
                    hitSound.Play(Settings.Volume / 10f, pitch, 0, false);
                    pitch += pitchMod;
                    // Restarting the window here keeps the chain open for another 30 Updates.
                    pitchTimer = pitchTime;

                    numSpheres++;
                    chain++;

                    worldObjects.Remove(worldObjects[i]);
                    i--;
                }
            }
            

            // Catching a starfish bounces Norman, moves the starfish into familiars, restarts the
            // glitter at full setting volume and sets fishTimer to 420. It adds to the chain but
            // puts no points into chainScores.
            for (int i = 0; i < starFish.Count; i++)
            {
                BoundingBox bi = norman.BoxBound;
                if (bi.Intersects(starFish[i].BoxBound))
                {
                    norman.bounce();
                    updateStarfishParticles(new Vector3(starFish[i].Position, 0));
                    familiars.Add(starFish[i]);
                    glitter.Pitch = 0;
                    glitter.Volume = Settings.Volume / 10f;
                    glitter.Play();
                    fishTimer = fishMax;
                    starFish.Remove(starFish[i]);
                    i--;

                    hitSound.Play(Settings.Volume / 10f, pitch, 0, false);
                    pitch += pitchMod;
                    pitchTimer = pitchTime;
                    
                    numFish++;
                    chain ++;
                }
                
            }
            // Jumpers whose Y is above -300 (nearer the ground than 300 units) are killed every
            // pass, so only jumpers higher than that line can still give a boost.
            for (int i = 0; i < jumpers.Count; i++)
            {
                if (jumpers[i].Position.Y > -300)
                {
                    jumpers[i].death();
                }
                BoundingBox bi = norman.BoxBound;
                if (bi.Intersects(jumpers[i].Box))
                {
                    // The hit sound only plays while Norman is above the ground line, and it plays
                    // for dead jumpers too.
                    if (norman.Position.Y < World.Ground)
                    {
                        hitSound.Play(Settings.Volume / 10f, pitch, 0, false);
                        pitch += pitchMod;
                        pitchTimer = pitchTime;
                    }
                    // Only a live jumper counts toward the chain and boosts Norman by its scale;
                    // the death() call that follows means each jumper can boost only once.
                    if (jumpers[i].Alive)
                    {
                        numJumpers++;
                        chain++;
                        norman.boost(jumpers[i].Scale);
                    }
                    jumpers[i].death();
                }
            }
            for (int i = 0; i < specials.Count; i++)
            {
                // Special spheres are culled below the view like spheres, and also once they climb
                // more than two screen heights plus a radius above the camera's Y.
                if (specials[i].Position.Y > camera.Position.Y + bounds.Height + specials[i].SphereBound.Radius)
                { 
                    specials.Remove(specials[i]);
                    i--;
                }
                else
                {
                    BoundingBox bi = norman.BoxBound;
                if (bi.Intersects(specials[i].SphereBound))
                {
                    norman.bounce();
                    // The floating text and the stored score both include the familiar doubling.
                    particles.Add(new ScoreParticle("+" + multiplier * 25 * fishMultiply, norman.Position));
                    // Worth 25 times a sphere, e.g. multiplier 4 with a familiar active stores 4 ×
                    // 25 × 2 = 200.
                    chainScores.Add(multiplier * 25 * fishMultiply);
                    multiplier++;

                    const int size = 15;
                    Vector2 center = new Vector2();
                    for (int j = 0; j < size; j++)
                    {



                        float xpos = random.Next(-5, 5);
                        float ypos = random.Next(-5, 5);
                        center.X = xpos;
                        center.Y = ypos;
                        if (xpos != 0 || ypos != 0)
                            center.Normalize();
                        center *= specials[i].SphereBound.Radius;
                        redMistParticles.AddParticle(new Vector3(specials[i].Position + center, 0), new Vector3(center, 0));

                    }
                    specials.Remove(specials[i]);
                    i--;
                    // Always plays at pitch 0, though the shared pitch still rises and the chain
                    // window restarts as for other hits.
                    redHitSound.Play(Settings.Volume / 10f, 0f, 0, false);
                    pitch += pitchMod;
                    pitchTimer = pitchTime;
                    numElusives++;
                    chain++;
                }
                else if (specials[i].Position.Y < camera.Position.Y - bounds.Height * 2 - specials[i].SphereBound.Radius)
                {
                    specials.Remove(specials[i]);
                    i--;
                }
                }
                
            }
            // Nuggets pay multiplier points to the score at once instead of waiting in
            // chainScores, but still raise multiplier and extend the chain.
            for(int i = 0; i < nuts.Count; i++)
            {
                if (nuts[i].Position.Y > camera.Position.Y + bounds.Height + nuts[i].SphereBound.Radius)
                {
                    nuts.Remove(nuts[i]);
                    i--;
                }
                else if (norman.BoxBound.Intersects(nuts[i].SphereBound))
                {
                    norman.bounce();

                    ScoreKeeper.increment(multiplier, norman.Position);
                    particles.Add(new ScoreParticle("+" + multiplier, norman.Position));
                    multiplier++;
                    const int size = 15;
                    Vector2 center = new Vector2();
                    for (int j = 0; j < size; j++)
                    {



                        float xpos = random.Next(-5, 5);
                        float ypos = random.Next(-5, 5);
                        center.X = xpos;
                        center.Y = ypos;
                        center.Normalize();
                        center *= nuts[i].SphereBound.Radius;

                    }

                    // boostMax is 1, so boostRate stays at 2 for one Update before the countdown
                    // returns it to 0.001.
                    boostTimer = boostMax;
                    boostRate = 2;
                    nuts.Remove(nuts[i]);
                    i--;
                    hitSound.Play(Settings.Volume / 10f, pitch, 0, false);
                    pitch += pitchMod;
                    pitchTimer = pitchTime;
                    chain++;
                }
            }

            // Counters are pushed to ScoreKeeper after every collision pass so its display follows
            // the latest hits.
            ScoreKeeper.Chain = chain;
            ScoreKeeper.Elusives = numElusives;
            ScoreKeeper.Spheres = numSpheres;
            ScoreKeeper.Fish = numFish;
            ScoreKeeper.Jumpers = numJumpers;
            ScoreKeeper.MaxMult = multMax;
        }

        public static Vector2 Gravity
        {
            get { return gravity; }
        }

        public static float Ground
        {
            get { return groundHeight; }
        }

        public static Camera worldCamera
        {
            get { return camera; }
        }

        /// <summary>
        /// Horizontal limits at 10% and 90% of the world width, e.g. (128, 1152) for a width of
        /// 1280.
        /// </summary>
        public static Vector2 Sides
        {
            get { return new Vector2(.1f * bounds.Width, .9f * bounds.Width); } 
        }

        public static Vector2 Bounds
        {
            get { return new Vector2(bounds.Width, bounds.Height); }
        }

        /// <summary>
        /// Starts a new run in the same World: a new random source, starfish, special spheres,
        /// jumpers and familiars cleared, a new sphere particle system, a cleared score and the
        /// multiplier back at 1.
        /// </summary>
        public void resetWorld()
        {
            random = new Random();
            for (int i = 0; i < worldObjects.Count; i++)
            {

                // Removes spheres whose Y is more than two radii less than the camera's Y; the
                // rest are kept.
                if (worldObjects[i].Position.Y < camera.Position.Y - worldObjects[i].SphereBound.Radius * 2)
                {
                    worldObjects.Remove(worldObjects[i]);
                    i--;
                }
            }
            starFish.Clear();
            specials.Clear();
            jumpers.Clear();
            familiars.Clear();

            
            
            // The old sphere system is removed from the game's components before the new one is
            // added, so only one instance updates and draws.
            screenManager.Game.Components.Remove(sphereParticles);
            sphereParticles = new SphereParticleSystem(screenManager.Game, content);
            screenManager.Game.Components.Add(sphereParticles);

            spawnSpheres();
            ScoreKeeper.resetScore();


            startY = -100;

            start = false;
            multiplier = 1;
            
            pitchTimer = pitchTime;
            // After a reset, pitch starts at 0 and climbs by 0.1 per hit instead of the
            // constructor's -1 and 0.15.
            pitchMod = .1f;
            pitch = 0;
            reset = false;
        }

        /// <summary>
        /// Setting this also zeroes the per-run counters that collideNormanWithObjects publishes
        /// and that gameOver reads.
        /// </summary>
        public static bool Start
        {
            set 
            { 
                start = value;
                numSpheres = 0;
                numElusives = 0;
                maxHeight = 0;
                numFish = 0;
                multMax = 1;
                numJumpers = 0;
                
            }
        }

        /// <summary>
        /// Pauses the theme, and the glitter only if it is playing, so startMusic can tell a paused
        /// glitter apart from a stopped one.
        /// </summary>
        public static void stopMusic()
        {
            playTheme.Pause();
            if (glitter.State == SoundState.Playing)
            {
                glitter.Pause();
            }
        }

        public static void startMusic()
        {
            // Playing a paused instance resumes it, so the glitter only comes back if stopMusic
            // paused it.
            playTheme.Resume();
            if (glitter.State == SoundState.Paused)
            {
                glitter.Play();
            }
        }

        public float normanSpeed()
        {
            // Speed as the length of Norman's velocity vector, whatever its direction.
            return norman.Velocity.Length();
        }

        public float normanHeight()
        {
            // Negated because Y grows downward, so climbing gives a larger positive height.
            return -norman.Position.Y;
        }

        public void unload()
        {
            // Releases every asset this World's ContentManager loaded, including the sounds that
            // playTheme and glitter were created from.
            content.Unload();
        }
        public void fakeScores()
        {
            scores.Fake = true;
        }

        /// <summary>
        /// Not over until something has scored. After that it is over once every sphere, jumper,
        /// special sphere and loose starfish lies wholly above Norman's top edge, because each loop
        /// returns false as soon as one object reaches below it.
        /// </summary>
        private bool gameOver()
        {
            if (ScoreKeeper.Score == 0 &&
                numSpheres == 0 &&
                numElusives == 0)
            {
                return false;
            }
            foreach (Sphere s in worldObjects)
            {
                if (s.SphereBound.Center.Y + s.SphereBound.Radius > norman.BoxBound.Min.Y)
                {
                    return false;
                }
            }
            foreach (Jumper j in jumpers)
            {
                if (j.Box.Max.Y > norman.BoxBound.Min.Y)
                {
                    return false;
                }
            }
            foreach (SpecialSphere ss in specials)
            {
                if (ss.SphereBound.Center.Y + ss.SphereBound.Radius > norman.BoxBound.Min.Y)
                {
                    return false;
                }
            }
            foreach (Starfish sf in starFish)
            {
                if (sf.BoxBound.Max.Y > norman.BoxBound.Min.Y)
                {
                    return false;
                }
            }
            return true;
        }
        public static bool GameOver
        {
            get { return over; }
        }

        /// <summary>
        /// Takes all twelve particle systems and the score component out of the game's components;
        /// the World keeps its references to them.
        /// </summary>
        public void killParticles()
        {
            screenManager.Game.Components.Remove(explosionParticles);
            screenManager.Game.Components.Remove(explosionSmokeParticles);
            screenManager.Game.Components.Remove(projectileTrailParticles);
            screenManager.Game.Components.Remove(smokePlumeParticles);
            screenManager.Game.Components.Remove(fireParticles);
            screenManager.Game.Components.Remove(bubbleParticles);
            screenManager.Game.Components.Remove(snowParticles);
            screenManager.Game.Components.Remove(sphereParticles);
            screenManager.Game.Components.Remove(specialSphereParticles);
            screenManager.Game.Components.Remove(starfishParticles);
            screenManager.Game.Components.Remove(redMistParticles);
            screenManager.Game.Components.Remove(fadeFish);
            screenManager.Game.Components.Remove(scores);
        }

        /// <summary>
        /// Throws on a null input; ControllingPlayer must have a value, since reading Value of an
        /// empty nullable throws.
        /// </summary>
        public void HandleInput(InputState input, PlayerIndex? ControllingPlayer)
        {
            if (input == null)
                throw new ArgumentNullException("input");

            int playerIndex = (int)ControllingPlayer.Value;

            KeyboardState keyboardState = input.CurrentKeyboardStates[playerIndex];
            GamePadState gamePadState = input.CurrentGamePadStates[playerIndex];
            // The mouse state is stored on Norman's static member before Norman handles the rest
            // of the input.
            Norman.Mouse = Mouse.GetState();
            norman.HandleInput(input, ControllingPlayer);
        }

        public static bool IgnoreInput
        {
            set { ignoreInput = value; }
        }

        

        /// <summary>
        /// Lets the score component show real scores from now on; fakeScores sets Fake back to
        /// true.
        /// </summary>
        public void showScores()
        {
            scores.Fake = false;
        }

        /// <summary>
        /// The reset does not happen when this is set; it waits for the start of the next Update.
        /// </summary>
        public static bool Reset
        {
            set { reset = value; }
        }
    }
}
