/*
 * Configures a smoke-trail particle system. It allows up to 1000 small particles that live about
 * three seconds and barely move on their own, each tinted between an opaque blue-gray and a
 * half-transparent white and growing from 2–4 to 5–15 in size.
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
    /// Custom particle system creates an interesting ribbon smoke trail that follows
    /// behind the projectile fired by either the player or the enemies.
    /// </summary>
    class ProjectileTrailParticleSystem : ParticleSystem
    {
        public ProjectileTrailParticleSystem(Game game, ContentManager content)
            : base(game, content)
        { }


        protected override void InitializeSettings(ParticleSettings settings)
        {
            settings.TextureName = "smoke";

            settings.MaxParticles = 1000;

            settings.Duration = TimeSpan.FromSeconds(3);

            settings.DurationRandomness = 1.5f;
            // Each particle takes a tenth of the emitter's velocity, so the trail lags behind the
            // moving projectile instead of keeping pace with it.
            settings.EmitterVelocitySensitivity = 0.1f;

            settings.MinHorizontalVelocity = 0;
            settings.MaxHorizontalVelocity = 1;

            settings.MinVerticalVelocity = -1;
            settings.MaxVerticalVelocity = 1;

            settings.MinColor = new Color(64, 96, 128, 255);
            settings.MaxColor = new Color(255, 255, 255, 128);

            // A fast random spin of up to 4 either way makes the ribbon look turbulent.
            settings.MinRotateSpeed = -4;
            settings.MaxRotateSpeed = 4;

            settings.MinStartSize = 2;
            settings.MaxStartSize = 4;

            settings.MinEndSize = 5;
            settings.MaxEndSize = 15;

        }
    }
}
