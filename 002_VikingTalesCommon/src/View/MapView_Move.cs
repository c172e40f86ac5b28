using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using VikingTales.Common.Display;
using VikingTales.Common.Model;
using VikingTales.Common.View.Characters;

namespace VikingTales.Common.View
{
    internal partial class MapView
    {
        public Vector2 TileToObjectPosition(TileModel tile, DisplayObject view, bool isObject = false)
        {
            throw new NotImplementedException();
        }

        public void PerformQueueAction(Func<DisplayObject> create, Action onDone)
        {
            throw new NotImplementedException();
        }

        private void _MoveCharacter(CharacterView view, List<TileModel> route, MapEventArgs nextArgs, int index, float? speed, Action onDone, MapEventArgs e)
        {
            throw new NotImplementedException();
        }
    }
}
