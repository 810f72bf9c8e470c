// Stand-in for XNA Framework 3.1: the content manager, written from what the game calls. It loads
// an asset "Folder\\name" from the file under its root beside the program: a Texture2D from .png,
// a SpriteFont from .spritefont, an Effect from .fx and a SoundEffect from .wav.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;

namespace Microsoft.Xna.Framework.Content
{
    public class ContentLoadException : Exception
    {
        public ContentLoadException(string message) : base(message) { }
    }

    public class ContentManager
    {
        static readonly Dictionary<Type, string> extensions = new Dictionary<Type, string>
        {
            { typeof(Texture2D), ".png" },
            { typeof(SpriteFont), ".spritefont" },
            { typeof(Effect), ".fx" },
            { typeof(SoundEffect), ".wav" },
        };

        Dictionary<string, object> loaded = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// The service provider is ignored here, so textures get no device, whereas XNA's content
        /// manager takes its graphics device from that provider.
        /// </summary>
        public ContentManager(IServiceProvider serviceProvider, string rootDirectory)
        {
            RootDirectory = rootDirectory;
        }

        public string RootDirectory { get; set; }

        public T Load<T>(string assetName)
        {
            object asset;
            if (!loaded.TryGetValue(assetName, out asset))
            {
                string file = find(assetName + extensions[typeof(T)]);
                if (file == null)
                    throw new ContentLoadException("Error loading \"" + assetName + "\". File not found.");
                asset = read(typeof(T), file);
                loaded[assetName] = asset;
            }
            return (T)asset;
        }

        /// <summary>
        /// This only forgets the cached assets; XNA's Unload also disposes them.
        /// </summary>
        public void Unload() { loaded.Clear(); }

        /// <summary>
        /// Names match without regard to case, as on Windows and Xbox.
        /// </summary>
        string find(string relativePath)
        {
            string path = Path.Combine(AppContext.BaseDirectory, RootDirectory);
            foreach (string part in relativePath.Split('\\', '/'))
            {
                if (!Directory.Exists(path))
                    return null;
                path = Directory.EnumerateFileSystemEntries(path)
                    .FirstOrDefault(p => string.Equals(Path.GetFileName(p), part, StringComparison.OrdinalIgnoreCase));
                if (path == null)
                    return null;
            }
            return File.Exists(path) ? path : null;
        }

        static object read(Type type, string file)
        {
            if (type == typeof(Texture2D))
                return readTexture(file);
            if (type == typeof(SpriteFont))
            {
                XElement font = XDocument.Load(file).Descendants("Asset").Single();
                return new SpriteFont(float.Parse(font.Element("Size").Value, CultureInfo.InvariantCulture),
                    float.Parse(font.Element("Spacing").Value, CultureInfo.InvariantCulture));
            }
            if (type == typeof(Effect))
                return readEffect(File.ReadAllText(file));
            byte[] wave = File.ReadAllBytes(file);
            if (wave.Length < 12 || readAscii(wave, 0) != "RIFF" || readAscii(wave, 8) != "WAVE")
                throw new ContentLoadException(file + " is not a WAVE file.");
            // The sound carries no samples here: only the header is checked, whereas XNA loads the
            // audio data.
            return new SoundEffect();
        }

        static string readAscii(byte[] data, int offset)
        {
            return System.Text.Encoding.ASCII.GetString(data, offset, 4);
        }

        /// <summary>
        /// Width and height come from the PNG header, big-endian at bytes 16 and 20.
        /// </summary>
        static Texture2D readTexture(string file)
        {
            byte[] png = File.ReadAllBytes(file);
            if (png.Length < 24 || readAscii(png, 12) != "IHDR")
                throw new ContentLoadException(file + " is not a PNG file.");
            int width = (png[16] << 24) | (png[17] << 16) | (png[18] << 8) | png[19];
            int height = (png[20] << 24) | (png[21] << 16) | (png[22] << 8) | png[23];
            // Only the size is taken, with no device and no pixel data, whereas XNA loads the
            // whole image onto the device.
            return new Texture2D(null, width, height, 1, TextureUsage.None, SurfaceFormat.Color);
        }

        /// <summary>
        /// The parameters are the file's global declarations; the techniques and their passes are
        /// those the file declares.
        /// </summary>
        static Effect readEffect(string source)
        {
            // Only names are gathered from the source text here; XNA compiles the effect instead.
            source = Regex.Replace(source, @"//[^\n]*|/\*.*?\*/", "", RegexOptions.Singleline);
            List<string> parameters = new List<string>();
            List<EffectTechnique> techniques = new List<EffectTechnique>();
            List<EffectPass> passes = null;
            int depth = 0;
            string statement = "";
            foreach (char c in source)
            {
                if (c != ';' && c != '{' && c != '}')
                {
                    statement += c;
                    continue;
                }
                string[] words = Regex.Split(statement.Trim(), @"\s+");
                if (c == ';' && depth == 0 && !statement.Contains("("))
                {
                    string[] declaration = Regex.Split(statement.Split(':', '=')[0].Trim(), @"\s+");
                    if (declaration.Length > 1)
                        parameters.Add(declaration[declaration.Length - 1]);
                }
                else if (c == '{' && depth == 0 && words[0] == "technique")
                {
                    passes = new List<EffectPass>();
                    techniques.Add(new EffectTechnique(passes));
                }
                else if (c == '{' && depth == 1 && passes != null && words[0] == "pass")
                    passes.Add(new EffectPass());
                depth += c == '{' ? 1 : c == '}' ? -1 : 0;
                if (depth == 0 && c == '}')
                    passes = null;
                statement = "";
            }
            return new Effect(parameters, techniques);
        }
    }
}
