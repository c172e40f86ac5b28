/*
 * Kills one chosen AI character outright and wraps the death event in a rune flash. Any tile with
 * an AI character may be targeted, except a boss's.
 */
using System.Collections.Generic;
using System.Linq;
using VikingTales.Common.Model.Items;

namespace VikingTales.Common.Model.Actions.ItemAction
{
    class KillAction : BaseItemAction
    {
        public KillAction()
            : base(ItemType.RuneOfDeath, false)
        {
        }

        protected override MapEventArgs PerformInternall(TileModel tileTarget)
        {
            // tileTarget must hold an AI character; the GetAttackableTiles filter guarantees this
            // for every offered tile.
            return MapModel.EventArgsRuneFlash(ItemType.RuneOfDeath,
                MapModel.EventArgsDeath(tileTarget.AICharacter));
        }

        public override IEnumerable<TileModel> GetAttackableTiles(MapModel mapModel)
        {
            return mapModel.Tiles.Where(x => x.AICharacter != null
                                             && !x.AICharacter.IsBoss);
        }

        public override bool IsTargetedAction
        {
            get { return true; }
        }
    }
}
