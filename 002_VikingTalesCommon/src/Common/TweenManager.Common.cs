/*
 * A game component that keeps a list of tweens. Each Add overload starts a TinyTween tween toward
 * a Vector2, float or Color target and wraps it with a callback that passes the current value to
 * onUpdate. The overload then appends the wrapper to the list and returns the tween. Update
 * advances the running tweens by the elapsed milliseconds, so delay and duration are in
 * milliseconds, and then removes and reports the finished ones.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using TinyTween;

namespace VikingTales.Common.Common
{
    partial class TweenManager : GameComponent
    {
        /// <summary>
        /// Tweens stay here from Add until Update has advanced them to their end.
        /// </summary>
        private readonly List<TweenEx> _tweens;
        private bool _isUpdating;

        /// <summary>
        /// Pairs a tween with the callbacks Update runs: onUpdate after each advance, and onDone
        /// once the tween has stopped and left the list.
        /// </summary>
        class TweenEx
        {
            public ITween tween;
            public Action onUpdate;
            public Action onDone;
        }
    }

    #region Add tween functions
    partial class TweenManager
    {
        public ITween Add(Vector2 from, Vector2 to, double delay, double duration, Action<Vector2> onUpdate = null, EaseType ease = EaseType.Linear)
        {
            var vfrom = from;
            // The tweener receives the target, duration, delay and easing; its current value is
            // read back in onUpdate.
            var ttween = TweenerSystem.Vector2Tweener.TweenTo(to, duration, delay).SetEase(ease);
            var tween = new TweenEx()
            {
                onUpdate = delegate
                {
                    // Copies the tween's current value into the captured local and passes it on,
                    // so onUpdate receives the value after each advance.
                    vfrom.X = ttween.CurrentValue.X;
                    vfrom.Y = ttween.CurrentValue.Y;
                    if (onUpdate != null) onUpdate(vfrom);
                },
                tween = ttween
            };
            _tweens.Add(tween);
            // The caller gets the TinyTween tween itself, not the wrapper.
            return tween.tween;
        }

        public ITween Add(float from, float to, double delay, double duration, Action<float> onUpdate = null, EaseType ease = EaseType.Linear)
        {
            var vfrom = from;
            var ttween = TweenerSystem.FloatTweener.TweenTo(to, duration, delay).SetEase(ease);
            var tween = new TweenEx()
            {
                onUpdate = delegate
                {
                    vfrom = ttween.CurrentValue;
                    if (onUpdate != null) onUpdate(vfrom);
                },
                tween = ttween
            };
            _tweens.Add(tween);
            return tween.tween;
        }

        public ITween Add(Color from, Color to, double delay, double duration, Action<Color> onUpdate = null, EaseType ease = EaseType.Linear)
        {
            var vfrom = from;
            var ttween = TweenerSystem.ColorTweener.TweenTo(to, duration, delay).SetEase(ease);
            var tween = new TweenEx()
            {
                onUpdate = delegate
                {
                    vfrom = ttween.CurrentValue;
                    if (onUpdate != null) onUpdate(vfrom);
                },
                tween = ttween
            };
            _tweens.Add(tween);
            return tween.tween;
        }
    }
    #endregion
}
