/*
 * Plays one round per test, using fed input lines and spheres, starfish, specials, nuggets and
 * jumpers placed by hand. Each test then checks the hero's position and velocity, the score,
 * sounds and console output. The constructor starts the round and runs 40 calm frames that clear
 * everything spawned. Each test therefore begins with the hero on the ground and only what it
 * places within reach. The expected scores follow from chains paying out 30 frames after their
 * last hit.
 */
using System.Collections;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Xunit;

namespace NormansLeap.Tests
{
    /// <summary>
    /// A round: jumping, steering, bouncing, the chain and its multiplier, game over and restart,
    /// and the score header.
    /// </summary>
    public class RoundTests
    {
        MainGame game = Play.Start();
        GameplayScreen round;
        World world;
        Norman norman;

        public RoundTests()
        {
            round = Play.Round(game);
            // World and Norman sit in private fields, so they are read by reflection.
            world = Play.Get<World>(round, "world");
            norman = Play.Get<Norman>(world, "norman");
            // The menus and the demo world slide away first.
            Play.Calm(game, world, 40);
        }

        [Fact]
        public void AJumpsOnReleaseAndTheCameraFollowsHimUp()
        {
            // While A is held he stays at ground level; the jump comes with the release on the
            // next frame.
            Play.Frames(game, "A");
            Assert.Equal(World.Ground, norman.Position.Y);

            Play.Frames(game, "");
            // Negative Y is upward, and within 20 frames the camera has followed him to a negative
            // Y.
            Assert.True(norman.Velocity.Y < 0);
            Play.Idle(game, 20);
            Assert.True(World.worldCamera.Position.Y < 0);
        }

        [Fact]
        public void TheLeftMouseButtonJumpsFromTheGround()
        {
            Play.Frames(game, "LeftButton", "");
            Assert.True(norman.Velocity.Y < 0);
        }

        [Fact]
        public void TheTriggersSteerHimOnlyWithinTheSides()
        {
            // Two trigger frames are enough to move him right of the centre, World.Bounds.X / 2.
            Play.Frames(game, "RightTrigger", "RightTrigger");
            Assert.True(norman.Position.X > World.Bounds.X / 2);

            // A hundred frames of left trigger push him against the left limit, which lies 50 in
            // from World.Sides.X.
            for (int i = 0; i < 100; i++)
                Play.Frames(game, "LeftTrigger");
            Assert.Equal(World.Sides.X - 50, norman.Position.X);
        }

        [Fact]
        public void TheChainPaysTheSumOfItsHitsTimesItsLength30FramesAfterTheLastHit()
        {
            // A sphere hit bounces him up at exactly -16.
            Play.HitSphere(game, world);
            Assert.Equal(-16, norman.Velocity.Y);
            Play.HitSphere(game, world);

            // Two hits worth 1 and 2 pay (1 + 2) × 2 = 6, but nothing is paid until 30 frames
            // after the last hit: after 29 calm frames the score is still 0, and two more frames
            // pay it.
            Play.Calm(game, world, 29);
            Assert.Equal(0, ScoreKeeper.Score);
            Play.Calm(game, world, 2);
            Assert.Equal((1 + 2) * 2, ScoreKeeper.Score);
        }

        [Fact]
        public void ACaughtStarfishDoublesASpheresValueUntilIts420FramesRunOut()
        {
            try
            {
                // The glitter starts at this volume and fades for all 420 frames.
                Settings.Volume = 4;
                Starfish starfish = new Starfish(norman.Position - new Vector2(0, 100));
                Play.Clear(world);
                Play.Get<IList>(world, "starFish").Add(starfish);
                Play.Idle(game, 1);
                // Moving him onto the starfish makes the next frame catch it, which bounces him
                // like a sphere.
                norman.Position = starfish.Position;
                Play.Idle(game, 1);
                Assert.Equal(-16, norman.Velocity.Y);
                Assert.Equal(SoundState.Playing, Play.Get<SoundEffectInstance>(typeof(World), "glitter").State);

                // With the starfish active this single-hit chain pays 4, twice what the same chain
                // pays once the 420 frames have run out.
                Play.HitSphere(game, world);
                Play.Calm(game, world, 31);
                Assert.Equal(1 * 2 * 2, ScoreKeeper.Score);

                // Letting 420 calm frames pass ends the doubling, so the next single hit adds only
                // 2.
                Play.Calm(game, world, 420);
                Play.HitSphere(game, world);
                Play.Calm(game, world, 31);
                Assert.Equal(4 + 2 * 1, ScoreKeeper.Score);
            }
            finally
            {
                // Restored in finally, because the volume is static and a failed assertion would
                // otherwise leave 4 for later tests.
                Settings.Volume = 10;
            }
        }

