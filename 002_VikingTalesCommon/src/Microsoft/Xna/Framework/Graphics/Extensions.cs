using Microsoft.Xna.Framework;

namespace Microsoft.Xna.Framework.Graphics
{
    static class Extensions
    {
        /// <summary>
        /// Width is the widest line, and characters missing from the font are skipped. Height is
        /// one LineSpacing plus one more per newline that is not the last character. Empty text
        /// gives (0, LineSpacing).
        /// </summary>
        public static Vector2 MyMeasureString(this SpriteFont font, string text )
        {
            Vector2 size = Vector2.Zero;
 
            // Keep track of current width of line (single or multiline string), and 
                        // for multiline strings, keep track of greatest width.
            float width = 0;
            // For multiline strings, track height, since this height will generally 
                        // be greater than the value returned by font.LineSpacing.
            float height = 0;
 
            // This retrieves the dictionary containing Glyph structures for every 
            // character in the font.
            var dictionary = font.GetGlyphs();
 
            for (int characterIndex = 0; characterIndex < text.Length; characterIndex++)
            {
                // Because we can, we'll work with characters instead of strings of 
                // length one.
                char character = text[characterIndex];
 
                // If we're moving to a new line...
                if (character == '\n')
                {
                    if (width > size.X) size.X = width;
                    // Kick that line spacing! 
                    if (characterIndex < (text.Length - 1)) height += font.LineSpacing;
                    width = 0;
                    continue;
                }
 
                // Make sure the font actually contains the character.
                if (!dictionary.ContainsKey(character)) continue;
 
                SpriteFont.Glyph glyph = dictionary[character];
 
                // Add any space between characters.  
                if (width > 0) width += font.Spacing;
                width += glyph.WidthIncludingBearings;
            }
 
            // If the user hasn't yet moved to the next line, we need to make sure the 
            // size of the final line is considered.
            if (width > size.X) size.X = width;
 
            size.Y = height + font.LineSpacing;
 
            return size;
        }
    }
}
