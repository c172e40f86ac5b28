using System.IO;
using ICSharpCode.SharpZipLib.Zip;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace VikingTales.Common.Common
{
    public partial class BitmapFont
    {
        /// <summary>
        /// As the other constructor, with spacing extra pixels between letters.
        /// </summary>
        public BitmapFont(ContentManager content, string name, GraphicsDevice graphicDevice, int spacing, int scale = 1)
            : this(content, name, graphicDevice, scale)
        {
            _glyphs.ForEach(x => x.XAdvance += spacing * scale);
        }

        /// <summary>
        /// Copies a zip entry into a stream positioned at its start.
        /// </summary>
        private static MemoryStream _GetMemoryStream(ZipFile zip, string entry)
        {
            var stream = new MemoryStream();
            using (var input = zip.GetInputStream(zip.GetEntry(entry)))
            {
                input.CopyTo(stream);
            }
            stream.Position = 0;
            return stream;
        }
    }
}
