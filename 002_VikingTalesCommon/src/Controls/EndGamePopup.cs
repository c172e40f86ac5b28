/*
 * Shows the end-of-game victory popup, where the player types a name for the score. Show fades a
 * black full-screen rectangle in over 100 ms. It then mutes sound, storing the earlier mute state
 * in a static field, and adds the popup fully transparent. The popup fades in over 500 ms, after
 * which the rectangle is removed. Touches near the name field start editing, and a tap while not
 * editing saves the local score under the typed name. That tap also closes the popup, which
 * unmutes only if sound was on before, and calls the completion callback.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System.Linq;
using Microsoft.Xna.Framework.Input.Touch;
using VikingTales.Common.Common.Controls;
using VikingTales.Common.Common.Display;
using VikingTales.Common.Display;
using VikingTales.Common.Localization;
using VikingTales.Common.Model;
using VikingTales.Common.Screens;

namespace VikingTales.Common.Controls
{
    class EndGamePopup : BasePopup
    {
        /// <summary>
        /// Lays out the score lines by handing DeathPopup.AddScore a callback for adding text;
        /// AddScore returns the name field that the gesture code uses.
        /// </summary>
        class Content : DisplayObjectContainer
        {
            public TextEdit NameEdit
            {
                get;
                private set;
            }

            public Content()
            {
                // The callback passes isFullWidth false, so every line added here is 80% of the
                // display wide and left-aligned unless AddScore asks for right alignment.
                NameEdit = DeathPopup.AddScore(this, (text, height, isRight) => _AddText(text, height, false, null, isRight), LocalResources.EndGamePopup_VICTORY);
            }

            TextBlock _AddText(string text, float height, bool isFullWidth = false, Color? color = null, bool isRight = false, float width = 0.8f, bool center = false)
            {
                // Margin that centres the block: with the default width 0.8, left is 0.1, giving
                // 10% of the display on each side.
                var left = (1 - width) / 2;

                var textBlock = new TextBlock(isFullWidth ? Game1.ScaledDisplayWidth : Game1.ScaledDisplayWidth * width)
                {
                    TextColor = color ?? Color.White,
                    Text = text,
                    TextHAlignment = isRight ? TextHAlignment.Right : isFullWidth ? TextHAlignment.Center : TextHAlignment.Left,
                    FontSize = 16 * Game1.ScreenPoint
                };

                if (center)
                    textBlock.TextHAlignment = TextHAlignment.Center;

                // Full-width blocks start at X 0; the height argument is in screen points and is
                // scaled into the Y position.
                AddChild(textBlock, isFullWidth ? 0 : Game1.ScaledDisplayWidth * left, Game1.ScreenPoint * height);

                return textBlock;
            }
        }

        Action _onDone;
        Content _content;
        /// <summary>
        /// Static, so it is shared by every instance and Close reads the value stored by the most
        /// recent Show.
        /// </summary>
        static bool _wasMuted;

        public EndGamePopup()
            : base()
        {
            Scale = Game1.Scale;
            Priority = 2;
            // Lets touches on the first child created by the base class propagate instead of
            // stopping there.
            Children.First().StopTouchPropagation = false;

            _content = new Content()
            {
                Priority = 1
            };
            AddChild(_content);
        }

        public static void Show(Action onDone)
        {
            var parent = Game1.Instance.ScreenManager;

            var rect = new RectangleShape(Game1.Instance.ScaledDisplayWidth, Game1.Instance.ScaledDisplayHeight, Color.Black)
            {
                IsFilled = true,
                Priority = 20,
                Alpha = 0
            };
            parent.AddChild(rect);

            // The popup is built only in the completion callback, once the black overlay is fully
            // opaque.
            parent.TweenFloat(0, 1, 100.0f, c =>
            {
                rect.Alpha = c;
            }, () =>
            {
                _wasMuted = Game1.Instance.SoundManager.IsMuted;
                if (!_wasMuted)
                    Game1.Instance.SoundManager.IsMuted = true;

                var popup = new EndGamePopup()
                {
                    _onDone = onDone,
                    Alpha = 0,
                    Priority = 21,
                };

                Game1.Instance.ScreenManager.AddChild(popup);
                // The overlay stays behind the popup while it fades in and is removed only when
                // the popup is fully visible.
                parent.TweenFloat(0, 1, 500.0f, c => { popup.Alpha = c; }, () =>
                {
                    parent.RemoveChild(rect, true);
                }
                    );
            });
        }

        public override void Close()
        {
            base.Close();

            if (!_wasMuted)
                Game1.Instance.SoundManager.IsMuted = false;

        }


        /// <summary>
        /// The name field's hit area is tested first; afterwards a tap outside edit mode commits
        /// the score, and every gesture is marked handled.
        /// </summary>
        public override void OnGesture(TouchGestureArgs args)
        {
            base.OnGesture(args);
            if (args.IsHandled)
                return;

            var position = args.Gesture.Position;
            var textboxX = _content.NameEdit.GlobalX;
            var textboxY = _content.NameEdit.GlobalY;
            // GlobalX and GlobalY are used as they are, but width and height are local sizes, so
            // they are multiplied by GlobalScale to get on-screen size.
            var textBoxWidth = _content.NameEdit.Width * _content.NameEdit.GlobalScale;
            var textboxHeight = _content.NameEdit.Height * _content.NameEdit.GlobalScale;
            // Margin around the field: a field at X 100 with on-screen width 200 accepts touches
            // with X between 50 and 350, exclusive.
            var touchBorderOuter = 50;

            if (position.X > textboxX - touchBorderOuter && position.X < textboxX + textBoxWidth + touchBorderOuter &&
                position.Y > textboxY - touchBorderOuter && position.Y < textboxY + textboxHeight + touchBorderOuter)
            {
                if (!_content.NameEdit.IsInEdit)
                    _content.NameEdit.EnterEdit();
            }

            if (args.Gesture.GestureType == GestureType.Tap)
            {
                if (!_content.NameEdit.IsInEdit)
                {
                    args.IsHandled = true;
                    // The score is saved before Close, and Close restores sound before _onDone
                    // runs.
                    Game1.GameState.GameStatistics.UpdateLocalScore(_content.NameEdit.Text);

                    Close();
                    _onDone();
                    return;
                }

            }
            // Marks the gesture handled even when nothing happened, so nothing beneath the popup
            // receives it.
            args.IsHandled = true;
        }

        public override void OnTouch(TouchGestureArgs state)
        {
            state.IsHandled = true;
        }
    }
}
