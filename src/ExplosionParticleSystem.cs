/*
 * Configures a particle system for gray explosion smoke. It allows up to 2400 particles, each
 * starting at size 100, growing to 300–400 and living around two seconds, drawn with additive
 * blending.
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
    /// <summary>
    /// Custom particle system creates an explosion effect when a bomb explodes.
    /// </summary>
    class ExplosionParticleSystem : ParticleSystem
    {
        public ExplosionParticleSystem(Game game, ContentManager content)
            : base(game, content)
        { }


        protected override void InitializeSettings(ParticleSettings settings)
        {
            settings.TextureName = "explosion";

            settings.MaxParticles = 2400;

            settings.Duration = TimeSpan.FromSeconds(2);

            settings.DurationRandomness = 1;

            

            // Horizontal speed is always positive (20 to 30) while vertical speed spreads both
            // ways (-20 to 20), so the cloud drifts to one side.
            settings.MinHorizontalVelocity = 20;
            settings.MaxHorizontalVelocity = 30;

            settings.MinVerticalVelocity = -20;
            settings.MaxVerticalVelocity = 20;

            settings.EndVelocity = 0;

            settings.MinColor = Color.DarkGray;
            settings.MaxColor = Color.Gray;

            settings.MinRotateSpeed = -1;
            settings.MaxRotateSpeed = 1;

            settings.MinStartSize = 100;
            settings.MaxStartSize = 100;

            settings.MinEndSize = 300;
            settings.MaxEndSize = 400;

            // Use additive blending.
            settings.SourceBlend = Blend.SourceAlpha;
            // SourceAlpha with One adds each particle's alpha-weighted colour onto what is already
            // drawn, so overlapping puffs brighten instead of covering each other.
            settings.DestinationBlend = Blend.One;

        }
    }
}
