using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace NormansLeap
{
    /// <summary>
    /// A burst sphere: pieces the size of the spheres fly apart and fade.
    /// </summary>
    class SphereParticleSystem : ParticleSystem
    {
        public SphereParticleSystem(Game game, ContentManager content)
            : base(game, content)
        { }


        protected override void InitializeSettings(ParticleSettings settings)
        {
            settings.TextureName = "Sphere\\sphere_0001_Layer-1";

            settings.MaxParticles = 200;

            settings.Duration = TimeSpan.FromSeconds(1);

            settings.MinHorizontalVelocity = 20;
            settings.MaxHorizontalVelocity = 60;

            settings.MinVerticalVelocity = -40;
            settings.MaxVerticalVelocity = 40;

            settings.EndVelocity = 0;

            settings.MinRotateSpeed = -1;
            settings.MaxRotateSpeed = 1;

            updateSettings();
        }

        /// <summary>
        /// Sizes the pieces by the current Sphere.Scale, which shrinks as Norman climbs. World
        /// calls this every frame.
        /// </summary>
        public void updateSettings()
        {
            settings.MinStartSize = 100 * Sphere.Scale;
            settings.MaxStartSize = 100 * Sphere.Scale;

            settings.MinEndSize = 150 * Sphere.Scale;
            settings.MaxEndSize = 200 * Sphere.Scale;
        }
    }
}
