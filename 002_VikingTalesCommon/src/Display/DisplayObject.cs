/*
 * Base for visual elements arranged in a parent hierarchy and drawn as game components. Each Draw
 * call opens its own SpriteBatch and, when a clip size is set, a scissor rectangle in screen
 * space; DrawSpriteBatch in a subclass supplies the content. Screen position, scale and alpha are
 * built by walking ParentChain from the nearest ancestor outward, and IsHit tests against the same
 * screen rectangle. Tweens started on the object are kept in a locked list and advanced in Update,
 * which then runs their update and completion callbacks.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using TinyTween;
using VikingTales.Common.Common;
using VikingTales.Common.Dependency;

namespace VikingTales.Common.Display
{
    abstract class DisplayObject : DrawableGameComponent
    {
        /// <summary>
        /// Changed only through Parent so that OnParentChanged sees each real change once.
        /// </summary>
        DisplayObjectContainer _parent = null;

        public float X { get; set; }
        public float Y { get; set; }
        public virtual float Scale { get; set; }
        public virtual float Width { get; set; }
        public virtual float Height { get; set; }
        /// <summary>
        /// Unscaled Width times this object's and its ancestors' Scale; CenterX and CenterY use the
        /// unscaled Width and Height instead.
        /// </summary>
        public virtual float ActualWidth
        {
            get
            {
                return Width * this.GlobalScale;
            }
        }
        public virtual float ActualHeight
        {
            get
            {
                return Height * this.GlobalScale;
            }
        }

        public bool IsPixelArt { get; set; }
        public float Alpha { get; set; }
        public bool StopTouchPropagation { get; set; }
        public Game1 Game1 { get { return (Game1)this.Game; } }

        public bool SuspendUpdateDragging { get; set; }

        public string DebugTag { get; set; }
        public float CenterX
        {
            get { return X + Width / 2; }
            set { X = value - Width / 2; }
        }

        public float CenterY
        {
            get { return Y + Height / 2; }
            set { Y = value - Height / 2; }
        }

        /// <summary>
        /// Assigning the current parent again does nothing; any other assignment calls
        /// OnParentChanged with the old and new values.
        /// </summary>
        public DisplayObjectContainer Parent
        {
            get
            {
                return _parent;
            }
            set
            {
                if (_parent != value)
                {
                    var oldValue = _parent;
                    _parent = value;
                    OnParentChanged(oldValue, _parent);
                }
            }
        }
        public bool IgnoreGlobalScale { get; set; }
        public int Priority { get; set; }
        public float ClipWidth { get; set; }
        public float ClipHeight { get; set; }
        protected Rectangle? ClipRect { get; set; }
        public Color? OverlayColor { get; set; }

        /// <summary>
        /// Binds to Game1.Instance, so that instance must exist before any display object is built.
        /// </summary>
        protected DisplayObject()
            : base(Game1.Instance)
        {
            IsPixelArt = true;
            Scale = 1;
            Alpha = 1;
        }

        /// <summary>
        /// Sealed so that every frame goes through the clipping and batching in the other Draw
        /// overload, with the object's own Scale, X and Y.
        /// </summary>
        public sealed override void Draw(GameTime gameTime)
        {
            // defaultRect is static, so the first object drawn fills it with the display size for
            // all instances.
            if (defaultRect.Width == 0)
            {
                defaultRect = new Rectangle(0, 0, (int)Game1.DisplayWidth, (int)Game1.DisplayHeight);
            }
            Draw(scale: this.Scale, x: this.X, y: this.Y);
        }

        /// <summary>
        /// Full-display rectangle, set lazily by the first Draw.
        /// </summary>
        protected static Rectangle defaultRect;

        public virtual bool ShouldDraw { get { return true; } }


        /// <summary>
        /// Color defaults to white and is multiplied by this object's own Alpha, not GlobalAlpha,
        /// so fades of ancestors are not applied here.
        /// </summary>
        public void Draw(Color? color = null, float? scale = null, float? x = null, float? y = null)
        {
            var spriteBatch = new SpriteBatch(this.GraphicsDevice);
            color = color ?? Color.White;
            color = color * Alpha;
            RasterizerState rs = null;
            if (ClipWidth > 0 || ClipHeight > 0)
            {
                // A zero clip dimension falls back to the full size. With ClipWidth 100,
                // ClipHeight 0, Height 50 and GlobalScale 2 at screen (10, 20), the scissor is
                // (10, 20, 200, 100).
                var clipW = ClipWidth > 0 ? ClipWidth : Width;
                var clipH = ClipHeight > 0 ? ClipHeight : Height;
                ClipRect = new Rectangle((int)GlobalX, (int)GlobalY, (int)(clipW * GlobalScale), (int)(clipH * GlobalScale));
                spriteBatch.GraphicsDevice.ScissorRectangle = ClipRect.Value;
                rs = new RasterizerState() { ScissorTestEnable = true };
            }
                

            if (IsPixelArt)
            {
                // PointClamp samples without filtering, so scaled pixel art keeps hard edges.
                spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.NonPremultiplied,
                    SamplerState.PointClamp, null, rs);
            }
            else
            {
                spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.NonPremultiplied,
                    rasterizerState: rs);
            }
            
            // OverlayColor, when set, replaces the tinted color entirely, including the Alpha
            // multiplication above.
            DrawSpriteBatch(spriteBatch, OverlayColor ?? color, scale, x, y);
            spriteBatch.End();

            
            // The scissor rectangle is device state shared by every later draw, so it is reset to
            // the full display after each batch.
            GraphicsDevice.ScissorRectangle = new Rectangle(0, 0, (int)Game1.DisplayWidth, (int)Game1.DisplayHeight);
            spriteBatch.Dispose();
        }

        public abstract void DrawSpriteBatch(SpriteBatch spriteBatch, Color? color = null, float? scale = null, float? x = null, float? y = null);

        protected bool StopParentChain { get; set; }
        

        /// <summary>
        /// Yields ancestors nearest first. It stops at the root or before the first ancestor whose
        /// StopParentChain is set, so that ancestor and everything above it are left out. Each
        /// enumeration walks the chain again.
        /// </summary>
        public IEnumerable<DisplayObject> ParentChain
        {
            get
            {
				var parent = Parent;
				while (parent != null && !parent.StopParentChain)
				{
					yield return parent;
					parent = parent.Parent;
				}
			}
        }

        /// <summary>
        /// Own Scale times every ancestor's Scale in the chain. A child at scale 1 under parents at
        /// 2 and 0.5 gets 1. IgnoreGlobalScale is not consulted here.
        /// </summary>
        public float GlobalScale
        {
            get
            {
                var parents = this.ParentChain.ToArray();
                var scaleResult = this.Scale;
                foreach (var parent in parents)
                {
                    scaleResult = scaleResult * parent.Scale;
                }
                return scaleResult;

            }
        }

        /// <summary>
        /// Each ancestor's X is scaled by the scale of that ancestor's own parents. A parent at X
        /// 10 under an unscaled root, with Scale 2, holding a child at X 5, places the child at 10
        /// * 1 + 5 * 2 = 20.
        /// </summary>
        public float GlobalX
        {
            get
            {
                return ParentChain.Aggregate(0f, (current, item) => current + item.X * item.ParentGlobalScale) +
                       X * this.ParentGlobalScale;
            }
        }

        public float GlobalY
        {
            get
            {
                return ParentChain.Aggregate(0f, (current, item) => current + item.Y * item.ParentGlobalScale) +
                       Y * this.ParentGlobalScale;
            }
        }

        /// <summary>
        /// Product of this object's Alpha and each ancestor's Alpha in the chain, so one half under
        /// one half gives 0.25.
        /// </summary>
        public float GlobalAlpha
        {
            get
            {
                var parents = this.ParentChain.ToArray();
                var alphaResult = this.Alpha;
                foreach (var parent in parents)
                {
                    alphaResult = alphaResult * parent.Alpha;
                }
                return alphaResult;

            }
        }

        public bool IsHit(Vector2 pos)
        {
            return IsHit(pos.X, pos.Y);
        }

        /// <summary>
        /// Same screen placement as GlobalX and GlobalY, with size Width and Height times
        /// GlobalScale. All four edges are inclusive.
        /// </summary>
        public virtual bool IsHit(float x, float y)
        {
            var totalParentScreenX = ParentChain.Sum(p => p.X * p.ParentGlobalScale);
            var totalParentScreenY = ParentChain.Sum(p => p.Y * p.ParentGlobalScale);
            var rect = new
            {
                Left = totalParentScreenX + this.X * this.ParentGlobalScale,
                Right = totalParentScreenX + this.X * this.ParentGlobalScale + this.Width * this.GlobalScale,
                Top = totalParentScreenY + this.Y * this.ParentGlobalScale,
                Bottom = totalParentScreenY + this.Y * this.ParentGlobalScale + this.Height * this.GlobalScale,
            };

            return x >= rect.Left
                   && x <= rect.Right
                   && y >= rect.Top
                   && y <= rect.Bottom;
        }

        /// <summary>
        /// Scale that positions are multiplied by: the parent's GlobalScale, or 1 at the root or
        /// when IgnoreGlobalScale is set.
        /// </summary>
        public float ParentGlobalScale
        {
            get
            {
                if (!IgnoreGlobalScale && this.Parent != null)
                {
                    return this.Parent.GlobalScale;
                }
                return 1;
            }
        }

        /// <summary>
        /// Only objects with StopTouchPropagation claim gestures. The result is assigned rather
        /// than combined, so a miss sets IsHandled back to false.
        /// </summary>
        public virtual void OnGesture(TouchGestureArgs args)
        {
            if (StopTouchPropagation)
            {
                args.IsHandled = IsHit(args.Gesture.Position);
            }
        }

        public virtual void OnTouch(TouchGestureArgs args)
        {
            if (StopTouchPropagation)
            {
                args.IsHandled = IsHit(args.Touch.Position);
            }
        }

        public virtual void OnGameEvent(GameEvent gameEvent) { }

        /// <summary>
        /// OnAddedToParent runs only when the previous parent was null, not when the object moves
        /// between parents.
        /// </summary>
        protected virtual void OnParentChanged(DisplayObjectContainer oldValue, DisplayObjectContainer newValue)
        {
            if (oldValue == null) OnAddedToParent();
        }

        protected virtual void OnAddedToParent()
        {

        }

        public void AnimateAlpha(float to, float durationMilliseconds, Action onDone = null)
        {
            // Runs on Game1's shared TweenManager, not the per-object list that Update advances.
            Game1.TweenManager.AnimateFloat(Alpha, to, durationMilliseconds, null, f => Alpha = f, onDone);
        }

        public virtual void UpdateOnCultureChange() { }

        /// <summary>
        /// Locked on every access, because Update, the Tween methods and Tweens all touch it.
        /// </summary>
        private readonly List<TweenInfo> _tweens = new List<TweenInfo>();

        /// <summary>
        /// Returns a copy taken under the lock, so callers can enumerate it while tweens are added
        /// or removed.
        /// </summary>
        public IEnumerable<ITween> Tweens
        {
            get
            {
                lock (_tweens)
                {
                    return _tweens.Select(x => x.Tween).ToArray();
                }
            }
        }

        /// <summary>
        /// The tween starts at once with linear easing unless scaleFunc is given, and is first
        /// advanced on the next Update. onUpdate receives the value current after each step.
        /// </summary>
        public void TweenVector(Vector2 from, Vector2 to,
            float duration,
            Action<Vector2> onUpdate, Action onDone = null,
            ScaleFunc scaleFunc = null)
        {
            var tween = new Vector2Tween();
            tween.Start(from, to,
                duration, scaleFunc ?? ScaleFuncs.Linear);

            lock (_tweens)
            {
                _tweens.Add(new TweenInfo
                {
                    Tween = tween,
                    onDone = onDone,
                    onUpdate = () => onUpdate(tween.CurrentValue)
                });
            }
        }

        public void TweenFloat(float from, float to,
            float duration,
            Action<float> onUpdate, Action onDone = null,
            ScaleFunc scaleFunc = null)
        {
            var tween = new FloatTween();
            tween.Start(from, to,
                duration, scaleFunc ?? ScaleFuncs.Linear);

            lock (_tweens)
            {
                _tweens.Add(new TweenInfo
                {
                    Tween = tween,
                    onDone = onDone,
                    onUpdate = () => onUpdate(tween.CurrentValue)
                });
            }
        }

        /// <summary>
        /// With no clip set every point counts as inside. The right and bottom edges have 5 pixels
        /// of tolerance.
        /// </summary>
        public bool IsInClipRect(float x, float y)
        {
            if (ClipRect == null) return true;

            return x >= ClipRect.Value.X &&
                   x <= ClipRect.Value.Right + 5 &&
                   y >= ClipRect.Value.Y &&
                   y <= ClipRect.Value.Bottom + 5;
        }
        class TweenInfo
        {
            public ITween Tween { get; set; }
            public Action onUpdate { get; set; }
            public Action onDone { get; set; }
        }

        #region Overrides of DrawableGameComponent

        /// <summary>
        /// Runs over a snapshot of the running tweens, so tweens added by callbacks start on the
        /// next frame. Callbacks run inside the lock; a lock is reentrant on the same thread, so
        /// they may start new tweens.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            lock (_tweens)
            {
                foreach (
                    var tween in _tweens.ToArray().Where(x => x.Tween.State == TweenState.Running).ToArray()
                    )
                {
                    // Advances by the millisecond component of the elapsed frame time.
                    tween.Tween.Update(gameTime.ElapsedGameTime.Milliseconds);
                    if (tween.onUpdate != null) tween.onUpdate();
                    if (tween.Tween.State == TweenState.Stopped)
                    {
                        // Removed before onDone runs, so a completion callback that starts a
                        // follow-up tween does not see the finished one.
                        _tweens.Remove(tween);
                        if (tween.onDone != null) tween.onDone();
                    }
                }
                // Also drops tweens that were already stopped without going through the loop
                // above. Their onDone is not called.
                foreach (var tween in _tweens.ToArray().Where(x => x.Tween.State == TweenState.Stopped).ToArray())
                    _tweens.Remove(tween);
            }

            base.Update(gameTime);
        }

        #endregion
    }
}
