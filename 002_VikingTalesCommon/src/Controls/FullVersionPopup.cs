/*
 * Shows a full-screen popup offering the full version. It has four text blocks and two buttons,
 * each button marked with a triangle sprite. Show mutes sound, storing the earlier mute state in a
 * static field, sets IsShown and adds the popup to the active screen. The purchase button calls
 * Game1.BuyFullVersion. On success the popup closes and the optional callback runs; on failure a
 * notification appears and the popup stays open. The back button closes the popup and opens the
 * main menu. Close clears IsShown and unmutes only if sound was on before Show.
 */
using System;
using Microsoft.Xna.Framework;
using VikingTales.Common.Common.Controls;
using VikingTales.Common.Common.Display;
using VikingTales.Common.Display;
using VikingTales.Common.Localization;
using VikingTales.Common.Model;
using VikingTales.Common.Model.Characters;

namespace VikingTales.Common.Controls
{
    class FullVersionPopup : BasePopup
    {
        /// <summary>
        /// Takes the owning popup so the button handlers can call its Close and read its _onSuccess
        /// callback.
        /// </summary>
        class Content : DisplayObjectContainer
        {
            public Content(FullVersionPopup parent)
            {
                // An opaque black rectangle over the whole display hides the screen behind the
                // popup.
                var rect = new RectangleShape(Game1.ScaledDisplayWidth, Game1.ScaledDisplayHeight, Color.Black)
                {
                    IsFilled = true,
                };

                AddChild(rect);
                var text = new TextBlock(Game1.ScaledDisplayWidth * 0.8f)
                {
                    Text = LocalResources.FullVersionPopup_CONGRATULATIONS,
                    TextColor = Colors.Yellow2,
                    FontSize = 16 * Game1.ScreenPoint,
                    TextHAlignment = TextHAlignment.Center,
                };
                // Each text block is 80% of the display wide and starts at a 10% left margin; the
                // Y positions 21, 62, 158 and 261 are in screen points.
                AddChild(text, 0.1f * Game1.ScaledDisplayWidth, 21 * Game1.ScreenPoint);

                text = new TextBlock(Game1.ScaledDisplayWidth * 0.8f)
                {
                    Text = LocalResources.FullVersionPopup_YouHaveCompleted,
                    TextColor = Colors.Yellow2,
                    FontSize = 16 * Game1.ScreenPoint,
                    TextHAlignment = TextHAlignment.Left,
                };
                AddChild(text, 0.1f * Game1.ScaledDisplayWidth, 62 * Game1.ScreenPoint);

                text = new TextBlock(Game1.ScaledDisplayWidth * 0.8f)
                {
                    Text = LocalResources.FullVersionPopup_Features,
                    TextColor = Colors.Yellow2,
                    FontSize = 16 * Game1.ScreenPoint,
                    TextHAlignment = TextHAlignment.Left,
                };
                AddChild(text, 0.1f * Game1.ScaledDisplayWidth, 158 * Game1.ScreenPoint);

                // The discount line uses a colour parsed from a hex string instead of
                // Colors.Yellow2.
                text = new TextBlock(Game1.ScaledDisplayWidth * 0.8f)
                {
                    Text = LocalResources.FullVersionPopup_Discount,
                    TextColor = "d69c41".ToColor(),
                    FontSize = 16 * Game1.ScreenPoint,
                    TextHAlignment = TextHAlignment.Left,
                };
                AddChild(text, 0.1f * Game1.ScaledDisplayWidth, 261 * Game1.ScreenPoint);

                var mark1 = new SpriteDisplayObject("interface/yes_no_triangle");
                // The whole button is scaled by ScreenPoint, so its size, font size 16 and the
                // mark offsets are given in unscaled units, unlike the text blocks above.
                var button = new Button(LocalResources.FullVersionPopup_PURCHASENOW, 150, 20)
                {
                    TextBlock =
                    {
                        TextColor = Color.White,
                        FontSize = 16,
                        TextHAlignment = TextHAlignment.Left,
                    },
                    Scale = Game1.ScreenPoint
                };
                button.Click += delegate
                {
                    // BuyFullVersion reports through a bool callback.
                    Game1.BuyFullVersion(result =>
                                         {
                                             if (result)
                                             {
                                                 parent.Close();
                                                 // The success callback is optional, because Show may
                                                 // receive null.
                                                 if (parent._onSuccess != null)
                                                     parent._onSuccess();
                                             }
                                             else
                                             {
                                                 Notification.Show("FAILED");
                                             }
                                         });
                };
                button.AddChild(mark1);
                // The label starts 3 units to the right of the mark's scaled width, and the mark
                // is moved down 7 units.
                button.TextBlock.X = mark1.Width * mark1.Scale + 3;
                mark1.Y = 7;
                AddChild(button, 0.1f * Game1.ScaledDisplayWidth, 300 * Game1.ScreenPoint);


                // The second button reuses the same mark layout and sits 60 screen points below
                // the first.
                mark1 = new SpriteDisplayObject("interface/yes_no_triangle");
                button = new Button(LocalResources.FullVersionPopup_BACKTOMENU, 150, 20)
                {
                    TextBlock =
                    {
                        TextColor = Color.White,
                        FontSize = 16,
                        TextHAlignment = TextHAlignment.Left,
                    },
                    Scale = Game1.ScreenPoint
                };
                button.Click += (s, e) =>
                {
                    parent.Close();
                    // The popup closes first, so mute state and IsShown are restored before the
                    // main menu is shown.
                    Game1.ScreenManager.ActivateMainMenuScreen();
                };
                button.AddChild(mark1);
                button.TextBlock.X = mark1.Width * mark1.Scale + 3;
                mark1.Y = 7;
                AddChild(button, 0.1f * Game1.ScaledDisplayWidth, 360 * Game1.ScreenPoint);
            }
        }

        Action _onSuccess;

        /// <summary>
        /// Static flag other code can check while a popup of this type is on screen.
        /// </summary>
        public static bool IsShown { get; private set; }

        public FullVersionPopup()
            : base()
        {
            var content = new Content(this);
            AddChild(content);
            Priority = 2;
        }

        /// <summary>
        /// Shared by every instance; Close uses the value from the latest Show.
        /// </summary>
        static bool _wasMuted;

        public static void Show(Action onSuccess)
        {
            _wasMuted = Game1.Instance.SoundManager.IsMuted;
            if (!_wasMuted)
                Game1.Instance.SoundManager.IsMuted = true;

            var popup = new FullVersionPopup
            {
                _onSuccess = onSuccess
            };
            IsShown = true;
            // Added to the active screen rather than directly to the screen manager.
            Game1.Instance.ScreenManager.ActiveScreen.AddChild(popup);
        }

        public override void Close()
        {
            base.Close();
            IsShown = false;
            if (!_wasMuted)
                Game1.Instance.SoundManager.IsMuted = false;
        }
    }
}
