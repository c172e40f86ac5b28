/*
 * Shows a modal message box on the screen manager. Show locks the game and adds the popup.
 * Clicking OK removes the popup, unlocks the game and runs the optional callback. The panel, text
 * and button are built once in the constructor, the popup is recentered on every update, and its
 * text enters edit mode on the first draw.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using VikingTales.Common.Common.Display;
using VikingTales.Common.Display;
using VikingTales.Common;

namespace VikingTales.Common.Common.Controls
{
    class PopupOK : BasePopup
    {
        private TextEdit _text;
        private readonly string _message;
        private readonly Action _onDone;
        private bool _once = true;

        /// <summary>
        /// Only Show creates instances, and it sets Game1.IsLocked before the popup exists.
        /// </summary>
        private PopupOK(string message, Action onDone = null)
        {
            Scale = Game1.Scale;
            Priority = 2;
            StopTouchPropagation = true;

            _message = message;
            _onDone = onDone;

            // Centers the 400-wide panel horizontally, so a scaled display width of 1200 gives x =
            // 400.
            float x = (Game1.ScaledDisplayWidth - 400)/2;
            const int y = 300;

            RectangleShape rect;
            AddChild(rect = new RectangleShape(400, 300, Color.Gray) {IsFilled = true}, x, y);
            _text = new TextEdit(360) {Text = message, TextColor = Color.White, TextHAlignment = TextHAlignment.Center, FontSize = 32};
            AddChild(_text, 20 + x, 20 + y);

            Button okButton;

            // The button is centered in the panel and sits 10 above its bottom edge: (400 - 160)/2
            // = 120 right of x and 300 - 100 - 10 = 190 below y.
            AddChild(okButton = new Button("OK", 160, 100) {TextSize = 32}, (rect.Width - okButton.Width)/2 + x, rect.Height - okButton.Height - 10 + y);
            okButton.Click += (s, e) =>
            {
                Game1.Instance.ScreenManager.RemoveChild(this);
                Game1.IsLocked = false;

                if (_onDone != null)
                    _onDone();
            };
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);

            X = (Game1.Instance.DisplayWidth/GlobalScale - Width)/2;
            Y = (Game1.Instance.DisplayHeight/GlobalScale - Height)/2;
        }

        public static void Show(string message, Action onDone = null)
        {
            Game1.IsLocked = true;

            var popup = new PopupOK(message, onDone) {Priority = 100};
            Game1.Instance.ScreenManager.AddChild(popup);
        }

        public override void OnGesture(TouchGestureArgs args)
        {
            base.OnGesture(args);
        }

        public override void DrawSpriteBatch( SpriteBatch spriteBatch, Color? color = null, float? scale = null, float? x = null, float? y = null)
        {
            base.DrawSpriteBatch(spriteBatch, color, scale, x, y);

            // _once limits EnterEdit to the first draw after construction.
            if (_once)
            {
                _once = false;
                _text.EnterEdit();
            }
        }
    }
}
