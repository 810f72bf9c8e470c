using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace NormansLeap
{
    /// <summary>
    /// Keeps a ring of MaxParticles particles and draws them as point sprites through the particle
    /// effect, which moves, sizes and fades each one from its birth time. Subclasses fill the
    /// settings in InitializeSettings.
    /// </summary>
    abstract class ParticleSystem : DrawableGameComponent
    {
        #region Fields

        protected ParticleSettings settings = new ParticleSettings();

        ContentManager content;
        Effect particleEffect;
        Texture2D texture;
        VertexDeclaration vertexDeclaration;

        // The live particles run from firstActiveParticle for activeParticles places, wrapping
        // round the end of the array.
        ParticleVertex[] particles;
        int firstActiveParticle;
        int activeParticles;

        float currentTime;
        Matrix view = Matrix.Identity, projection = Matrix.Identity;

        static Random random = new Random();

        #endregion

        #region Initialization

        protected ParticleSystem(Game game, ContentManager content)
            : base(game)
        {
            this.content = content;
        }

        public override void Initialize()
        {
            InitializeSettings(settings);
            particles = new ParticleVertex[settings.MaxParticles];
            base.Initialize();
        }

        protected abstract void InitializeSettings(ParticleSettings settings);

        protected override void LoadContent()
        {
            texture = content.Load<Texture2D>(settings.TextureName);
            particleEffect = content.Load<Effect>("ParticleEffect");
            vertexDeclaration = new VertexDeclaration(GraphicsDevice, ParticleVertex.VertexElements);
        }

        #endregion

        #region Update and Draw

        /// <summary>
        /// Advances the time and retires the particles older than Duration.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            currentTime += (float)gameTime.ElapsedGameTime.TotalSeconds;

            while (activeParticles > 0 &&
                   currentTime - particles[firstActiveParticle].Time >= settings.Duration.TotalSeconds)
            {
                firstActiveParticle = (firstActiveParticle + 1) % particles.Length;
                activeParticles--;
            }
        }

        public override void Draw(GameTime gameTime)
        {
            if (activeParticles == 0)
                return;

            GraphicsDevice device = GraphicsDevice;
            EffectParameterCollection parameters = particleEffect.Parameters;
            parameters["View"].SetValue(view);
            parameters["Projection"].SetValue(projection);
            parameters["CurrentTime"].SetValue(currentTime);
            parameters["Duration"].SetValue((float)settings.Duration.TotalSeconds);
            parameters["DurationRandomness"].SetValue(settings.DurationRandomness);
            parameters["Gravity"].SetValue(settings.Gravity);
            parameters["EndVelocity"].SetValue(settings.EndVelocity);
            parameters["MinColor"].SetValue(settings.MinColor.ToVector4());
            parameters["MaxColor"].SetValue(settings.MaxColor.ToVector4());
            parameters["RotateSpeed"].SetValue(new Vector2(settings.MinRotateSpeed, settings.MaxRotateSpeed));
            parameters["StartSize"].SetValue(new Vector2(settings.MinStartSize, settings.MaxStartSize));
            parameters["EndSize"].SetValue(new Vector2(settings.MinEndSize, settings.MaxEndSize));
            parameters["Texture"].SetValue(texture);

            device.RenderState.PointSpriteEnable = true;
            device.RenderState.AlphaBlendEnable = true;
            device.RenderState.SourceBlend = settings.SourceBlend;
            device.RenderState.DestinationBlend = settings.DestinationBlend;
            device.VertexDeclaration = vertexDeclaration;

            // A ring that wraps is drawn in two runs: to the end of the array, then from its start.
            int firstRun = Math.Min(activeParticles, particles.Length - firstActiveParticle);

            particleEffect.Begin();
            foreach (EffectPass pass in particleEffect.CurrentTechnique.Passes)
            {
                pass.Begin();
                device.DrawUserPrimitives(PrimitiveType.PointList, particles, firstActiveParticle, firstRun);
                if (firstRun < activeParticles)
                    device.DrawUserPrimitives(PrimitiveType.PointList, particles, 0, activeParticles - firstRun);
                pass.End();
            }
            particleEffect.End();

            device.RenderState.PointSpriteEnable = false;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Adds one particle; when the ring is full the new one is dropped.
        /// </summary>
        public void AddParticle(Vector3 position, Vector3 velocity)
        {
            if (activeParticles == particles.Length)
                return;

            velocity *= settings.EmitterVelocitySensitivity;

            // A random sideways push to either side, and a random vertical one.
            float horizontalVelocity = MathHelper.Lerp(settings.MinHorizontalVelocity,
                                                       settings.MaxHorizontalVelocity,
                                                       (float)random.NextDouble());
            velocity.X += horizontalVelocity * (random.Next(2) == 0 ? -1 : 1);
            velocity.Y += MathHelper.Lerp(settings.MinVerticalVelocity,
                                          settings.MaxVerticalVelocity,
                                          (float)random.NextDouble());

            int index = (firstActiveParticle + activeParticles) % particles.Length;
            particles[index].Position = position;
            particles[index].Velocity = velocity;
            // The seed the effect uses to pick the colour, rotation and size of this particle.
            particles[index].Random = new Color((byte)random.Next(255), (byte)random.Next(255),
                                                (byte)random.Next(255), (byte)random.Next(255));
            particles[index].Time = currentTime;
            activeParticles++;
        }

        /// <summary>
        /// Keeps the camera that Draw hands to the effect.
        /// </summary>
        public void SetCamera(Matrix view, Matrix projection)
        {
            this.view = view;
            this.projection = projection;
        }

        #endregion
    }
}
