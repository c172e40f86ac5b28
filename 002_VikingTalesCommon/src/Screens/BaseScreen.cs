/*
 * Base for screens: a display container scaled by the game's scale when it is constructed, with a
 * private list of popup entries that hold text.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace VikingTales.Common.Screens
{
    class BaseScreen : Display.DisplayObjectContainer
    {
        private readonly List<PopupInfo> _popups = new List<PopupInfo>();
        public BaseScreen()
        {
            Scale = Game1.Scale;
        }

        class PopupInfo
        {
            public string Text { get; set; }
        }
    }
}
