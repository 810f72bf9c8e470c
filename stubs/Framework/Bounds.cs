// Stand-in for XNA Framework 3.1: BoundingBox and BoundingSphere, written from what the game calls.

namespace Microsoft.Xna.Framework
{
    public struct BoundingBox
    {
        public Vector3 Min;
        public Vector3 Max;

        public BoundingBox(Vector3 min, Vector3 max)
        {
            Min = min;
            Max = max;
        }

        // Overlapping or touching on every axis counts.
        public bool Intersects(BoundingBox box)
        {
            return Min.X <= box.Max.X && box.Min.X <= Max.X
                && Min.Y <= box.Max.Y && box.Min.Y <= Max.Y
                && Min.Z <= box.Max.Z && box.Min.Z <= Max.Z;
        }

        // The sphere's centre clamped into the box must lie within the radius (touching counts).
        public bool Intersects(BoundingSphere sphere)
        {
            Vector3 closest = new Vector3(
                MathHelper.Clamp(sphere.Center.X, Min.X, Max.X),
                MathHelper.Clamp(sphere.Center.Y, Min.Y, Max.Y),
                MathHelper.Clamp(sphere.Center.Z, Min.Z, Max.Z));
            return (sphere.Center - closest).LengthSquared() <= sphere.Radius * sphere.Radius;
        }
    }

    public struct BoundingSphere
    {
        public Vector3 Center;
        public float Radius;

        public BoundingSphere(Vector3 center, float radius)
        {
            Center = center;
            Radius = radius;
        }

        public bool Intersects(BoundingBox box)
        {
            return box.Intersects(this);
        }
    }
}
