/*
 * Pushes a non-boss AI character into a hole beside it. GetAttackableTiles offers only tiles that
 * hold such a character and have a hole neighbor, and PerformInternall builds the throw event from
 * that.
 */
using System.Collections.Generic;
using System.Linq;
using VikingTales.Common.Model.Characters;
using VikingTales.Common.Model.Items;

namespace VikingTales.Common.Model.Actions.ItemAction
{
    class GravityAction : BaseItemAction
    {
        public GravityAction()
            : base(ItemType.RuneOfGravity, false)
        {
        }
        protected override MapEventArgs PerformInternall(TileModel tileTarget)
        {
            var enemy = tileTarget.AICharacter;
            // Because targets come from GetAttackableTiles, at least one hole neighbor exists, and
            // the first one found is used.
            var tile = enemy.StandOnTile
                .Neighbors
                .FirstOrDefault(x => x.Type == TileType.Hole);

            // The remove event is nested inside the throw event, which is in turn wrapped in the
            // rune flash.
            return MapModel.EventArgsRuneFlash(ItemType.RuneOfGravity,
                MapModel.EventArgsThrowIntoHole(enemy, tile,
                MapModel.EventArgsRemoveObjectOnTile(enemy)));
        }

        public override IEnumerable<TileModel> GetAttackableTiles(MapModel mapModel)
        {
            return mapModel.Tiles.Where(x =>
                x.AICharacter != null
                && !x.AICharacter.IsBoss
                && x.Neighbors.Any(y => y.Type == TileType.Hole));
        }

        public override bool IsTargetedAction
        {
            get { return true; }
        }
    }
}
