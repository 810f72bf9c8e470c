#region Using Statements
using Microsoft.Xna.Framework;
#endregion

namespace NormansLeap
{
    /// <summary>
    /// The game: a 1280 x 720 back buffer, which World's backdrop and particle camera assume, and
    /// the screen manager, which starts on the main menu over the background demo.
    /// </summary>
    class MainGame : Game
    {
        GraphicsDeviceManager graphics;
        ScreenManager screenManager;

        public MainGame()
        {
            graphics = new GraphicsDeviceManager(this);
            graphics.PreferredBackBufferWidth = 1280;
            graphics.PreferredBackBufferHeight = 720;

            screenManager = new ScreenManager(this);
            Components.Add(screenManager);

            screenManager.AddScreen(new BackgroundScreen(), null);
            screenManager.AddScreen(new MainMenuScreen(), null);
        }

        #region Entry Point

        static void Main(string[] args)
        {
            using (MainGame game = new MainGame())
            {
                game.Run();
            }
        }

        #endregion
    }
}
