// Stand-in for XNA Framework 3.1: the game loop, its components and services, written from what
// the game calls. Run() ticks at a fixed 60 Hz; Tick() runs one frame for tests.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Microsoft.Xna.Framework
{
    public enum PlayerIndex { One, Two, Three, Four }

    public class GameTime
    {
        public GameTime(TimeSpan elapsedGameTime) { ElapsedGameTime = elapsedGameTime; }

        public TimeSpan ElapsedGameTime { get; private set; }
    }

    /// <summary>
    /// Nothing in the game adds a service, so the container holds none.
    /// </summary>
    public class GameServiceContainer : IServiceProvider
    {
        public object GetService(Type type) { return null; }
    }

    public class GameComponent
    {
        internal bool initialized;

        public GameComponent(Game game)
        {
            Game = game;
            Enabled = true;
        }

        public Game Game { get; private set; }
        public bool Enabled { get; set; }
        public int UpdateOrder { get; set; }

        public virtual void Initialize() { initialized = true; }
        public virtual void Update(GameTime gameTime) { }
    }

    public class DrawableGameComponent : GameComponent
    {
        public DrawableGameComponent(Game game) : base(game) { Visible = true; }

        public GraphicsDevice GraphicsDevice { get { return Game.GraphicsDevice; } }
        public int DrawOrder { get; set; }
        public bool Visible { get; set; }

        public override void Initialize()
        {
            base.Initialize();
            LoadContent();
        }

        protected virtual void LoadContent() { }
        public virtual void Draw(GameTime gameTime) { }
    }

    /// <summary>
    /// A component added while the game is initialized is initialized at once.
    /// </summary>
    public class GameComponentCollection : List<GameComponent>
    {
        Game game;

        internal GameComponentCollection(Game game) { this.game = game; }

        public new void Add(GameComponent component)
        {
            base.Add(component);
            if (game.initialized && !component.initialized)
                component.Initialize();
        }
    }

    public class GraphicsDeviceManager
    {
        public GraphicsDeviceManager(Game game)
        {
            game.graphics = this;
            PreferredBackBufferWidth = 800;
            PreferredBackBufferHeight = 600;
        }

        public int PreferredBackBufferWidth { get; set; }
        public int PreferredBackBufferHeight { get; set; }
        public GraphicsDevice GraphicsDevice { get; internal set; }
    }

    public class Game : IDisposable
    {
        static readonly TimeSpan frame = TimeSpan.FromTicks(TimeSpan.TicksPerSecond / 60);
        internal GraphicsDeviceManager graphics;
        internal bool initialized;
        bool exiting;

        public Game()
        {
            Components = new GameComponentCollection(this);
            Services = new GameServiceContainer();
        }

        public GameComponentCollection Components { get; private set; }
        public GameServiceContainer Services { get; private set; }
        public GraphicsDevice GraphicsDevice { get { return graphics == null ? null : graphics.GraphicsDevice; } }

        protected virtual void Initialize()
        {
            initialized = true;
            foreach (GameComponent component in Components.ToArray())
                if (!component.initialized)
                    component.Initialize();
        }

        protected virtual void Update(GameTime gameTime)
        {
            foreach (GameComponent component in Components.OrderBy(c => c.UpdateOrder).ToArray())
                if (component.Enabled && Components.Contains(component))
                    component.Update(gameTime);
        }

        protected virtual void Draw(GameTime gameTime)
        {
            foreach (DrawableGameComponent component in Components.OfType<DrawableGameComponent>().OrderBy(c => c.DrawOrder).ToArray())
                if (component.Visible && Components.Contains(component))
                    component.Draw(gameTime);
        }

        /// <summary>
        /// Runs one frame: the next input line, Update, Draw and Present. The first call creates
        /// the device and initializes the game.
        /// </summary>
        public void Tick()
        {
            if (!initialized)
            {
                graphics.GraphicsDevice = new GraphicsDevice(graphics.PreferredBackBufferWidth, graphics.PreferredBackBufferHeight);
                Initialize();
            }
            InputLines.Next();
            GameTime gameTime = new GameTime(frame);
            Update(gameTime);
            Draw(gameTime);
            GraphicsDevice.Present();
        }

        public void Run()
        {
            InputLines.Listen(Console.In);
            Stopwatch clock = Stopwatch.StartNew();
            for (long frames = 0; !exiting; frames++)
            {
                Tick();
                // Frame n sleeps until (n + 1) / 60 s after the start. A late frame just skips the
                // sleep, so every Tick draws, unlike XNA's fixed step, which runs extra Updates
                // without a Draw when it falls behind.
                TimeSpan ahead = TimeSpan.FromTicks(frame.Ticks * (frames + 1)) - clock.Elapsed;
                if (ahead > TimeSpan.Zero)
                    Thread.Sleep(ahead);
            }
        }

        public void Exit() { exiting = true; }

        /// <summary>
        /// This is empty here; in XNA it keeps the next frame from counting the time spent before
        /// it, as after a long load. This stub never catches up on lost time, so there is nothing
        /// to reset.
        /// </summary>
        public void ResetElapsedTime() { }

        /// <summary>
        /// This is empty here; XNA's Game disposes its components and graphics here.
        /// </summary>
        public void Dispose() { }
    }
}
