/*
 * A one-shot timer that registers itself as a game component while it is started. Each frame it
 * adds the elapsed time, and once the total reaches the interval it stops and queues Elapsed.
 * Starting and stopping both go through IsStarted, which adds the component to the game's list or
 * removes it.
 */
using System;
using System.Threading.Tasks;
using Microsoft.Xna.Framework;

namespace VikingTales.Common.Common
{
    class Timer : GameComponent
    {
        public float IntervalMilliseconds { get; set; }
        public Action Elapsed { get; set; }

        private bool _isStarted;
        /// <summary>
        /// The accumulator is never reset, so a timer restarted after it has fired fires again on
        /// its next update.
        /// </summary>
        private double _elapsedMilliseconds;
        public bool IsStarted
        {
            get { return _isStarted; }
            set
            {
                _isStarted = value;
                if (value)
                    Game1.Instance.Components.Add(this);
                else
                    Game1.Instance.Components.Remove(this);
            }
        }

        public Timer(float intervalMilliseconds, Action elapsed, bool isStarted = true)
            : base(Game1.Instance)
        {
            IntervalMilliseconds = intervalMilliseconds;
            Elapsed = elapsed;
            IsStarted = isStarted;
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);

            _elapsedMilliseconds += gameTime.ElapsedGameTime.TotalMilliseconds;
            if (_elapsedMilliseconds < IntervalMilliseconds)
                return;

            // Fires once when the interval has passed, then stops. Elapsed is queued with
            // Task.Factory.StartNew, so it may run off the game thread, after the frame.
            IsStarted = false;
            Task.Factory.StartNew(()=> Elapsed());
        }

        /// <summary>
        /// Shorthand for the constructor; with the default isStarted the timer starts running at
        /// once.
        /// </summary>
        public static Timer Start(float intervalMilliseconds, Action elapsed, bool isStarted = true)
        {
            return new Timer(intervalMilliseconds, elapsed, isStarted);
        }
    }
}
