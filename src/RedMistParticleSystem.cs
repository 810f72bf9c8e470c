using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace NormansLeap
{
    /// <summary>
    /// The red mist left where a red bubble bursts.
    /// </summary>
    class RedMistParticleSystem : ParticleSystem
    {
        public RedMistParticleSystem(Game game, ContentManager content)
            : base(game, content)
        { }


        protected override void InitializeSettings(ParticleSettings settings)
        {
            settings.TextureName = "smoke";

            settings.MaxParticles = 300;

            settings.Duration = TimeSpan.FromSeconds(2);

            settings.MinHorizontalVelocity = 0;
            settings.MaxHorizontalVelocity = 20;

            settings.MinVerticalVelocity = -20;
            settings.MaxVerticalVelocity = 20;

            // The burst slows to a stop and the mist spreads out where it is.
            settings.EndVelocity = 0;

            settings.MinColor = Color.DarkRed;
            settings.MaxColor = Color.Red;

            settings.MinRotateSpeed = -1;
            settings.MaxRotateSpeed = 1;

            settings.MinStartSize = 10;
            settings.MaxStartSize = 20;

            settings.MinEndSize = 60;
            settings.MaxEndSize = 100;
        }
    }
}
