using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace NormansLeap
{
    /// <summary>
    /// Bubbles behind the thrusting hero and around burst spheres; they float up as they go.
    /// </summary>
    class BubbleParticleSystem : ParticleSystem
    {
        public BubbleParticleSystem(Game game, ContentManager content)
            : base(game, content)
        { }


        protected override void InitializeSettings(ParticleSettings settings)
        {
            settings.TextureName = "bubble";

            settings.MaxParticles = 1000;

            settings.Duration = TimeSpan.FromSeconds(3);

            settings.DurationRandomness = 1;

            settings.MinHorizontalVelocity = 0;
            settings.MaxHorizontalVelocity = 10;

            settings.MinVerticalVelocity = -20;
            settings.MaxVerticalVelocity = -10;

            // Bubbles float up: up is negative Y.
            settings.Gravity = new Vector3(0, -30, 0);

            // The push they were given dies down to half.
            settings.EndVelocity = 0.5f;

            settings.MinColor = Color.LightBlue;
            settings.MaxColor = Color.White;

            settings.MinStartSize = 5;
            settings.MaxStartSize = 10;

            settings.MinEndSize = 10;
            settings.MaxEndSize = 20;
        }
    }
}
