using System;
using System.Linq;
using Microsoft.Xna.Framework;
using VikingTales.Common.Common.Controls;
using VikingTales.Common.Common.Display;
using VikingTales.Common.Display;
using VikingTales.Common.Localization;

namespace VikingTales.Common.Controls
{
    /// <summary>
    /// The tutorial's text panel over the map screen; one is shown at a time.
    /// </summary>
    static class TutorialPopup
    {
        /// <summary>
        /// NoTap: taps pass to the game and only ClosePopup removes the panel. AbilityButton: the
        /// panel stays above the bottom buttons and the abilities button is framed. OverButtons,
        /// LowerTap: the panel sits at the bottom, over the buttons. Rage, Health: the panel sits
        /// under the hero's lives and rage at the top.
        /// </summary>
        [Flags]
        public enum TutorialOptions
        {
            None = 0,
            NoTap = 1,
            AbilityButton = 2,
            OverButtons = 4,
            LowerTap = 8,
            Rage = 16,
            Health = 32
        }

        private static DisplayObjectContainer _popup;

        /// <summary>
        /// Fades the panel in after additionalDelay ms. Without NoTap a tap anywhere then closes it
        /// and runs completed, and moves the tutorial on to nextStage when one is given.
        /// </summary>
        public static void Show(string text, int nextStage = 0, Action completed = null, TutorialOptions opts = TutorialOptions.None, int additionalDelay = 0)
        {
            ClosePopup();
            var noTap = (opts & TutorialOptions.NoTap) != 0;
            var sp = Game1.Instance.ScreenPoint;
            var panel = DescriptionPopup.CreatePanel(null, Tuple.Create(text, Color.White, 14f),
                Tuple.Create(noTap ? null : LocalResources.Popup_TapToContinue, Color.Gray, 12f));

            DescriptionPopup.TapPopup popup = null;
            if (noTap)
                _popup = new DisplayObjectContainer { Priority = 3 };
            else
            {
                _popup = popup = new DescriptionPopup.TapPopup { Priority = 3 };
                popup.Children.First().Alpha = 0.3f;
                popup.OnClosed += (s, e) =>
                {
                    if (_popup == popup)
                        _popup = null;
                    if (completed != null)
                        completed();
                    if (nextStage != 0)
                        Game1.Instance.GameState.MapModel.Tutorial(nextStage);
                };
            }

            var height = Game1.Instance.ScaledDisplayHeight;
            var y = (height - panel.ActualHeight) / 2;
            if ((opts & (TutorialOptions.Rage | TutorialOptions.Health)) != 0)
                y = 60 * sp;
            if ((opts & (TutorialOptions.OverButtons | TutorialOptions.LowerTap)) != 0)
                y = height - panel.ActualHeight - 4 * sp;
            if ((opts & TutorialOptions.AbilityButton) != 0)
            {
                y = height - panel.ActualHeight - 54 * sp;
                // Framed where MapInterface places the 40-point button.
                _popup.AddChild(new RectangleShape(44, 44, Colors.Yellow1) { Scale = sp }, (Game1.Instance.ScaledDisplayWidth - 40 * sp * Game1.Scale) / 2 - 2 * sp, height - 50 * sp);
            }
            _popup.AddChild(panel, (Game1.Instance.ScaledDisplayWidth - panel.ActualWidth) / 2, y);

            // Taps are taken only once the panel is fully shown, so a tap during the delay does not
            // skip a text nobody has read.
            var shown = _popup;
            shown.Alpha = 0;
            shown.TweenFloat(-additionalDelay / 300f, 1, additionalDelay + 300, a => shown.Alpha = Math.Max(0, a), () =>
            {
                if (popup != null)
                    popup.AutoClose = true;
            });
            Game1.Instance.ScreenManager.ActiveScreen.AddChild(shown);
        }

        public static void ClosePopup()
        {
            if (_popup == null)
                return;
            _popup.Parent.RemoveChild(_popup);
            _popup = null;
        }
    }
}
