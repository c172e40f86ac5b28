using System;
using System.Linq;
using TinyTween;

namespace VikingTales.Common.Common
{
    partial class TweenManager
    {
        public override void Update(Microsoft.Xna.Framework.GameTime gameTime)
        {
            base.Update(gameTime);
            _host.Update(gameTime);
            _isUpdating = true;
            // Each running tween advances by the frame's milliseconds and reports its value; the
            // ones that reached their end are removed.
            var runningTweens = _tweens.Where(x => x.tween.State == TinyTween.TweenState.Running).ToArray();
            runningTweens.ForEach(x =>
            {
                x.tween.Update((float)gameTime.ElapsedGameTime.TotalMilliseconds);
                x.onUpdate?.Invoke();
            });
            var removeTweens = runningTweens.Where(x => x.tween.State == TinyTween.TweenState.Stopped).ToArray();
            foreach (var t in removeTweens)
                _tweens.Remove(t);
            // onDone runs after removal, so a callback that adds a new tween does not see the
            // finished one still listed.
            removeTweens.ForEach(x => x.onDone?.Invoke());
            _isUpdating = false;
        }
    }
}
