/*
 * Loads a bitmap font from a zip content file: it decodes the page image "font.png" into a texture
 * and parses glyph metrics from the XML "font.fnt". Every glyph metric and the base size are
 * multiplied by the constructor's scale factor. MeasureString and Draw both scale these metrics by
 * fontSize / SizeBase. Draw divides the source rectangle by the same factor to find each glyph on
 * the unscaled texture. Characters that the font does not define are skipped by both methods.
 */
using System.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using ICSharpCode.SharpZipLib.Zip;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using System.Xml.Linq;
using VikingTales.Common.Dependency;
using VikingTales.Common.Model;

namespace VikingTales.Common.Common
{
    public partial class BitmapFont
    {
        /// <summary>
        /// Glyph metrics in scaled units; both MeasureString and Draw look characters up here by a
        /// linear scan.
        /// </summary>
        private readonly List<GlyphData> _glyphs;
        private readonly Texture2D _texture;
        /// <summary>
        /// Factor that was applied to every glyph metric; Draw divides by it to get back texture
        /// coordinates.
        /// </summary>
        private readonly int _preScale;

        /// <summary>
        /// The font's declared size times the constructor scale; a fontSize passed to MeasureString
        /// or Draw is relative to this.
        /// </summary>
        public float SizeBase { get; private set; }
        public int LineSpacing { get; set; }
        public BitmapFont(ContentManager content, string name, GraphicsDevice graphicDevice, int scale = 1)
        {
            var path = Path.Combine(content.RootDirectory, name + ".zip");
            var fontBytes = Registrar.Service.LoadContentFile(path);

            using (var stream = new MemoryStream(fontBytes))
            {
                var zipFile = new ZipFile(stream);

                using (var pngStream = _GetMemoryStream(zipFile, "font.png"))
                {
                    // The page texture keeps its own size; Draw divides the scaled glyph
                    // rectangles by _preScale to find them on it.
                    _texture = Texture2D.FromStream(graphicDevice, pngStream);
                }
                // Set before the glyphs are parsed, but the parsing uses the local scale, so order
                // here does not matter.
                _preScale = scale;

                using (var fntStream = _GetMemoryStream(zipFile, "font.fnt"))
                {
                    fontBytes = fntStream.ToArray();
                    var xml = Encoding.UTF8.GetString(fontBytes, 0, fontBytes.Length);
                    var doc = XDocument.Parse(xml);
                    // Declaring size 16 with scale 2 gives SizeBase 32, so a later fontSize of 24
                    // draws at 24 / 32 = 0.75.
                    SizeBase = doc.Element("font").Element("info").GetAttributeValue<float>("size") * scale;

                    _glyphs =
                        (from x in doc.Descendants("char")
                         select new GlyphData
                         {
                             // Each id becomes a char, so the table is keyed by UTF-16 code unit.
                             // Duplicate ids make the SingleOrDefault lookups in MeasureString and
                             // Draw throw.
                             Char = (char)x.GetAttributeValue<int>("id"),
                             X = x.GetAttributeValue<int>("x") * scale,
                             Y = x.GetAttributeValue<int>("y") * scale,
                             Width = x.GetAttributeValue<int>("width") * scale,
                             Height = x.GetAttributeValue<int>("height") * scale,
                             XOffset = x.GetAttributeValue<int>("xoffset") * scale,
                             YOffset = x.GetAttributeValue<int>("yoffset") * scale,
                             XAdvance = x.GetAttributeValue<int>("xadvance") * scale
                         }).ToList();

                    // Line height is the tallest scaled glyph. Max throws on an empty sequence, so
                    // a font with no char elements fails here.
                    LineSpacing = _glyphs.Max(x => x.Height);
                }
            }
        }

        public static Task<BitmapFont> Load(ContentManager content, string name, GraphicsDevice graphicDevice)
        {
            // The constructor runs on a task with the default scale of 1; callers await the task
            // to get the finished font.
            return Task.Factory.StartNew(() => new BitmapFont(content, name, graphicDevice));
        }

        public Vector2 MeasureString(string text, float? fontSize = null)
        {
            // Empty text still reports one line of height, unscaled by fontSize.
            if (text == string.Empty)
                return new Vector2(0, LineSpacing);

            var scale = fontSize == null ? 1 : fontSize.Value / SizeBase;
            // Unknown characters drop out, so they add no width, matching Draw, which skips them.
            var glyphs = (from x in text.ToCharArray()
                          let glyph = _glyphs.SingleOrDefault(c => c.Char == x)
                          where glyph != null
                          select glyph).ToArray();
            // Width adds XAdvance per glyph, as Draw advances the pen.
            return new Vector2(glyphs.Sum(x => x.XAdvance * scale), LineSpacing * scale);
        }

        public void Draw(SpriteBatch spriteBatch, string text, Vector2 position, Color color, float? fontSize = null)
        {
            var xOff = position.X;
            var yOff = position.Y;
            var scale = fontSize == null ? 1 : fontSize.Value / SizeBase;
            foreach (var x in text)
            {
                var g = _glyphs.SingleOrDefault(c => c.Char == x);
                if (g == null) continue;
                var xy = new Vector2(xOff + g.XOffset * scale, yOff + g.YOffset * scale);
                // Metrics were multiplied by _preScale, so this integer division is exact. With
                // scale 2, a glyph at texture x 10 is stored as 20 and read back as 10.
                var source = new Rectangle(g.X / _preScale, g.Y / _preScale, g.Width / _preScale, g.Height / _preScale);
                // The source is in texture units, so it is drawn at scale * _preScale to reach the
                // scaled size that the offsets and advances assume.
                spriteBatch.Draw(_texture, xy, source, color, 0f, Vector2.Zero, new Vector2(scale * _preScale, scale * _preScale), SpriteEffects.None, 0f);
                xOff += g.XAdvance * scale;
            }
        }

        class GlyphData
        {
            public char Char { get; set; }
            public int X { get; set; }
            public int Y { get; set; }
            public int Width { get; set; }
            public int Height { get; set; }
            public int XOffset { get; set; }
            public int YOffset { get; set; }
            public int XAdvance { get; set; }
            /// <summary>
            /// Uses the scaled coordinates, not the texture coordinates that Draw computes.
            /// </summary>
            public Rectangle SourceRectangle { get { return new Rectangle(X, Y, Width, Height); } }
        }
    }
}
