/*
 * Checks that frames draw particle primitives both behind the menus and during a round. It also
 * checks that a fish particle system keeps at most ten live particles, drops additions while full
 * and frees a place once a particle has aged out. Drawing is measured by the change in the
 * device's PrimitivesDrawn counter.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Xunit;

namespace NormansLeap.Tests
{
    /// <summary>
    /// Frames drawn through the effects and the particle systems, and the particle ring's rules.
    /// </summary>
    public class DrawingTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test starts from its own fresh game.
        /// </summary>
        MainGame game = Play.Start();

        [Fact]
        public void BackgroundAndGameplayFramesDrawTheirParticles()
        {
            int drawn = game.GraphicsDevice.PrimitivesDrawn;
            Play.Idle(game, 5);
            Assert.True(game.GraphicsDevice.PrimitivesDrawn > drawn);

            // The round's baseline reading is taken only after 60 idle frames into it.
            Play.Round(game);
            Play.Idle(game, 60);
            drawn = game.GraphicsDevice.PrimitivesDrawn;
            Play.Idle(game, 5);
            Assert.True(game.GraphicsDevice.PrimitivesDrawn > drawn);
        }

        [Fact]
        public void AFullRingDropsNewParticlesAndARetiredOneFreesItsPlace()
        {
            ParticleSystem fish = new FadeFishParticleSystem(game, World.content);
            game.Components.Add(fish);
            // Eleven adds go into a ring of ten, so the eleventh is dropped and one draw shows ten
            // primitives.
            for (int i = 0; i < 11; i++)
                fish.AddParticle(Vector3.Zero, Vector3.Zero);
            Assert.Equal(10, Drawn(fish));

            // After 119 more frames the first ten are still alive, so the ring is still full and
            // this add is dropped.
            Play.Idle(game, 119);
            fish.AddParticle(Vector3.Zero, Vector3.Zero);
            Assert.Equal(10, Drawn(fish));

            // Two more frames retire the ten, so the new particle is the only one drawn.
            Play.Idle(game, 2);
            fish.AddParticle(Vector3.Zero, Vector3.Zero);
            Assert.Equal(1, Drawn(fish));
        }

        /// <summary>
        /// Counts by difference around one direct Draw call, so primitives from earlier frames
        /// don't count.
        /// </summary>
        int Drawn(ParticleSystem system)
        {
            int before = game.GraphicsDevice.PrimitivesDrawn;
            system.Draw(null);
            return game.GraphicsDevice.PrimitivesDrawn - before;
        }
    }
}
