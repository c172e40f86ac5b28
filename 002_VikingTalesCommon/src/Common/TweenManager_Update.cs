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
            // Lazy query: it is evaluated again by ForEach and by ToArray, so a state change
            // inside onUpdate can change which tweens get removed.
            var doneTweens = _tweens.Where(x => x.tween.State == TinyTween.TweenState.Running);
            doneTweens.ForEach(x => x.onUpdate?.Invoke());
            // Copied to an array before Remove so the list is not modified while the query
            // enumerates it.
            var removeTweens = doneTweens.ToArray();
            foreach (var t in removeTweens)
                _tweens.Remove(t);
            // onDone runs after removal, so a callback that adds a new tween does not see the
            // finished one still listed.
            removeTweens.ForEach(x => x.onDone?.Invoke());
            _isUpdating = false;
        }
    }
}
