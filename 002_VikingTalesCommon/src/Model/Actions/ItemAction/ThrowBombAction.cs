/*
 * Places a bomb object on a chosen clear Normal tile within distance 4 and returns a throw event
 * from the caster to that tile.
 */
using System.Collections.Generic;
using System.Linq;
using VikingTales.Common.Model.Items;

namespace VikingTales.Common.Model.Actions.ItemAction
{
    class ThrowBombAction : BaseItemAction
    {
        public ThrowBombAction()
            : base(ItemType.Bomb, false)
        {


        }
        protected override MapEventArgs PerformInternall(TileModel tileTarget)
        {
            var bomb = new ObjectModel(MapModel);
            bomb.ObjectType = ObjectType.Bomb;
            bomb.StandOnTile = tileTarget;

            // SkipTurn is set to 1 before the bomb is added to the map's objects.
            bomb.SkipTurn = 1;

            // The bomb is in the object list before the throw event is returned, so the model
            // already holds it when the event plays.
            MapModel.Objects.Add(bomb);

            var args = MapModel.EventArgsThrowObject(Self, tileTarget, bomb);
            return args;
        }

        public override IEnumerable<TileModel> GetAttackableTiles(MapModel mapModel)
        {
            return mapModel.Tiles.Where(x => x.DistanceTo(SelfTile) <= 4 && x.IsClear && x.Type == TileType.Normal)
                .ToArray();
        }

        public override bool IsTargetedAction
        {
            get { return true; }
        }
    }
}
