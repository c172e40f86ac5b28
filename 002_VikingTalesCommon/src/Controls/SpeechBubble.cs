using Microsoft.Xna.Framework;
using VikingTales.Common.Common.Controls;
using VikingTales.Common.Common.Display;
using VikingTales.Common.Display;

namespace VikingTales.Common.Controls
{
    /// <summary>
    /// A white box with the words in black, shown over a character.
    /// </summary>
    class SpeechBubble : DisplayObjectContainer
    {
        public SpeechBubble(string text)
        {
            AddChild(new RectangleShape(130, 40, Color.White) { IsFilled = true });
            AddChild(new TextBlock(120, 36) { Text = text, TextColor = Color.Black, FontSize = 6 }, 5, 2);
        }
    }
}
