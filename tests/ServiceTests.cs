/*
 * Checks what a round asks of the platform: the trial limit pausing the round and opening the
 * marketplace above 50000 points, sign-in and presence, pad vibration, and the theme's volume and
 * pitch. Each test builds its round through Round, which also keeps the round's world for placing
 * objects. Static settings that a test changes are put back in finally blocks.
 */
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace NormansLeap.Tests
{
    /// <summary>
    /// What a round asks of the platform: the trial limit, sign-in and presence, rumble and music.
    /// </summary>
    public class ServiceTests
    {
        MainGame game = Play.Start();
        World world;

        /// <summary>
        /// Also stores the round's world in the field, for tests that run calm frames or place
        /// spheres.
        /// </summary>
        GameplayScreen Round()
        {
            GameplayScreen round = Play.Round(game);
            world = Play.Get<World>(round, "world");
            return round;
        }

        [Fact]
        public void ATrialScorePast50000PausesTheRoundAndOpensTheMarketplace()
        {
            Round();
            // The score passes 50000 only after the round's first frame, and the frame after that
            // is the one the assertions check.
            Play.Idle(game, 1);
            ScoreKeeper.increment(50001, Vector2.Zero);
            // The counter is read just before that frame, so only an opening caused by it counts.
            int shown = Guide.MarketplaceShown;
            Play.Idle(game, 1);
            Assert.NotNull(Play.Screen<PauseMenuScreen>());
            Assert.Equal(shown + 1, Guide.MarketplaceShown);
        }

        [Fact]
        public void APaidCopyPlaysOnPast50000()
        {
            try
            {
                // With trial simulation off the copy counts as bought; Guide is static, so finally
                // turns it back on.
                Guide.SimulateTrialMode = false;
                Round();
                Play.Idle(game, 1);
                ScoreKeeper.increment(50001, Vector2.Zero);
                Play.Idle(game, 1);
                Assert.Null(Play.Screen<PauseMenuScreen>());
            }
            finally
            {
                Guide.SimulateTrialMode = true;
            }
        }

        [Fact]
        public void ARoundSignsInAGamerAndSetsTheirPresenceWithTheScore()
        {
            Round();
            // Start signed everyone out, so no gamer is present until a frame of the round has
            // run.
            Assert.Null(Gamer.SignedInGamers[PlayerIndex.One]);
            ScoreKeeper.increment(77, Vector2.Zero);
            Play.Idle(game, 1);

            SignedInGamer gamer = Gamer.SignedInGamers[PlayerIndex.One];
            Assert.True(gamer.IsSignedInToLive);
            Assert.Equal((GamerPresenceMode)26, gamer.Presence.PresenceMode);
            Assert.Equal(77, gamer.Presence.PresenceValue);
        }

        [Fact]
        public void AHitRumblesPlayerOnesPadFadingOver10FramesAndPauseStopsIt()
        {
            Round();
            Play.Calm(game, world, 40);
            Play.HitSphere(game, world);
            // Right after the hit both motors run at full strength, and ten calm frames later they
            // are at zero.
            Assert.Equal(new Vector2(1, 1), GamePad.Vibration(PlayerIndex.One));
            Play.Calm(game, world, 10);
            Assert.Equal(Vector2.Zero, GamePad.Vibration(PlayerIndex.One));

            Play.HitSphere(game, world);
            // Pausing right after a second hit stops the rumble before its fade has run.
            Play.Frames(game, "Escape");
            Assert.Equal(Vector2.Zero, GamePad.Vibration(PlayerIndex.One));
        }

        [Fact]
        public void RumbleOffLeavesThePadStill()
        {
            try
            {
                // With rumble off a hit leaves the pad at zero; finally restores the static
                // setting.
                Settings.Rumble = false;
                Round();
                Play.Calm(game, world, 40);
                Play.HitSphere(game, world);
                Assert.Equal(Vector2.Zero, GamePad.Vibration(PlayerIndex.One));
            }
            finally
            {
                Settings.Rumble = true;
            }
        }

        [Fact]
        public void TheThemeFadesInToTheMusicVolumeAndSinksInPitchWhileHeFalls()
        {
            Round();
            SoundEffectInstance theme = SoundEffect.Loops.Last();
            // After 50 frames the theme is at 0.5 within three decimals, and after 110 it is at
            // the full MusicVolume / 10 with its pitch still 0.
            Play.Calm(game, world, 50);
            Assert.Equal(0.5f, theme.Volume, 3);
            Play.Calm(game, world, 60);
            Assert.Equal(Settings.MusicVolume / 10f, theme.Volume);
            Assert.Equal(0, theme.Pitch);

            // After a jump, 90 calm frames with nothing to hit leave him falling, and the theme's
            // pitch drops below zero.
            Play.Frames(game, "A", "");
            Play.Calm(game, world, 90);
            Assert.True(theme.Pitch < 0);
        }
    }
}
