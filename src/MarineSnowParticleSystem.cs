using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;

namespace NormansLeap
{
    /// <summary>
    /// Custom particle system for slowly drifting marine snow.
    /// </summary>
    class MarineSnowParticleSystem : ParticleSystem
    {
        public MarineSnowParticleSystem(Game game, ContentManager content) : base(game, content) { }


        /// <summary>
        /// Sets up the default settings that give the marine snow its shape and feel.
        /// </summary>
        protected override void InitializeSettings(ParticleSettings settings)
        {
            settings.TextureName = "marinesnow";

            // At most 2000 particles are alive at once. Each lives 4 seconds, which bounds how
            // many can be emitted per second.
            settings.MaxParticles = 2000;

            settings.Duration = TimeSpan.FromSeconds(4);
            settings.MinHorizontalVelocity = 0;
            settings.MaxHorizontalVelocity = 15;
            settings.MinVerticalVelocity = 10;
            settings.MaxVerticalVelocity = 20;

            // The Gravity parameter acts as the drift of the snow.
            settings.Gravity = new Vector3(-20, -5, 0);
            // EndVelocity scales velocity over a particle's lifetime, so a flake slows to three
            // quarters of its starting speed.
            settings.EndVelocity = 0.75f;

            settings.MinRotateSpeed = 0;
            // Rotation is fixed at zero, so flakes never spin.
            settings.MaxRotateSpeed = 0;

            settings.MinStartSize = 10;
            settings.MaxStartSize = 15;

            // End sizes are larger than start sizes, so flakes grow by roughly double as they
            // drift.
            settings.MinEndSize = 20;
            settings.MaxEndSize = 30;
        }
    }
}
