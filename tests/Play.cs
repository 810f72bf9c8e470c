using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using Xunit;

// World and ScoreKeeper keep static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace NormansLeap.Tests
{
    /// <summary>
    /// Drives the game as Main builds it, one frame and one input line at a time.
    /// </summary>
    static class Play
    {
        [ModuleInitializer]
        internal static void KeepSavesInTemp()
        {
            StorageDevice.Root = Path.Combine(Path.GetTempPath(), "NormansLeap.Tests", Guid.NewGuid().ToString());
        }

        /// <summary>
        /// A new game on its first frame, with what earlier tests left in the statics cleared.
        /// </summary>
        public static MainGame Start()
        {
            ScoreKeeper.resetScore();
            ScoreKeeper.HighScore = 0;
            ScoreKeeper.Box = false;
            Gamer.SignOutAll();
            MainGame game = new MainGame();
            game.Tick();
            return game;
        }

        /// <summary>
        /// Chooses "Play Game" and returns the round's screen.
        /// </summary>
        public static GameplayScreen Round(MainGame game)
        {
            Frames(game, "Enter");
            return Screen<GameplayScreen>();
        }

        public static T Screen<T>() where T : GameScreen
        {
            return World.screenManager.GetScreens().OfType<T>().LastOrDefault();
        }

        /// <summary>
        /// Runs one frame for each input line.
        /// </summary>
        public static void Frames(Game game, params string[] lines)
        {
            foreach (string line in lines)
            {
                InputLines.Feed(line);
                game.Tick();
            }
        }

        public static void Idle(Game game, int frames)
        {
            for (int i = 0; i < frames; i++)
                game.Tick();
        }

        /// <summary>
        /// Takes out everything the world spawned, so that only what a test places can be hit.
        /// </summary>
        public static void Clear(World world)
        {
            foreach (string list in new[] { "worldObjects", "starFish", "jumpers", "specials", "nuts" })
                Get<IList>(world, list).Clear();
        }

        public static void Calm(Game game, World world, int frames)
        {
            for (int i = 0; i < frames; i++)
            {
                Clear(world);
                game.Tick();
            }
        }

        /// <summary>
        /// Puts a sphere where the hero is and runs the frame in which he hits it.
        /// </summary>
        public static void HitSphere(Game game, World world)
        {
            Clear(world);
            Get<IList>(world, "worldObjects").Add(new Sphere(Get<Norman>(world, "norman").Position, new Random()));
            game.Tick();
        }

        public static T Get<T>(object owner, string field)
        {
            Type type = owner as Type ?? owner.GetType();
            FieldInfo info = type.GetField(field, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static);
            return (T)info.GetValue(owner is Type ? null : owner);
        }

        /// <summary>
        /// Collects what the game writes to standard output.
        /// </summary>
        public static StringWriter Output()
        {
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            return output;
        }

        public static string LastLine(StringWriter output)
        {
            string[] lines = output.ToString().Split('\n');
            return lines[lines.Length - 2];
        }
    }
}
