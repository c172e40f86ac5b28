/*
 * Builds the common frame of a popup menu: a background sprite scaled to fit between the given
 * margins, a header sprite over it, and a centred title text. The frame's scale and top-left
 * corner are stored in ContentScale, ContentX and ContentY, so subclasses can place content
 * relative to the frame. The title comes from titleFunc when given, otherwise from the virtual
 * Title property.
 */
using System;
using Microsoft.Xna.Framework;
using VikingTales.Common.Common.Controls;
using VikingTales.Common.Display;

namespace VikingTales.Common.View.Menus
{
    class BaseMenuView : BasePopup
    {
        protected float ContentScale { get; set; }
        protected float ContentX { get; set; }
        protected float ContentY { get; set; }

        /// <summary>
        /// The title shown when no title function is given.
        /// </summary>
        public virtual string Title { get { return null; } }

        public BaseMenuView(float topMargin, float bottomMargin, Func<string> titleFunc)
        {
            Priority = 1;

            var actualHeight = Game1.ScaledDisplayHeight - topMargin - bottomMargin;

            var menuBack = new SpriteDisplayObject("interface/menu_back");
            ContentScale = Game1.ScaledDisplayWidth/menuBack.Width;
            var scaleByHeight = actualHeight/menuBack.Height;
            // Takes the smaller of the width and height fits so the frame fits both ways, then
            // shrinks it to 90%. For example, ratios of 2 and 1.5 give 1.35.
            ContentScale = Math.Min(ContentScale, scaleByHeight)*0.9f;
            menuBack.Scale = ContentScale;
            menuBack.X = (Game1.ScaledDisplayWidth - menuBack.ActualWidth)/2;

            AddChild(menuBack);

            var menuTitle = new SpriteDisplayObject("interface/menu_up")
                {
                    Scale = ContentScale,
                    X = menuBack.X,
                    Y = menuBack.Y,
                    Priority = 1
                };
            AddChild(menuTitle);

            // Centres the header vertically within the space between the margins. The background
            // is then moved to the same top edge.
            menuTitle.Y = topMargin + (actualHeight - menuTitle.ActualHeight)/2;
            menuBack.Y = menuTitle.Y;

            ContentX = menuBack.X;
            ContentY = menuBack.Y;

            var titleText = new TextBlock(120, 35, VikingTales.Common.Common.Controls.TextVAlignment.Center)
                {
                    TextHAlignment = VikingTales.Common.Common.Controls.TextHAlignment.Center,
                    TextColor = Color.White,
                    TextFunc = titleFunc ?? (() => Title),
                    FontSize = 16,
                    Scale = ContentScale,
                    Priority = 2
                };
            // The title box is offset 45 unscaled units from the frame's left edge, so it stays
            // aligned at any scale.
            AddChild(titleText, ContentX + 45*ContentScale, ContentY);
        }
    }
}
