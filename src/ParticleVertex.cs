/*
 * Defines the per-particle vertex sent to the graphics device. It holds four fields packed into 32
 * bytes, and VertexElements tells the device where each field starts and which shader input it
 * feeds.
 */
using System;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace NormansLeap
{
    /// <summary>
    /// Custom vertex structure for drawing particles.
    /// </summary>
    struct ParticleVertex
    {
        /// <summary>
        /// The offsets in VertexElements follow field order: Position at 0, Velocity at 12, Random
        /// at 24 and Time at 28.
        /// </summary>
        public Vector3 Position;
        /// <summary>
        /// Velocity goes through the Normal usage, so shaders receive it as the vertex normal.
        /// </summary>
        public Vector3 Velocity;
        /// <summary>
        /// Color packs into 4 bytes, which is why Time starts at 28 rather than 36.
        /// </summary>
        public Color Random;
        /// <summary>
        /// Time goes out as texture coordinate 0. Its end at 28 + 4 = 32 bytes matches SizeInBytes
        /// of eight floats, so the two must change together.
        /// </summary>
        public float Time;

        // Describe the layout of this vertex structure.
        public static readonly VertexElement[] VertexElements = new VertexElement[]
        {
            new VertexElement(0, 0, VertexElementFormat.Vector3,
                                    VertexElementMethod.Default,
                                    VertexElementUsage.Position, 0),

            new VertexElement(0, 12, VertexElementFormat.Vector3,
                                     VertexElementMethod.Default,
                                     VertexElementUsage.Normal, 0),

            new VertexElement(0, 24, VertexElementFormat.Color,
                                     VertexElementMethod.Default,
                                     VertexElementUsage.Color, 0),

            new VertexElement(0, 28, VertexElementFormat.Single,
                                     VertexElementMethod.Default,
                                     VertexElementUsage.TextureCoordinate, 0)
        };

        // Describe the size of this vertex structure.
        public const int SizeInBytes = 8 * sizeof(float);
    };
}
