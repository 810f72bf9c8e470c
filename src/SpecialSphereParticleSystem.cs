using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace NormansLeap
{
    /// <summary>
    /// The red trail that a rising red bubble leaves behind it.
    /// </summary>
    class SpecialSphereParticleSystem : ParticleSystem
    {
        public SpecialSphereParticleSystem(Game game, ContentManager content)
            : base(game, content)
        { }


        protected override void InitializeSettings(ParticleSettings settings)
        {
            settings.TextureName = "bubble";

            settings.MaxParticles = 600;

            settings.Duration = TimeSpan.FromSeconds(1.5);

            // The bubble rises fast; only a quarter of the downward push it gives is kept, so the
            // trail hangs just below it.
            settings.EmitterVelocitySensitivity = 0.25f;

            settings.MinHorizontalVelocity = 0;
            settings.MaxHorizontalVelocity = 10;

            settings.EndVelocity = 0;

            settings.MinColor = Color.DarkRed;
            settings.MaxColor = Color.Red;

            settings.MinStartSize = 10;
            settings.MaxStartSize = 20;

            settings.MinEndSize = 2;
            settings.MaxEndSize = 5;
        }
    }
}
