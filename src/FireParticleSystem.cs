/*
 * Fills in the fire system's settings, which ParticleSystem.Initialize reads once before it sizes
 * its particle ring; LoadContent then loads the texture named here.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace NormansLeap
{
    /// <summary>
    /// Flickering flames, drawn additively so that overlapping particles glow.
    /// </summary>
    class FireParticleSystem : ParticleSystem
    {
        public FireParticleSystem(Game game, ContentManager content)
            : base(game, content)
        { }


        protected override void InitializeSettings(ParticleSettings settings)
        {
            settings.TextureName = "fire";

            // This is the size of the ring: once 2400 flames are alive, AddParticle drops new ones
            // until Update retires the oldest.
            settings.MaxParticles = 2400;

            settings.Duration = TimeSpan.FromSeconds(2);

            // With randomness 1 and a 2 second Duration, a flame may last anywhere from nothing up
            // to 2 seconds.
            settings.DurationRandomness = 1;

            // AddParticle picks a speed between 0 and 15 and gives it a random sign, so flames
            // spread up to 15 to either side.
            settings.MinHorizontalVelocity = 0;
            settings.MaxHorizontalVelocity = 15;

            settings.MinVerticalVelocity = -10;
            settings.MaxVerticalVelocity = 10;

            // Flames rise: up is negative Y.
            settings.Gravity = new Vector3(0, -15, 0);

            // Faint colours, since many particles overlap.
            settings.MinColor = new Color(255, 255, 255, 10);
            settings.MaxColor = new Color(255, 255, 255, 40);

            settings.MinStartSize = 5;
            settings.MaxStartSize = 10;

            settings.MinEndSize = 10;
            settings.MaxEndSize = 40;

            // Use additive blending.
            settings.SourceBlend = Blend.SourceAlpha;
            settings.DestinationBlend = Blend.One;
        }
    }
}
