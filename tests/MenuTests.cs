/*
 * Drives the menus with fed input lines and checks the results through console output, sound
 * states, the screen list and the save file. It covers the main menu over a moving demo world,
 * pausing and resuming the theme, and keeping the high score on quit so a new game loads it. It
 * also checks that choosing Exit lets Run return.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using Xunit;

namespace NormansLeap.Tests
{
    /// <summary>
    /// Start, pause, quit with the high score kept, and exit.
    /// </summary>
    public class MenuTests
    {
        [Fact]
        public void StartShowsTheMainMenuOverTheDemoWorldWithTheMusicPaused()
        {
            // Output is captured before Start so the first frame's menu line is collected.
            StringWriter output = Play.Output();
            MainGame game = Play.Start();

            Assert.Equal("Main Menu | Play Game | Exit", Play.LastLine(output));
            // The last loop created is taken as the theme.
            Assert.Equal(SoundState.Paused, SoundEffect.Loops.Last().State);

            World world = Play.Get<World>(Play.Screen<BackgroundScreen>(), "world");
            Sphere sphere = (Sphere)Play.Get<System.Collections.IList>(world, "worldObjects")[0];
            float y = sphere.Position.Y;
            Play.Idle(game, 10);
            // Over ten frames the demo sphere's Y grows while the hero stays at ground level.
            Assert.True(sphere.Position.Y > y);
            Assert.Equal(World.Ground, Play.Get<Norman>(world, "norman").Position.Y);
        }

        [Fact]
        public void PauseStopsTheMusicAndResumeStartsItAgain()
        {
            MainGame game = Play.Start();
            GameplayScreen round = Play.Round(game);
            SoundEffectInstance theme = SoundEffect.Loops.Last();

            // The empty line gives a frame with nothing pressed after Escape.
            Play.Frames(game, "Escape", "");
            Assert.NotNull(Play.Screen<PauseMenuScreen>());
            Assert.Equal(SoundState.Paused, theme.State);
            Assert.False(round.IsActive);

            Play.Frames(game, "Enter");
            Assert.Equal(SoundState.Playing, theme.State);
            // The 40 frames let the pause menu leave the screen list before it is checked.
            Play.Idle(game, 40);
            Assert.Null(Play.Screen<PauseMenuScreen>());
            Assert.True(round.IsActive);
        }

        [Fact]
        public void QuitSavesTheHighScoreThatTheNextRoundLoads()
        {
            MainGame game = Play.Start();
            Play.Round(game);
            Play.Idle(game, 1);
            ScoreKeeper.increment(1234, Microsoft.Xna.Framework.Vector2.Zero);

            // Start opens the pause menu, Down moves to the quit entry and Enter chooses it.
            Play.Frames(game, "Start", "Down", "Enter");
            Play.Idle(game, 40);
            Assert.Equal(new[] { typeof(BackgroundScreen), typeof(MainMenuScreen) },
                World.screenManager.GetScreens().Select(s => s.GetType()));
            string save = Path.Combine(StorageDevice.Root, "NormansLeap", "GameData.sav");
            // The save's first four bytes hold the high score as a 32-bit integer.
            Assert.Equal(1234, BitConverter.ToInt32(File.ReadAllBytes(save), 0));

            // Start sets HighScore back to 0, so 1234 here can only come from the file read during
            // the new round.
            MainGame next = Play.Start();
            Play.Round(next);
            Play.Idle(next, 1);
            Assert.Equal(1234, ScoreKeeper.HighScore);
        }

        [Fact]
        public async Task ExitEndsTheGame()
        {
            MainGame game = Play.Start();
            InputLines.Feed("Down");
            InputLines.Feed("Enter");

            // Run goes on a worker thread; if it hasn't returned within 30 seconds, WhenAny yields
            // the delay and the assertion fails.
            Task run = Task.Run(game.Run);
            Assert.Same(run, await Task.WhenAny(run, Task.Delay(TimeSpan.FromSeconds(30))));
        }
    }
}
