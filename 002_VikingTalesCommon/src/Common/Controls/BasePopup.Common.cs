/*
 * A popup's constructor lays a translucent full-screen backdrop under its content: a filled
 * rectangle at 0.6 alpha that stops touches reaching what is behind it. With bottomMargin 100 on a
 * 480-high display, it covers the top 380 units.
 */
using VikingTales.Common.Display;
using VikingTales.Common.Common.Display;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input.Touch;
using VikingTales.Common.Common;

namespace VikingTales.Common.Common.Controls
{
    partial class BasePopup : DisplayObjectContainer
    {
        public BasePopup(float bottomMargin = 0, Color? backColor = null)
        {
            // A null backColor becomes black, so the .Value read below always has a color.
            backColor = backColor ?? Color.Black;
            var bg = new RectangleShape(Game1.Instance.ScaledDisplayWidth, Game1.Instance.ScaledDisplayHeight - bottomMargin, backColor.Value)
            {
                IsFilled = true,
                Alpha = 0.6f,
                StopTouchPropagation = true,
                Priority = 0
            };
            AddChild(bg);
        }
    }
}
