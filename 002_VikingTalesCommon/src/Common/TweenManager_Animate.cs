/*
 * Hands vector, float and colour animations to a private DisplayObjectContainer's own tween
 * methods.
 */
using System;
using Microsoft.Xna.Framework;
using TinyTween;
using VikingTales.Common.Display;

namespace VikingTales.Common.Common
{
    partial class TweenManager
    {
        /// <summary>
        /// Runs the Animate* tweens through DisplayObject's own tweening; Update advances it.
        /// </summary>
        private readonly DisplayObjectContainer _host = new DisplayObjectContainer();

        public void AnimateVector(Vector2 from, Vector2 to, float durationMilliseconds, ScaleFunc scaleFunc, Action<Vector2> onUpdate, Action onDone = null)
        {
            // scaleFunc moves to the end, the order the container's tween methods take.
            _host.TweenVector(from, to, durationMilliseconds, onUpdate, onDone, scaleFunc);
        }

        public void AnimateFloat(float from, float to, float durationMilliseconds, ScaleFunc scaleFunc, Action<float> onUpdate, Action onDone = null)
        {
            _host.TweenFloat(from, to, durationMilliseconds, onUpdate, onDone, scaleFunc);
        }

        public void AnimateColor(Color from, Color to, float durationMilliseconds, ScaleFunc scaleFunc, Action<Color> onUpdate, Action onDone = null)
        {
            // Colour is tweened as a fraction from 0 to 1 that scaleFunc shapes and Color.Lerp
            // turns into a colour; at 0.5 the colour is halfway between from and to.
            _host.TweenFloat(0, 1, durationMilliseconds, f => onUpdate(Color.Lerp(from, to, f)), onDone, scaleFunc);
        }
    }
}
