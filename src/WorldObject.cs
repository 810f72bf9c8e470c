using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace NormansLeap
{
    /// <summary>
    /// Anything the world keeps in its object list and tests against the hero.
    /// </summary>
    interface WorldObject
    {
        Vector2 Position { get; }
        BoundingSphere SphereBound { get; }
        void draw(SpriteBatch spriteBatch);
    }
}
