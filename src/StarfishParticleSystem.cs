/*
 * Fills in the base particle system's settings for small, spinning, yellow-to-white sparks that
 * live about a second each, with up to 800 on screen at a time, drawn with additive blending.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace NormansLeap
{
    /// <summary>
    /// Glitter that sparkles about a starfish and about the familiars that follow the hero.
    /// </summary>
    class StarfishParticleSystem : ParticleSystem
    {
        public StarfishParticleSystem(Game game, ContentManager content)
            : base(game, content)
        { }


        protected override void InitializeSettings(ParticleSettings settings)
        {
            settings.TextureName = "glitter";

            settings.MaxParticles = 800;

            settings.Duration = TimeSpan.FromSeconds(1);

            settings.DurationRandomness = 1;

            settings.MinHorizontalVelocity = 10;
            settings.MaxHorizontalVelocity = 40;

            settings.MinVerticalVelocity = -40;
            settings.MaxVerticalVelocity = 40;

            // As with the red mist, an end velocity of 0 brings each spark to a stop by the end of
            // its life.
            settings.EndVelocity = 0;

            settings.MinColor = Color.Yellow;
            settings.MaxColor = Color.White;

            settings.MinRotateSpeed = -2;
            settings.MaxRotateSpeed = 2;

            // Sparks shrink away to nothing.
            settings.MinStartSize = 4;
            settings.MaxStartSize = 8;

            settings.MinEndSize = 0;
            settings.MaxEndSize = 2;

            // Use additive blending.
            settings.SourceBlend = Blend.SourceAlpha;
            // The destination keeps full weight, so each spark adds its colour, scaled by its
            // alpha, to what is already drawn; overlapping sparks only brighten.
            settings.DestinationBlend = Blend.One;
        }
    }
}
