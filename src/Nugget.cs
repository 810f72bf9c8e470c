/*
 * Drives a falling pickup that sways from side to side. update moves it down 4 per call and sets
 * horizontal speed from the sine of a wrapping counter, then rebuilds its bounding sphere. draw
 * paints its single texture. The texture and scale are static, so Texture1 must be set before any
 * Nugget is built, and setting Scale resizes every instance.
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
    class Nugget
    {
        static Texture2D s1;

        Vector2 position;
        Vector2 velocity;
        BoundingSphere sphere;
        BoundingBox box;
        Vector2 origin;
        Random random;
        float rotation = .01f;
        static float scale = .6f;
        double counter = 0;

        public Nugget(Vector2 startingPosition, Random r)
        {
            position = startingPosition;
            sphere = new BoundingSphere(new Vector3(position, 0), s1.Width * scale / 2);
            box = new BoundingBox();
            origin = new Vector2(s1.Width / 2, s1.Height / 2);
            random = r;
            velocity = new Vector2(0, 4);
        }

        public void update()
        {
            // The counter steps by .1 and wraps at 2π, so X speed runs through ±10 over about 63
            // updates. The sway starts rightward, because sin(.1) is positive.
            counter += .1;
            counter = counter % MathHelper.TwoPi;
            velocity.X = (float)Math.Sin(counter) * 10.0f;
            position += velocity;
            // The radius is half the scaled texture width, recomputed every update so that a Scale
            // change takes effect.
            sphere = new BoundingSphere(new Vector3(position, 0), s1.Width * scale / 2);
        }

        public void draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(s1, position, null, Color.White, 0f, origin, scale,
                SpriteEffects.None, 0);
        }

        public Vector2 Position { get { return position; } }
        public Vector2 Velocity { get {return velocity; } }

        public BoundingBox BoxBound { get { return box; } }
        public BoundingSphere SphereBound { get { return sphere; } }

        public static Texture2D Texture1 { set { s1 = value; } }

        public static float Scale { get { return scale; } set { scale = value; } }
    }
}
