/*
 * Interpolates a struct value over time. Start sets the two ends, a duration and an easing
 * function. Each Update then adds elapsed time and recomputes CurrentValue by passing the eased
 * fraction to the lerp function, and the tween stops itself at the end. Pause and Resume only
 * switch the state, while a force-complete Stop also jumps to the end value.
 */
using System;

namespace TinyTween
{
    /// <summary>
    /// Returns the value the given fraction of the way from start to end; the tween passes it the
    /// eased fraction, not the raw one.
    /// </summary>
    public delegate T LerpFunc<T>(T start, T end, float progress);

    /// <summary>
    /// Maps linear progress 0..1 to eased progress.
    /// </summary>
    public delegate float ScaleFunc(float progress);

    public static class ScaleFuncs
    {
        public static readonly ScaleFunc Linear = p => p;

        /// <summary>
        /// For p = 0.25 this gives 0.125, both halves meet at 0.5 for p = 0.5, and p = 0.75 gives
        /// 0.875.
        /// </summary>
        public static readonly ScaleFunc QuadraticEaseInOut = p => p < 0.5f ? 2 * p * p : 1 - 2 * (1 - p) * (1 - p);
    }

    /// <summary>
    /// Moves CurrentValue from start to end over duration; Update takes the elapsed time in the
    /// same unit as duration.
    /// </summary>
    public class Tween<T> : ITween<T> where T : struct
    {
        private readonly LerpFunc<T> _lerpFunc;
        private T _start;
        private T _end;
        private float _duration;
        private float _elapsed;
        private ScaleFunc _scaleFunc;

        public TweenState State { get; private set; }
        public T CurrentValue { get; private set; }

        public Tween(LerpFunc<T> lerpFunc)
        {
            _lerpFunc = lerpFunc;
            State = TweenState.Stopped;
        }

        public void Start(T start, T end, float duration, ScaleFunc scaleFunc)
        {
            _start = start;
            _end = end;
            _duration = duration;
            _scaleFunc = scaleFunc;
            _elapsed = 0;
            State = TweenState.Running;
            // CurrentValue is valid at once, before any Update; with a zero duration it is already
            // the end value.
            _UpdateValue();
        }

        public void Pause()
        {
            if (State == TweenState.Running) State = TweenState.Paused;
        }

        public void Resume()
        {
            if (State == TweenState.Paused) State = TweenState.Running;
        }

        public void Stop(StopBehavior stopBehavior)
        {
            State = TweenState.Stopped;
            if (stopBehavior == StopBehavior.ForceComplete)
            {
                _elapsed = _duration;
                _UpdateValue();
            }
        }

        public void Update(float elapsedTime)
        {
            if (State != TweenState.Running) return;
            // Clamping makes the last step land exactly on the end: with duration 200 and 180
            // elapsed, adding 50 gives 200, not 230.
            _elapsed = Math.Min(_elapsed + elapsedTime, _duration);
            _UpdateValue();
            if (_elapsed >= _duration) State = TweenState.Stopped;
        }

        private void _UpdateValue()
        {
            // A zero duration counts as fully done (progress 1), so there is no 0/0.
            CurrentValue = _lerpFunc(_start, _end, _scaleFunc(_duration > 0 ? _elapsed / _duration : 1));
        }
    }
}
