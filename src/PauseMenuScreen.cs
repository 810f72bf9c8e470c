#region Using Statements
using Microsoft.Xna.Framework;
#endregion

namespace NormansLeap
{
    /// <summary>
    /// A popup over the round. Opening it pauses the music; resuming starts it again.
    /// </summary>
    class PauseMenuScreen : MenuScreen
    {
        World world;

        public PauseMenuScreen(World world)
            : base("Paused")
        {
            this.world = world;

            IsPopup = true;

            MenuEntry resumeGameMenuEntry = new MenuEntry("Resume Game");
            MenuEntry quitGameMenuEntry = new MenuEntry("Quit Game");

            resumeGameMenuEntry.Selected += ResumeGameMenuEntrySelected;
            quitGameMenuEntry.Selected += QuitGameMenuEntrySelected;

            MenuEntries.Add(resumeGameMenuEntry);
            MenuEntries.Add(quitGameMenuEntry);

            World.stopMusic();
        }

        void ResumeGameMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            OnCancel(e.PlayerIndex);
        }

        /// <summary>
        /// Saves the high score, takes the round's components out of the game and goes back to
        /// the main menu over a new background demo.
        /// </summary>
        void QuitGameMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            ScoreKeeper.finalizeScores();
            world.killParticles();

            foreach (GameScreen screen in ScreenManager.GetScreens())
                screen.ExitScreen();

            ScreenManager.AddScreen(new BackgroundScreen(), null);
            ScreenManager.AddScreen(new MainMenuScreen(), null);
        }

        protected override void OnCancel(PlayerIndex playerIndex)
        {
            World.startMusic();
            ExitScreen();
        }
    }
}
