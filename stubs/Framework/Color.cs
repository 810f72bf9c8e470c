// Stand-in for XNA Framework 3.1: Color and Rectangle, written from what the game calls.
using System;

namespace Microsoft.Xna.Framework
{
    public struct Color
    {
        private byte r;
        private byte g;
        private byte b;
        private byte a;

        public Color(byte r, byte g, byte b, byte a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        // Each channel 0..1, clamped, scaled by 255 and rounded.
        public Color(float r, float g, float b, float a)
        {
            this.r = ToByte(r);
            this.g = ToByte(g);
            this.b = ToByte(b);
            this.a = ToByte(a);
        }

        public byte R { get { return r; } }
        public byte G { get { return g; } }
        public byte B { get { return b; } }
        public byte A { get { return a; } }

        public Vector4 ToVector4()
        {
            return new Vector4(r / 255f, g / 255f, b / 255f, a / 255f);
        }

        public static Color White { get { return Opaque(255, 255, 255); } }
        public static Color Black { get { return Opaque(0, 0, 0); } }
        public static Color Gray { get { return Opaque(128, 128, 128); } }
        public static Color DarkGray { get { return Opaque(169, 169, 169); } }
        public static Color LightGray { get { return Opaque(211, 211, 211); } }
        public static Color MediumOrchid { get { return Opaque(186, 85, 211); } }
        public static Color Yellow { get { return Opaque(255, 255, 0); } }
        public static Color Red { get { return Opaque(255, 0, 0); } }
        public static Color DarkRed { get { return Opaque(139, 0, 0); } }
        public static Color LightBlue { get { return Opaque(173, 216, 230); } }

        private static Color Opaque(byte r, byte g, byte b)
        {
            return new Color(r, g, b, (byte)255);
        }

        private static byte ToByte(float value)
        {
            return (byte)MathF.Round(MathHelper.Clamp(value, 0f, 1f) * 255f);
        }
    }

    public struct Rectangle
    {
        public int X;
        public int Y;
        public int Width;
        public int Height;

        public Rectangle(int x, int y, int width, int height)
        {
            X = x;
            Y = y;
            Width = width;
            Height = height;
        }
    }
}
