/*
 * A rising bubble pickup drawn from three stacked textures that all instances share through static
 * setters. update moves it up 8 units per call, sways it sideways on the sine of a wrapping
 * counter and rebuilds its bounding sphere at the new position. draw layers the textures about a
 * common origin, with only the middle layer spinning. Texture1 must be set before construction,
 * because the constructor sizes the bounds and origin from it.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;

namespace NormansLeap
{
    class SpecialSphere
    {
        static Texture2D t1;
        static Texture2D t2;
        static Texture2D t3;

        Vector2 position,velocity;
        BoundingSphere b;
        BoundingBox bb;
        Vector2 origin;
        float rotation=0.01f;
        Random random;
        /// <summary>
        /// Shared by every instance; changing Scale affects both drawing and every bounding radius
        /// computed afterwards.
        /// </summary>
        static float scale=0.6f;
        double counter;
 
        public SpecialSphere(Vector2 startingPosition, Random r)
        {
            position = startingPosition;
            // Radius is half the scaled width of t1, e.g. a 100-pixel texture at scale 0.6 gives
            // 30.
            b = new BoundingSphere(new Vector3(position,0), t1.Width*scale/2);
            bb = new BoundingBox();
            origin = new Vector2(t1.Width/2,t1.Height/2);
            random = r;
            velocity = new Vector2(0, -8f);
        }
        public void update()
        {
            counter += 0.1;
            // Counter advances 0.1 per update and wraps at 2π, so one full sway takes about 63
            // updates, swinging X velocity between -10 and 10.
            counter %= MathHelper.TwoPi;

            velocity.X = (float)Math.Sin(counter) * 10;
            position += velocity;
            b = new BoundingSphere(new Vector3(position, 0), t1.Width * scale / 2);
        }

        public void draw(SpriteBatch spriteBatch)
        {

            spriteBatch.Draw(t1, position, null, Color.White, 0, origin, scale, SpriteEffects.None, 0);
            spriteBatch.Draw(t2, position, null, Color.White, rotation, origin, scale, SpriteEffects.None, 0);
            // Rotation grows 0.02 per draw call, so the spin rate follows how often draw is called
            // rather than update.
            rotation += 0.02f;
            spriteBatch.Draw(t3, position, null, Color.White, 0, origin, scale, SpriteEffects.None, 0);


        }
        public Vector2 Position
        {
            get { return position; }
        }
        public Vector2 Velocity
        {
            get { return velocity; }
        }
        public BoundingBox BoxBound
        {
            get { return bb; }
        }
        public BoundingSphere SphereBound
        {
            get { return b; }
        }
        public static Texture2D Texture1
        {
            set { t1 = value; }
        }
        public static Texture2D Texture2
        {
            set { t2 = value; }
        }
        public static Texture2D Texture3
        {
            set { t3 = value; }
        }
        public static float Scale
        {
            get { return scale; }
            set { scale = value; }
        }
    }
}
