// Stand-in for XNA Framework 3.1: Matrix, written from what the game calls.
using System;

namespace Microsoft.Xna.Framework
{
    // Row-major, row vectors, translation in M41..M43. System.Numerics.Matrix4x4
    // uses the same layout, so the math is handed on to it.
    public struct Matrix
    {
        public float M11, M12, M13, M14;
        public float M21, M22, M23, M24;
        public float M31, M32, M33, M34;
        public float M41, M42, M43, M44;

        public static Matrix Identity
        {
            get { return From(System.Numerics.Matrix4x4.Identity); }
        }

        public static Matrix CreateRotationX(float radians)
        {
            return From(System.Numerics.Matrix4x4.CreateRotationX(radians));
        }

        public static Matrix CreateRotationY(float radians)
        {
            return From(System.Numerics.Matrix4x4.CreateRotationY(radians));
        }

        public static Matrix CreateRotationZ(float radians)
        {
            return From(System.Numerics.Matrix4x4.CreateRotationZ(radians));
        }

        public static Matrix CreateScale(float x, float y, float z)
        {
            return From(System.Numerics.Matrix4x4.CreateScale(x, y, z));
        }

        public static Matrix CreateTranslation(float x, float y, float z)
        {
            return From(System.Numerics.Matrix4x4.CreateTranslation(x, y, z));
        }

        public static Matrix CreateTranslation(Vector3 position)
        {
            return CreateTranslation(position.X, position.Y, position.Z);
        }

        public static Matrix CreateLookAt(Vector3 cameraPosition, Vector3 cameraTarget, Vector3 cameraUpVector)
        {
            return From(System.Numerics.Matrix4x4.CreateLookAt(
                ToNumerics(cameraPosition), ToNumerics(cameraTarget), ToNumerics(cameraUpVector)));
        }

        public static Matrix CreateOrthographic(float width, float height, float zNearPlane, float zFarPlane)
        {
            return From(System.Numerics.Matrix4x4.CreateOrthographic(width, height, zNearPlane, zFarPlane));
        }

        public static Matrix operator *(Matrix a, Matrix b)
        {
            return From(To(a) * To(b));
        }

        private static System.Numerics.Vector3 ToNumerics(Vector3 v)
        {
            return new System.Numerics.Vector3(v.X, v.Y, v.Z);
        }

        private static System.Numerics.Matrix4x4 To(Matrix m)
        {
            return new System.Numerics.Matrix4x4(
                m.M11, m.M12, m.M13, m.M14,
                m.M21, m.M22, m.M23, m.M24,
                m.M31, m.M32, m.M33, m.M34,
                m.M41, m.M42, m.M43, m.M44);
        }

        private static Matrix From(System.Numerics.Matrix4x4 n)
        {
            Matrix m;
            m.M11 = n.M11; m.M12 = n.M12; m.M13 = n.M13; m.M14 = n.M14;
            m.M21 = n.M21; m.M22 = n.M22; m.M23 = n.M23; m.M24 = n.M24;
            m.M31 = n.M31; m.M32 = n.M32; m.M33 = n.M33; m.M34 = n.M34;
            m.M41 = n.M41; m.M42 = n.M42; m.M43 = n.M43; m.M44 = n.M44;
            return m;
        }
    }
}
