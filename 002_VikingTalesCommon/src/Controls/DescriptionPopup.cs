using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input.Touch;
using VikingTales.Common.Common.Controls;
using VikingTales.Common.Common.Display;
using VikingTales.Common.Display;
using VikingTales.Common.Localization;

namespace VikingTales.Common.Controls
{
    /// <summary>
    /// A dimmed screen with a framed panel: title, picture and description. A tap anywhere closes
    /// it and then runs onClose.
    /// </summary>
    static class DescriptionPopup
    {
        /// <summary>
        /// isMessage is set for messages the game waits on (a boss is dead), so the hint reads "tap
        /// to continue" rather than "tap to close". title and imageName may be null.
        /// </summary>
        public static void Show(string title, string description, string imageName, Action onClose = null, bool isMessage = false)
        {
            var popup = new TapPopup { Scale = Game1.Scale, Priority = 20, AutoClose = true };
            var panel = CreatePanel(imageName,
                Tuple.Create(title, Colors.Yellow1, 18f),
                Tuple.Create(description, Color.White, 14f),
                Tuple.Create(isMessage ? LocalResources.Popup_TapToContinue : LocalResources.Popup_TapToClose, Color.Gray, 12f));
            popup.AddChild(panel, (Game1.Instance.ScaledDisplayWidth - panel.ActualWidth) / 2, (Game1.Instance.ScaledDisplayHeight - panel.ActualHeight) / 2);
            if (onClose != null)
                popup.OnClosed += (s, e) => onClose();
            Game1.Instance.ScreenManager.AddChild(popup);
        }

        /// <summary>
        /// A framed panel 90% of the screen wide, in points (scaled by Game1.ScreenPoint): the
        /// picture, then each non-empty text (text, colour, font size) centred under the one before.
        /// </summary>
        internal static DisplayObjectContainer CreatePanel(string imageName, params Tuple<string, Color, float>[] texts)
        {
            var width = Game1.Instance.ScaledDisplayWidth / Game1.Instance.ScreenPoint * 0.9f;
            var panel = new DisplayObjectContainer { Scale = Game1.Instance.ScreenPoint };
            var y = 10f;
            if (imageName != null)
            {
                var image = new SpriteDisplayObject(imageName);
                image.Scale = 48 / image.Height;
                panel.AddChild(image, (width - image.Width * image.Scale) / 2, y);
                y += 56;
            }
            var font = Game1.Instance.BitFont;
            foreach (var text in texts.Where(x => !string.IsNullOrEmpty(x.Item1)))
            {
                panel.AddChild(new TextBlock(width - 20) { Text = text.Item1, TextColor = text.Item2, FontSize = text.Item3, TextHAlignment = TextHAlignment.Center }, 10, y);
                // The lines the block wraps into, with a tenth to spare for breaks between words.
                var lines = text.Item1.Split('\n').Sum(x => Math.Max(1, (int)Math.Ceiling(font.MeasureString(x, text.Item3).X * 1.1f / (width - 20))));
                y += lines * font.MeasureString("A", text.Item3).Y + 6;
            }
            panel.AddChild(new RectangleShape(width, y + 4, Color.Black) { IsFilled = true, Alpha = 0.85f, Priority = -1 }, 0, 0);
            panel.AddChild(new RectangleShape(width, y + 4, Colors.Yellow1) { Priority = -1 }, 0, 0);
            return panel;
        }

        /// <summary>
        /// Closed by any tap once AutoClose is set. The dimmed background takes every gesture, so
        /// nothing under it reacts, and BasePopup's own AutoClose never sees a tap it left unhandled.
        /// </summary>
        internal class TapPopup : BasePopup
        {
            public override void OnGesture(TouchGestureArgs args)
            {
                base.OnGesture(args);
                if (AutoClose && args.IsHandled && args.Gesture.GestureType == GestureType.Tap)
                    Close();
            }
        }
    }
}
