using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace NormansLeap
{
    /// <summary>
    /// A floating "+points" text that rises and fades where a hit happened.
    /// </summary>
    class ScoreParticle
    {
        const int maxLife = 60;

        string text;
        Vector2 position;
        int life = maxLife;

        public ScoreParticle(string text, Vector2 position)
        {
            this.text = text;
            this.position = position;
        }

        /// <summary>
        /// Each draw lifts the text by one unit and counts Life down by one.
        /// </summary>
        public void draw(SpriteBatch spriteBatch, SpriteFont font)
        {
            Color shade = new Color(255, 255, 255, (byte)(255 * life / maxLife));
            spriteBatch.DrawString(font, text, position, shade);
            position.Y -= 1;
            life--;
        }

        public int Life { get { return life; } }
    }
}
