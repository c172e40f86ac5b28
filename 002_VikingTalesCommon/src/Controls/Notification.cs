using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using VikingTales.Common.Common.Controls;
using VikingTales.Common.Common.Display;
using VikingTales.Common.Display;

namespace VikingTales.Common.Controls
{
    /// <summary>
    /// A short message over the active screen that fades out by itself; one shown while others
    /// are still up goes below them.
    /// </summary>
    static class Notification
    {
        /// <summary>
        /// The messages still on the screen.
        /// </summary>
        public static readonly List<DisplayObject> Shown = new List<DisplayObject>();

        public static DisplayObject Show(string text)
        {
            var game = Game1.Instance;
            var width = game.ScaledDisplayWidth * 0.8f;
            var panel = new DisplayObjectContainer { Priority = 30 };
            panel.AddChild(new RectangleShape(width, 30 * game.ScreenPoint, Color.Black * 0.8f) { IsFilled = true });
            panel.AddChild(new TextBlock(width, 30 * game.ScreenPoint)
            {
                Text = text,
                TextHAlignment = TextHAlignment.Center,
                TextColor = Colors.Yellow2,
                FontSize = 12 * game.ScreenPoint
            });
            var y = Shown.Count == 0 ? game.ScaledDisplayHeight * 0.4f : Shown.Max(x => x.Y) + 32 * game.ScreenPoint;
            game.ScreenManager.AddChild(panel, game.ScaledDisplayWidth * 0.1f, y);
            Shown.Add(panel);
            // The message stays for the first 60% of the time, then fades.
            panel.TweenFloat(1, 0, 2500, a => panel.Alpha = a, () => { Shown.Remove(panel); game.ScreenManager.RemoveChild(panel); }, p => p < 0.6f ? 0 : (p - 0.6f) / 0.4f);
            return panel;
        }
    }
}
