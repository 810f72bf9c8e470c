// Stand-in for XNA Framework 3.1: the graphics device, textures, render targets, sprite batch,
// fonts and effects, written from what the game calls. It draws no pixels: the strings a frame
// draws are written to standard output as one line when Present is called.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Xna.Framework.Graphics
{
    public enum SurfaceFormat { Color }
    public enum TextureUsage { None }
    public enum RenderTargetUsage { DiscardContents }
    public enum SpriteBlendMode { None, AlphaBlend }
    public enum SpriteSortMode { Deferred }
    public enum SaveStateMode { None }
    public enum SpriteEffects { None }
    public enum Blend { One, SourceAlpha, InverseSourceAlpha }
    public enum PrimitiveType { PointList }
    public enum VertexElementFormat { Single, Vector3, Color }
    public enum VertexElementMethod { Default }
    public enum VertexElementUsage { Position, Normal, Color, TextureCoordinate }

    public struct Viewport
    {
        public int X, Y, Width, Height;
    }

    public class PresentationParameters
    {
        public int BackBufferWidth, BackBufferHeight;
    }

    public class DisplayMode
    {
        /// <summary>
        /// Fixed here; XNA reports the current display mode's format.
        /// </summary>
        public SurfaceFormat Format { get { return SurfaceFormat.Color; } }
    }

    public class RenderState
    {
        public bool AlphaBlendEnable { get; set; }
        public bool PointSpriteEnable { get; set; }
        public Blend SourceBlend { get; set; }
        public Blend DestinationBlend { get; set; }
    }

    public struct VertexElement
    {
        /// <summary>
        /// All arguments are dropped; XNA keeps them and exposes them as properties.
        /// </summary>
        public VertexElement(short stream, short offset, VertexElementFormat elementFormat,
            VertexElementMethod elementMethod, VertexElementUsage elementUsage, byte usageIndex)
        {
        }
    }

    public class VertexDeclaration
    {
        public VertexDeclaration(GraphicsDevice graphicsDevice, VertexElement[] elements)
        {
            if (elements == null || elements.Length == 0)
                throw new ArgumentNullException("elements");
        }
    }

    public class GraphicsDevice
    {
        List<string> strings = new List<string>();
        string lastLine;
        RenderTarget renderTarget;

        /// <summary>
        /// XNA takes an adapter, device type, window and presentation parameters; here only the
        /// size is given, and it sets the viewport and back buffer.
        /// </summary>
        public GraphicsDevice(int width, int height)
        {
            Viewport = new Viewport { Width = width, Height = height };
            PresentationParameters = new PresentationParameters { BackBufferWidth = width, BackBufferHeight = height };
            DisplayMode = new DisplayMode();
            RenderState = new RenderState();
        }

        public Viewport Viewport { get; private set; }
        public PresentationParameters PresentationParameters { get; private set; }
        public DisplayMode DisplayMode { get; private set; }
        public RenderState RenderState { get; private set; }
        public VertexDeclaration VertexDeclaration { get; set; }

        /// <summary>
        /// Points drawn since the device was made: what this stand-in renders instead of pixels.
        /// </summary>
        internal int PrimitivesDrawn { get; private set; }

        /// <summary>
        /// Empty: XNA fills the render target with the colour.
        /// </summary>
        public void Clear(Color color) { }

        /// <summary>
        /// Any index gets the one target last set, unlike XNA's separate slots.
        /// </summary>
        public RenderTarget GetRenderTarget(int renderTargetIndex) { return renderTarget; }

        public void SetRenderTarget(int renderTargetIndex, RenderTarget2D renderTarget)
        {
            this.renderTarget = renderTarget;
        }

        public void DrawUserPrimitives<T>(PrimitiveType primitiveType, T[] vertexData, int vertexOffset, int primitiveCount)
        {
            if (VertexDeclaration == null)
                throw new InvalidOperationException("A vertex declaration must be set before drawing.");
            if (vertexOffset < 0 || primitiveCount <= 0 || vertexOffset + primitiveCount > vertexData.Length)
                throw new ArgumentOutOfRangeException("primitiveCount");
            // Nothing reaches a device, unlike XNA; only the primitive count is added up.
            PrimitivesDrawn += primitiveCount;
        }

        internal void AddString(string text) { strings.Add(text); }

        /// <summary>
        /// Writes the frame's strings as one line, joined by " | ", when it differs from the last.
        /// </summary>
        public void Present()
        {
            string line = string.Join(" | ", strings);
            strings.Clear();
            if (line != lastLine)
                Console.WriteLine(line);
            lastLine = line;
        }
    }

    public abstract class Texture
    {
    }

    public class Texture2D : Texture
    {
        /// <summary>
        /// Device, level count and usage are ignored and no pixel memory is made, unlike XNA.
        /// </summary>
        public Texture2D(GraphicsDevice graphicsDevice, int width, int height, int numberLevels,
            TextureUsage usage, SurfaceFormat format)
        {
            Width = width;
            Height = height;
            Format = format;
        }

        public int Width { get; private set; }
        public int Height { get; private set; }
        public SurfaceFormat Format { get; private set; }
    }

    public abstract class RenderTarget
    {
    }

    public class RenderTarget2D : RenderTarget
    {
        GraphicsDevice device;
        Texture2D texture;

        public RenderTarget2D(GraphicsDevice graphicsDevice, int width, int height, int numberLevels,
            SurfaceFormat format, RenderTargetUsage usage)
        {
            device = graphicsDevice;
            texture = new Texture2D(graphicsDevice, width, height, numberLevels, TextureUsage.None, format);
        }

        public int Width { get { return texture.Width; } }
        public int Height { get { return texture.Height; } }
        public SurfaceFormat Format { get { return texture.Format; } }

        /// <summary>
        /// Nothing is held on a device here, so there is nothing to free.
        /// </summary>
        public void Dispose() { }

        /// <summary>
        /// As in XNA, the texture can be taken only once the target is no longer set.
        /// </summary>
        public Texture2D GetTexture()
        {
            if (device.GetRenderTarget(0) == this)
                throw new InvalidOperationException("The render target is still set on the device.");
            return texture;
        }
    }

    public class SpriteFont
    {
        internal SpriteFont(float size, float spacing)
        {
            Size = size;
            Spacing = spacing;
        }

        internal float Size { get; private set; }
        internal float Spacing { get; private set; }
        /// <summary>
        /// XNA reads this from the font; here it is Size × 1.2 rounded up, so size 14 gives 16.8,
        /// hence 17.
        /// </summary>
        public int LineSpacing { get { return (int)Math.Ceiling(Size * 1.2f); } }

        /// <summary>
        /// Every character is half the font size wide plus the spacing; every line is LineSpacing
        /// high.
        /// </summary>
        public Vector2 MeasureString(string text)
        {
            string[] lines = text.Split('\n');
            // For "ab\ncde" at size 10 with spacing 1, the width is 3 × 6 = 18 and the height is 2
            // × 12 = 24.
            return new Vector2(lines.Max(l => l.Length) * (Size / 2 + Spacing), lines.Length * LineSpacing);
        }
    }

    public class SpriteBatch
    {
        GraphicsDevice device;
        bool begun;

        public SpriteBatch(GraphicsDevice graphicsDevice)
        {
            if (graphicsDevice == null)
                throw new ArgumentNullException("graphicsDevice");
            device = graphicsDevice;
        }

        public void Begin()
        {
            Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Deferred, SaveStateMode.None, Matrix.Identity);
        }

        public void Begin(SpriteBlendMode blendMode, SpriteSortMode sortMode, SaveStateMode stateMode)
        {
            Begin(blendMode, sortMode, stateMode, Matrix.Identity);
        }

        /// <summary>
        /// The modes and matrix are ignored; XNA applies them to the sprites.
        /// </summary>
        public void Begin(SpriteBlendMode blendMode, SpriteSortMode sortMode, SaveStateMode stateMode, Matrix transformMatrix)
        {
            if (begun)
                throw new InvalidOperationException("End must be called before Begin can be called again.");
            begun = true;
        }

        public void End()
        {
            if (!begun)
                throw new InvalidOperationException("Begin must be called before End.");
            begun = false;
        }

        void check(object texture)
        {
            if (texture == null)
                throw new ArgumentNullException("texture");
            if (!begun)
                throw new InvalidOperationException("Begin must be called before drawing.");
        }

        /// <summary>
        /// No sprite is queued or drawn, unlike XNA; only the checks run.
        /// </summary>
        public void Draw(Texture2D texture, Vector2 position, Color color) { check(texture); }

        public void Draw(Texture2D texture, Rectangle destinationRectangle, Color color) { check(texture); }

        public void Draw(Texture2D texture, Vector2 position, Rectangle? sourceRectangle, Color color,
            float rotation, Vector2 origin, float scale, SpriteEffects effects, float layerDepth)
        {
            check(texture);
        }

        public void DrawString(SpriteFont spriteFont, string text, Vector2 position, Color color)
        {
            check(spriteFont);
            // Only the text is kept for Present; position and colour are ignored.
            device.AddString(text);
        }

        public void DrawString(SpriteFont spriteFont, string text, Vector2 position, Color color,
            float rotation, Vector2 origin, float scale, SpriteEffects effects, float layerDepth)
        {
            DrawString(spriteFont, text, position, color);
        }

        public void DrawString(SpriteFont spriteFont, string text, Vector2 position, Color color,
            float rotation, Vector2 origin, Vector2 scale, SpriteEffects effects, float layerDepth)
        {
            DrawString(spriteFont, text, position, color);
        }
    }

    public class EffectParameter
    {
        internal object Value { get; private set; }

        public void SetValue(bool value) { Value = value; }
        public void SetValue(float value) { Value = value; }
        public void SetValue(Vector2 value) { Value = value; }
        public void SetValue(Vector3 value) { Value = value; }
        public void SetValue(Vector4 value) { Value = value; }
        public void SetValue(Matrix value) { Value = value; }
        public void SetValue(Texture value) { Value = value; }
    }

    public class EffectParameterCollection
    {
        Dictionary<string, EffectParameter> parameters = new Dictionary<string, EffectParameter>();

        internal EffectParameterCollection(IEnumerable<string> names)
        {
            foreach (string name in names)
                parameters[name] = new EffectParameter();
        }

        /// <summary>
        /// A name the effect does not declare gives null, as in XNA.
        /// </summary>
        public EffectParameter this[string name]
        {
            get
            {
                EffectParameter parameter;
                parameters.TryGetValue(name, out parameter);
                return parameter;
            }
        }
    }

    public class EffectPass
    {
        /// <summary>
        /// Empty: XNA applies the pass's device states here.
        /// </summary>
        public void Begin() { }
        public void End() { }
    }

    public class EffectTechnique
    {
        internal EffectTechnique(List<EffectPass> passes)
        {
            Passes = passes;
        }

        public IList<EffectPass> Passes { get; private set; }
    }

    public class Effect
    {
        bool begun;

        internal Effect(IEnumerable<string> parameters, List<EffectTechnique> techniques)
        {
            Parameters = new EffectParameterCollection(parameters);
            CurrentTechnique = techniques.FirstOrDefault();
        }

        public EffectParameterCollection Parameters { get; private set; }
        public EffectTechnique CurrentTechnique { get; set; }

        public void Begin()
        {
            if (begun)
                throw new InvalidOperationException("End must be called before Begin can be called again.");
            begun = true;
        }

        public void End() { begun = false; }
    }
}
