/*
 * Three shared tweeners, for Vector2, float and Color, build eased tweens that remember their last
 * target. TweenTo only stores target, duration and delay; SetEase then starts the tween from the
 * stored value and stores the target.
 */
using System;
using Microsoft.Xna.Framework;
using TinyTween;

namespace VikingTales.Common.Common
{
    /// <summary>
    /// One tweener per value type. Each tween starts from the value the tweener last tweened to
    /// and holds it for the delay before it moves.
    /// </summary>
    static class TweenerSystem
    {
        public static readonly Tweener<Vector2> Vector2Tweener = new Tweener<Vector2>(() => new Vector2Tween());
        public static readonly Tweener<float> FloatTweener = new Tweener<float>(() => new FloatTween());
        public static readonly Tweener<Color> ColorTweener = new Tweener<Color>(() => new ColorTween());

        public class Tweener<T> where T : struct
        {
            private readonly Func<Tween<T>> _create;
            /// <summary>
            /// Starts as default(T), so the first tween of each type begins from zero.
            /// </summary>
            private T _value;

            public Tweener(Func<Tween<T>> create)
            {
                _create = create;
            }

            public Pending TweenTo(T to, double duration, double delay)
            {
                return new Pending(this, to, (float)duration, (float)delay);
            }

            public class Pending
            {
                private readonly Tweener<T> _tweener;
                private readonly T _to;
                private readonly float _duration;
                private readonly float _delay;

                public Pending(Tweener<T> tweener, T to, float duration, float delay)
                {
                    _tweener = tweener;
                    _to = to;
                    _duration = duration;
                    _delay = delay;
                }

                public ITween<T> SetEase(EaseType ease)
                {
                    var scale = ease == EaseType.Linear ? ScaleFuncs.Linear : ScaleFuncs.QuadraticEaseInOut;
                    var total = _delay + _duration;
                    var tween = _tweener._create();
                    // The value holds through the delay, then moves over the duration: delay 200,
                    // duration 800 and p 0.6 give (600-200)/800, so scale(0.5); zero duration
                    // gives scale(1) throughout.
                    tween.Start(_tweener._value, _to, total,
                        p => scale(_duration > 0 ? Math.Max(0, p * total - _delay) / _duration : 1));
                    // Set now, not at the end, so a tween started before this one finishes begins
                    // from this target.
                    _tweener._value = _to;
                    return tween;
                }
            }
        }
    }
}
