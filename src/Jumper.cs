using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace NormansLeap
{
    /// <summary>
    /// Sinks at a steady 2 per update. While alive it boosts the hero by its Scale; once dead it
    /// only shows its dead texture.
    /// </summary>
    class Jumper
    {
        Texture2D aliveTexture, deadTexture;
        Vector2 position;
        Vector2 velocity = new Vector2(0, 2);
        Vector2 origin;
        float scale;
        bool alive = true;
        BoundingBox box;

        public Jumper(Vector2 position, Texture2D aliveTexture, Texture2D deadTexture, float scale)
        {
            this.position = position;
            this.aliveTexture = aliveTexture;
            this.deadTexture = deadTexture;
            this.scale = scale;
            origin = new Vector2(aliveTexture.Width / 2, aliveTexture.Height / 2);
            updateBox();
        }

        public void death()
        {
            alive = false;
        }

        public void update()
        {
            position += velocity;
            updateBox();
        }

        /// <summary>
        /// The box is the texture at Scale, centred on Position.
        /// </summary>
        private void updateBox()
        {
            Vector3 half = new Vector3(aliveTexture.Width * scale / 2, aliveTexture.Height * scale / 2, 0);
            box = new BoundingBox(new Vector3(position, 0) - half, new Vector3(position, 0) + half);
        }

        public void draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(alive ? aliveTexture : deadTexture, position, null, Color.White, 0f, origin, scale,
                SpriteEffects.None, 0);
        }

        public Vector2 Position { get { return position; } }
        public BoundingBox Box { get { return box; } }
        public bool Alive { get { return alive; } }
        public float Scale { get { return scale; } }
    }
}
