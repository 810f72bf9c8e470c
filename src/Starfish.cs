/*
 * Moves a swimming starfish that patrols sideways at 5 per update, starting leftward, and bobs
 * along a sine wave. It turns back at the side limits and spins according to its travel direction.
 * update moves it first and then sets this frame's vertical speed, so each move uses the previous
 * frame's bob; update also rebuilds the bounding box. draw paints the static texture, which must
 * be set before either update or draw runs.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
namespace NormansLeap
{
    class Starfish
    {
        Vector2 position = new Vector2();
        Vector2 velocity;
        Vector2 center = new Vector2();
        float rotation = 0.0f;
        float scale = .2f;
        static Texture2D sprite;
        BoundingBox bound;
        double counter = 0;

        public static Texture2D Texture { set { sprite = value; } }

        public Starfish(Vector2 where)
        {
            position = where;
            velocity = new Vector2(-5, 0);
        }

        public void update(GameTime gameTime)
        {
            position += velocity;
            counter +=.1;
            counter = counter % MathHelper.TwoPi;
            // The counter wraps at 2π in steps of .1, so vertical speed swings through ±4 over
            // about 63 updates.
            velocity.Y = (float)Math.Sin(counter)*4.0f;
            checkSides();
            // Spins by .1 radians per update: negative while heading left and positive while
            // heading right, so each direction turns it the opposite way.
            if (velocity.X < 0)
            {
                rotation -= 0.1f;
            }
            else
            {
                rotation += 0.1f;
            }

            // The box is a fifth of the texture size, matching the .2 draw scale, and is centred
            // on the position.
            bound = new BoundingBox(new Vector3(position.X - sprite.Width * (scale) / 2, position.Y - sprite.Height * scale / 2, 0),
                new Vector3(position.X + sprite.Width * (scale) / 2, position.Y + sprite.Height * scale / 2, 0));
        }

        public void draw(SpriteBatch spriteBatch)
        {
            center = new Vector2(sprite.Width / 2f, sprite.Height / 2f);
            spriteBatch.Draw(sprite, position, null, Color.White, rotation, center, scale,
                SpriteEffects.None, 0);
        }

        private void checkSides()
        {
            // Uses the same limits as the player, 50 beyond World.Sides. Crossing one reverses X
            // speed and puts the starfish back on the limit.
            if (position.X <= World.Sides.X - 50)
            {
                velocity.X *= -1;
                position.X = World.Sides.X - 50f;

            }
            else if (position.X >= World.Sides.Y + 50)
            {
                velocity.X *= -1;
                position.X = World.Sides.Y + 50f;
            }
        }

        public Vector2 Position { get { return position; } }

        public BoundingBox BoxBound { get { return bound; } }

        public Vector2 Velocity { get { return velocity; } set { velocity = value; } }
    }
}
