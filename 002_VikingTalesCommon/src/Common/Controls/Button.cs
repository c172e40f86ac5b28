/*
 * A tappable control built either from a filled rectangle with a centred text label, or from an
 * image sprite with an optional disabled-state image and label. Touch input drives the protected
 * IsPressed state. A press inside the bounds starts it, a release while pressed plays the click
 * sound and raises Click, and moving the finger or the button too far cancels it. Pressed feedback
 * is a highlight rectangle when HighlightColor is set; otherwise the button shrinks to 90% around
 * its centre and is restored on release. When disabled without a disabled image, it is drawn faded
 * to AlphaWhenDisabled.
 */
namespace VikingTales.Common.Common.Controls
{
    using System;
    using Display;
    using VikingTales.Common.Display;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;
    using Microsoft.Xna.Framework.Input.Touch;

    internal class Button : DisplayObjectContainer
    {
        /// <summary>
        /// Created only by the image constructor when a disabled image name is given; while set,
        /// enabling swaps visibility between it and _sprite instead of fading.
        /// </summary>
        private readonly DisplayObject _spriteDisabled;
        private readonly DisplayObject _sprite;
        /// <summary>
        /// Scale and position captured when the shrink starts, restored exactly on release.
        /// </summary>
        private float _storedScale;
        private float _storedX;
        private float _storedY;
        public object Tag { get; set; }

        public event EventHandler Click;
        private bool _isButtonEnabled;
        private readonly TextBlock _textBlock;
        private readonly RectangleShape _rect;
        /// <summary>
        /// Created lazily on the first press change while HighlightColor is set, then only shown or
        /// hidden.
        /// </summary>
        private RectangleShape _highlightRectangle;
        /// <summary>
        /// Touch position at press time, compared with later touch positions to detect a drag.
        /// </summary>
        private Vector2 _pressLocation;
        /// <summary>
        /// Global centre of the button at press time; if the button's own centre later shifts more
        /// than 4 units, the press is cancelled.
        /// </summary>
        private Vector2 _pressPos;

        public bool IsButtonEnabled
        {
            get
            {
                return _isButtonEnabled;
            }

            set
            {
                _isButtonEnabled = value;

                // The normal sprite is hidden only when a disabled image exists to replace it;
                // without one, DrawSpriteBatch fades the button instead.
                if (_sprite != null && _spriteDisabled != null)
                {
                    _sprite.Visible = value;
                }

                if (_spriteDisabled != null)
                {
                    _spriteDisabled.Visible = !value;
                }
            }
        }

        public TextBlock TextBlock
        {
            get
            {
                return _textBlock;
            }
        }

        public float AlphaWhenDisabled { get; set; }

        public override float Height
        {
            get
            {
                return base.Height;
            }

            set
            {
                // Resizes the background rectangle and label; the getter still reads base.Height.
                _rect.Height = value;
                TextBlock.Height = value;
            }
        }

        public float TextSize
        {
            get
            {
                return _textBlock.FontSize;
            }
            set
            {
                _textBlock.FontSize = value;
            }
        }

        public Color? HighlightColor { get; set; }

        public Button(string text, float width, float height, Color? backgroundColor = null)
        {
            // The background defaults to black when no colour is given.
            _rect = new RectangleShape(width, height, backgroundColor ?? Color.Black) { IsFilled = true };
            AddChild(_rect);

            // The label covers the whole button, so its horizontal centring and TextBlock's
            // default vertical centring place the text in the middle; with caching off it is drawn
            // directly each frame.
            _textBlock = new TextBlock(width, height) { Text = text, TextHAlignment = TextHAlignment.Center, TextColor = Color.White, EnableCaching = false };
            AddChild(_textBlock);

            IsButtonEnabled = true;
            AlphaWhenDisabled = 0.7f;
        }

        public Button(string imgName, string imgDisabledName = null, string text = null)
            {
            if (imgDisabledName != null)
            {
                _spriteDisabled = new SpriteDisplayObject(imgDisabledName) { Visible = false };
                AddChild(_spriteDisabled);
            }

            _sprite = new SpriteDisplayObject(imgName);
            AddChild(_sprite);

            // A text is a label centred over the image.
            if (text != null)
            {
                // The label is sized to the sprite's unscaled size.
                _textBlock = new TextBlock(_sprite.Width, _sprite.Height) { Text = text, TextHAlignment = TextHAlignment.Center, TextColor = Color.White, EnableCaching = false };
                AddChild(_textBlock);
            }

            IsButtonEnabled = true;
            AlphaWhenDisabled = 0.7f;
        }

