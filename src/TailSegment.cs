using Microsoft.Xna.Framework;

namespace NormansLeap
{
    /// <summary>
    /// One link of Norman's tail: a centre piece with a tinted piece on each side.
    /// </summary>
    struct TailSegment
    {
        public Vector2 leftPosition, rightPosition, centerPosition;
        public float leftRotation, rightRotation;
        public float scale, sideScale;
    }
}
