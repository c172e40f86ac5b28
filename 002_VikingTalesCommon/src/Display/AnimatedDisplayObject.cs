/*
 * Plays a sprite animation as a display object. Start rewinds the animation manager to frame 0,
 * shows the object and stores a completion callback, and Update advances frames only while
 * started. When a non-looping run reaches its end frame, Update stops it, hides it if AutoHide is
 * set and fires the callback. Width, Height and drawing all read the manager's current sprite.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using TexturePackerLoader;

namespace VikingTales.Common.Display
{
    partial class AnimatedDisplayObject : DisplayObject
    {
        private Action _onDone;
        public string[] AnimNames { get; protected set; }
        public AnimationManager AnimationManager { get; protected set; }
        public bool Loop { get; set; }
        public float Speed { get; private set; }

        public bool AutoHide { get; set; }

        public bool IsStarted { get; private set; }

        /// <summary>
        /// Speed defaults to 125 and AutoHide starts true; a given anims name is passed to
        /// InitAnimations as a one-element array.
        /// </summary>
        public AnimatedDisplayObject(float speed = 125, string anims = null, bool loop = false)
        {
            Speed = speed;
            AutoHide = true;
            Loop = loop;
            
            if (anims != null) InitAnimations(new[] {anims});
        }
        
        public void Start(Action onDone = null)
        {
            AnimationManager.CurrentFrame = 0;
            Visible = true;
            _onDone = onDone;
            IsStarted = true;
        }

        public void Stop()
        {
            IsStarted = false;
        }

        public override float Width
        {
            get
            {
                if (AnimationManager.CurrentSprite != null)
                {
                    return AnimationManager.CurrentSprite.Size.X;
                }

                // With no current sprite, the size reads -1 rather than 0.
                return -1;
            }
        }

        public override float Height
        {
            get
            {
                if (AnimationManager.CurrentSprite != null)
                {
                    return AnimationManager.CurrentSprite.Size.Y;
                }

                return -1;
            }
        }
        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);

            if (IsStarted)
                AnimationManager.Update(gameTime);
            else
                return;

            // The run counts as finished when CurrentFrame equals the last index of AnimNames;
            // with Loop set, this check is skipped and the object stays started.
            if (AnimationManager.CurrentFrame == AnimNames.Length-1 && Loop == false)
            {
                Stop();

                if (AutoHide)
                {
                    Visible = false;
                }

                if (_onDone != null)
                {
                    // The callback is cleared before it runs, so it fires at most once per Start,
                    // even if it calls Start again with a new callback.
                    var d = _onDone;
                    _onDone = null;
                    d();
                }
            }
        }

        public override void DrawSpriteBatch(SpriteBatch spriteBatch, Color? color = null, float? scale = null, float? x = null, float? y = null)
        {
            SpriteRender render = new SpriteRender(spriteBatch);
            if (!Visible)
            {
                return;
            }

            if (AnimationManager == null)
            {
                throw new ArgumentException("AnimationManager");
            }

            // Explicit arguments take precedence over the object's own X, Y and Scale.
            x = x ?? X;
            y = y ?? Y;
            scale = scale ?? Scale;

            render.Draw(AnimationManager.CurrentSprite,
                         new Vector2(x.Value, y.Value),
                         Color.White, 0,
                         scale.Value,
                         AnimationManager.CurrentSpriteEffects);
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            Stop();
        }
    }
}
