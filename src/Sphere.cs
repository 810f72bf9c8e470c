/*
 * Represents a falling sphere built from three stacked textures. update moves it by its velocity,
 * 2 down per call unless Velocity replaces it, and rebuilds the bounding sphere from the static
 * scale. draw paints the layers, spinning only the middle one. Textures and scale are static and
 * shared by every instance. Texture1 must be set before construction, because its size sets both
 * the radius and the origin.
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
    class Sphere : WorldObject
    {
        static Texture2D s1;
        static Texture2D s2;
        static Texture2D s3;

        Vector2 position;
        Vector2 velocity;
        BoundingSphere sphere;
        BoundingBox box;
        Vector2 origin;
        Random random;
        float rotation = .01f;
        static float scale = .6f;

        public Sphere(Vector2 startingPosition, Random r)
        {
            position = startingPosition;
            sphere = new BoundingSphere(new Vector3(position,0),s1.Width*scale/2);
            box = new BoundingBox();
            origin = new Vector2(s1.Width / 2, s1.Height / 2);
            random = r;
            velocity = new Vector2(0,2);
        }

        public void update()
        {
            position += velocity;
            // Because the radius uses the current static scale, a scale change, such as the one
            // Norman.update makes from the player's height, shrinks the collision radius on the
            // next update.
            sphere = new BoundingSphere(new Vector3(position, 0), s1.Width*scale/2);
        }

        public void draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(s1, position, null, Color.White, 0f, origin, scale,
                SpriteEffects.None, 0);
            spriteBatch.Draw(s2, position, null, Color.White, rotation, origin, scale,
                SpriteEffects.None, 0);
            // The spin advances by .02 radians on each draw call rather than each update, so its
            // speed follows the draw rate. s3 is then drawn over the spinning layer without
            // rotation.
            rotation += .02f;
            spriteBatch.Draw(s3, position, null, Color.White, 0f, origin, scale,
                SpriteEffects.None, 0);
        }

        public Vector2 Position { get { return position; } }
        public Vector2 Velocity { get { return velocity; } set { velocity = value; } }

        public BoundingBox BoxBound { get { return box; } }
        public BoundingSphere SphereBound { get { return sphere; } }

        public static Texture2D Texture1 { set { s1 = value; } }
        public static Texture2D Texture2 { set { s2 = value; } }
        public static Texture2D Texture3 { set { s3 = value; } }

        public static float Scale { get { return scale; } set { scale = value; } }

        
        
    }
}