        [Fact]
        public void RedBubblesAndNuggetsBounceAndScore()
        {
            Play.Clear(world);
            // A special sphere at his position bounces him at -16, like a plain sphere.
            Play.Get<IList>(world, "specials").Add(new SpecialSphere(norman.Position, new System.Random()));
            Play.Idle(game, 1);
            Assert.Equal(-16, norman.Velocity.Y);

            Play.Clear(world);
            Play.Get<IList>(world, "nuts").Add(new Nugget(norman.Position, new System.Random()));
            Play.Idle(game, 1);
            // The nugget's 2 lands at once, while the chain pays its 25 * 2 only after the 31 calm
            // frames.
            Assert.Equal(2, ScoreKeeper.Score);

            Play.Calm(game, world, 31);
            Assert.Equal(2 + 25 * 2, ScoreKeeper.Score);
        }

        [Fact]
        public void OnlyALiveJumperBoostsHimAndOnlyOnce()
        {
            norman.Position = new Vector2(640, -1000);
            Jumper jumper = new Jumper(norman.Position, World.content.Load<Texture2D>("jumper\\jumperglow"),
                World.content.Load<Texture2D>("jumper\\jumperdead"), 0.5f);
            Play.Clear(world);
            Play.Get<IList>(world, "jumpers").Add(jumper);
            // A live jumper on him sets his velocity to -32.5 and is no longer alive afterwards.
            Play.Idle(game, 1);
            Assert.Equal(-32.5f, norman.Velocity.Y);
            Assert.False(jumper.Alive);

            // Touching the now-dead jumper again gives no second boost, so gravity has already
            // moved his velocity above -32.5.
            norman.Position = jumper.Position;
            Play.Idle(game, 1);
            Assert.True(norman.Velocity.Y > -32.5f);
        }

        [Fact]
        public void TheRoundEndsOnlyAfterAScoreWithNothingLeftBelowAndAThenRestartsIt()
        {
            // With nothing hit yet, two calm frames with nothing below don't end the round.
            Play.Calm(game, world, 2);
            Assert.False(World.GameOver);

            norman.Position = new Vector2(640, 0);
            Play.HitSphere(game, world);
            // A sphere 100 below him, since positive Y is down, keeps the round going after the
            // score.
            Play.Get<IList>(world, "worldObjects").Add(new Sphere(norman.Position + new Vector2(0, 100), new System.Random()));
            Play.Idle(game, 1);
            Assert.False(World.GameOver);

            StringWriter output = Play.Output();
            // Two hundred calm frames with nothing placed let him fall until the round ends,
            // showing the score box and a Nutrients line.
            Play.Calm(game, world, 200);
            Assert.True(World.GameOver);
            Assert.True(ScoreKeeper.Box);
            Assert.Contains("Nutrients: ", output.ToString());

            // Pressing and releasing A dismisses the box and resets the score and his height, and
            // the next A press and release jumps again.
            Play.Frames(game, "A", "", "");
            Assert.False(ScoreKeeper.Box);
            Assert.Equal(0, ScoreKeeper.Score);
            Assert.Equal(World.Ground, norman.Position.Y);
            Play.Frames(game, "A", "");
            Assert.True(norman.Velocity.Y < 0);
        }

        [Fact]
        public void BAndTheRightMouseButtonToggleTheScoreHeaderOnRelease()
        {
            StringWriter output = Play.Output();
            // The header toggles on release, so the empty line completes each press: B hides it
            // and the right button brings it back.
            Play.Frames(game, "B", "");
            Assert.DoesNotContain("Score:", Play.LastLine(output));

            Play.Frames(game, "RightButton", "");
            Assert.Contains("Score:", Play.LastLine(output));
        }
    }
}
