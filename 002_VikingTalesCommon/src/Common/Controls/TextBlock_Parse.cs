using System.Collections.Generic;

namespace VikingTales.Common.Common.Controls
{
    internal partial class TextBlock
    {
        /// <summary>
        /// One chunk a line, in TextColor. Lines break at each '\n' and, when the block has a
        /// width, between words so that no line is wider than the block.
        /// </summary>
        private IEnumerable<TextChunk> _ParseTextToChunks(string text)
        {
            var chunks = new List<TextChunk>();
            if (string.IsNullOrEmpty(text)) return chunks;

            foreach (var paragraph in text.Replace("\r", string.Empty).Split('\n'))
            {
                var line = string.Empty;
                foreach (var word in paragraph.Split(' '))
                {
                    var candidate = line.Length == 0 ? word : line + " " + word;
                    if (_width > 0 && line.Length > 0 && Font.MeasureString(candidate, FontSize).X > _width)
                    {
                        chunks.Add(new TextChunk { Color = TextColor, Text = line, EndsWithNewLine = true });
                        candidate = word;
                    }
                    line = candidate;
                }
                chunks.Add(new TextChunk { Color = TextColor, Text = line, EndsWithNewLine = true });
            }
            return chunks;
        }
    }
}
