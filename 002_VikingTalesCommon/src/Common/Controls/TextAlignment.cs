/*
 * Two enums for text alignment: a horizontal choice of Left, Center or Right, and a vertical
 * choice of Top, Center or Bottom.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using VikingTales.Common.Display;

namespace VikingTales.Common.Common.Controls
{
    public enum TextHAlignment
    {
        Left,
        Center,
        Right
    }

    public enum TextVAlignment
    {
        Top,
        Center,
        Bottom
    }
}
