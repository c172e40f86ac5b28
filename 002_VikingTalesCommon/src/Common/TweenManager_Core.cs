/*
 * Registers the manager with the game instance and starts it with an empty tween list.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace VikingTales.Common.Common
{
    partial class TweenManager
    {
        public TweenManager()
            : base(Game1.Instance)
        {
            _tweens = new List<TweenEx>();
        }
    }
}
