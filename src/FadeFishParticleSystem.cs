using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace NormansLeap
{
    /// <summary>
    /// A familiar leaving: the starfish drifts off, spinning, and shrinks away.
    /// </summary>
    class FadeFishParticleSystem : ParticleSystem
    {
        public FadeFishParticleSystem(Game game, ContentManager content)
            : base(game, content)
        { }


        protected override void InitializeSettings(ParticleSettings settings)
        {
            settings.TextureName = "Critters\\starfish";

            settings.MaxParticles = 10;

            settings.Duration = TimeSpan.FromSeconds(2);

            settings.EndVelocity = 0;

            settings.MinRotateSpeed = -2;
            settings.MaxRotateSpeed = 2;

            // Starts at the size a starfish is drawn at (0.2 of its texture).
            settings.MinStartSize = 40;
            settings.MaxStartSize = 40;

            settings.MinEndSize = 0;
            settings.MaxEndSize = 0;
        }
    }
}
