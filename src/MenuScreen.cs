/*
 * Keeps a list of entries and the index of the selected one. HandleInput moves that index and
 * sends select or cancel on, and Draw shows the title and entries, moved and faded by the
 * GameScreen transition. Subclasses add entries through MenuEntries in their constructor and may
 * override OnCancel.
 */
#region Using Statements
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
#endregion

namespace NormansLeap
{
    /// <summary>
    /// A title over a list of entries: up and down move the selection, select raises the entry's
    /// event and cancel calls OnCancel.
    /// </summary>
    abstract class MenuScreen : GameScreen
    {
        #region Fields

        List<MenuEntry> menuEntries = new List<MenuEntry>();
        int selectedEntry = 0;
        string menuTitle;

        #endregion

        #region Properties

        protected IList<MenuEntry> MenuEntries
        {
            get { return menuEntries; }
        }

        #endregion

        #region Initialization

        protected MenuScreen(string menuTitle)
        {
            this.menuTitle = menuTitle;

            // At 60 updates a second each frame moves TransitionPosition by about 16.7 / 500 =
            // 0.033, so a slide takes about 30 frames.
            TransitionOnTime = TimeSpan.FromSeconds(0.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);
        }

        #endregion

        #region Handle Input

        public override void HandleInput(InputState input)
        {
            // The selection wraps round at either end.
            if (input.IsMenuUp(ControllingPlayer))
            {
                selectedEntry--;

                // With two entries, up from 0 gives -1, which wraps to 1.
                if (selectedEntry < 0)
                    selectedEntry = menuEntries.Count - 1;
            }

            if (input.IsMenuDown(ControllingPlayer))
            {
                selectedEntry++;

                if (selectedEntry >= menuEntries.Count)
                    selectedEntry = 0;
            }

            PlayerIndex playerIndex;

            // Select is tested before cancel, so a frame with both only selects. playerIndex names
            // the player who pressed, and the entry passes it on to its Selected handlers.
            if (input.IsMenuSelect(ControllingPlayer, out playerIndex))
            {
                menuEntries[selectedEntry].OnSelectEntry(playerIndex);
            }
            else if (input.IsMenuCancel(ControllingPlayer, out playerIndex))
            {
                OnCancel(playerIndex);
            }
        }

        protected virtual void OnCancel(PlayerIndex playerIndex)
        {
            ExitScreen();
        }

        #endregion

        #region Draw

        /// <summary>
        /// The title is centred near the top; the entries slide in from the left, the selected
        /// one in yellow.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            SpriteFont font = ScreenManager.Font;

            // Squaring eases the slide. At TransitionPosition 0.5 the offset is 0.25, so the title
            // sits 25 pixels above its place.
            float transitionOffset = (float)Math.Pow(TransitionPosition, 2);
            Color titleColor = new Color(255, 255, 255, TransitionAlpha);

            Vector2 position = new Vector2(viewport.Width / 2, 80);
            Vector2 origin = font.MeasureString(menuTitle) / 2;
            position.Y -= transitionOffset * 100;

            spriteBatch.Begin();

            spriteBatch.DrawString(font, menuTitle, position, titleColor, 0, origin, 1.25f, SpriteEffects.None, 0);

            // At that same 0.5, the entries start at x = 100 - 64 = 36. Fully off, at 1, they
            // start at -156, past the left edge.
            position = new Vector2(100 - transitionOffset * 256, 250);

            for (int i = 0; i < menuEntries.Count; i++)
            {
                Color color = i == selectedEntry ? Color.Yellow : Color.White;
                // The alpha follows TransitionAlpha, so the entries fade along with the slide.
                color = new Color(color.R, color.G, color.B, TransitionAlpha);

                spriteBatch.DrawString(font, menuEntries[i].Text, position, color);

                // The entries stack one font line apart.
                position.Y += font.LineSpacing;
            }

            spriteBatch.End();
        }

        #endregion
    }
}