        bool _isPressed;
        protected bool IsPressed
        {
            get
            {
                return _isPressed;
            }
            set
            {
                // Repeated sets with the same value return early, so a second press cannot
                // overwrite the stored scale and position.
                if (_isPressed == value)
                {
                    return;
                }

                _isPressed = value;

                var w = Width;
                var h = Height;

                // For image buttons, the centring offset uses the sprite's scaled size rather than
                // the container's size.
                if (_sprite != null)
                {
                    w = _sprite.Width * _sprite.Scale;
                    h = _sprite.Height * _sprite.Scale;
                }

                if (HighlightColor != null)
                {
                    if (_highlightRectangle == null)
                    {
                        _highlightRectangle = new RectangleShape(Width, Height, HighlightColor.Value) { IsFilled = true, Priority = 2 };
                        AddChild(_highlightRectangle);
                    }

                    // With a highlight colour, the button neither shrinks nor moves.
                    _highlightRectangle.Visible = IsPressed;

                    return;
                }

                if (_isPressed)
                {
                    _storedScale = Scale;

                    {
                        Scale = Scale * 0.9f;

                        // reset text image so it is rescaled
                        if (TextBlock != null)
                        {
                            // Drops any cached label texture so the label is rendered again at the
                            // new scale.
                            TextBlock.ClearTexture();
                        }
                    }

                    _storedX = X;
                    _storedY = Y;

                    // Shifts the top-left by half the size lost so the shrunk button stays
                    // centred: stored scale 1, new scale 0.9 and w 200 give X + 0.1 * 200 / 2 = X
                    // + 10.
                    X = X + (_storedScale - Scale) * w / 2;
                    Y = Y + (_storedScale - Scale) * h / 2;
                }
                else
                {
                    _isPressed = false;

                    X = _storedX;
                    Y = _storedY;

                    Scale = _storedScale;

                    // reset text image so it is rescaled
                    if (TextBlock != null)
                    {
                        TextBlock.ClearTexture();
                    }
                }
            }
        }

        public override void OnTouch(TouchGestureArgs args)
        {
            // Base handling runs first; a touch already handled elsewhere, or any touch while
            // disabled, is ignored here.
            base.OnTouch(args);
            var touch = args.Touch;

            if (!IsButtonEnabled || args.IsHandled)
            {
                return;
            }

            if (touch.State == TouchLocationState.Pressed && IsHit(touch.Position))
            {
                _pressLocation = touch.Position;
                // Records the button centre in screen space so a later move can tell whether the
                // button itself has shifted.
                _pressPos = new Vector2(GlobalX + ActualWidth / 2, GlobalY + ActualHeight / 2);
                IsPressed = true;
                args.IsHandled = true;
            }

            // Release and move handling apply only to a press this button started.
            if (!_isPressed)
            {
                return;
            }

            if (touch.State == TouchLocationState.Released)
            {
                // IsPressed is cleared before Click is raised, which restores the original scale
                // and position, so handlers see the button at rest.
                IsPressed = false;

                Game1.SoundManager.PlaySound(Game1.SOUND_CLICK, false);
                if (Click != null)
                {
                    Click(this, EventArgs.Empty);
                }
                args.IsHandled = true;
            }

            // drag detection
            if (_isPressed && touch.State == TouchLocationState.Moved)
            {
                var fingerMove = touch.Position - _pressLocation;
                var buttonMove = _pressPos - new Vector2(GlobalX + ActualWidth / 2, GlobalY + ActualHeight / 2);
                // Either test cancels the press, so the smaller dimension sets the finger limit:
                // width 90 at global scale 1 allows 60 units of movement. Separately, any shift of
                // the button centre over 4 units also cancels.
                if (fingerMove.Length() > (Width * GlobalScale) * 2 / 3 || fingerMove.Length() > (Height * GlobalScale) * 2 / 3 || buttonMove.Length() > 4)
                {
                    IsPressed = false;
                }
            }
        }

        public override void DrawSpriteBatch(SpriteBatch spriteBatch, Color? color = null, float? scale = null, float? x = null, float? y = null)
        {
            // Alpha is rewritten on every draw for buttons without a disabled image, so a value
            // assigned to Alpha directly does not last.
            if (!IsButtonEnabled && _spriteDisabled == null)
            {
                Alpha = AlphaWhenDisabled;
            }

            if (IsButtonEnabled && _spriteDisabled == null)
            {
                Alpha = 1;
            }

            base.DrawSpriteBatch(spriteBatch, color, scale, x, y);
        }

        public override void OnGesture(TouchGestureArgs args)
        {
            base.OnGesture(args);

            // Consumes gestures over a pressed button so other handlers do not act on them.
            if (IsHit(args.Gesture.Position) && IsPressed)
            {
                args.IsHandled = true;
            }
            else
            if (IsHit(args.Gesture.Position))
            {
                // dragging over a button shouldnt trigger other screens
                if (args.Gesture.GestureType == GestureType.VerticalDrag)
                {
                    IsPressed = false;
                }
            }
        }
    }
}
