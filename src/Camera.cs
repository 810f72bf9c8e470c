using Microsoft.Xna.Framework;

namespace NormansLeap
{
    /// <summary>
    /// Position is the top left of the view in world space; Norman.update and World move it.
    /// </summary>
    class Camera
    {
        Vector3 position;

        public Vector3 Position { get { return position; } set { position = value; } }

        /// <summary>
        /// The world seen from Position: a translation by -Position.
        /// </summary>
        public Matrix CameraMatrix { get { return Matrix.CreateTranslation(-position); } }
    }
}
