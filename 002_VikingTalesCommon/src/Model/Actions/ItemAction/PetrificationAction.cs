/*
 * Freezes one non-boss AI character by giving it a very large skip-turn count, then shows a
 * tremble event inside a rune flash.
 */
using System.Collections.Generic;
using System.Linq;
using VikingTales.Common.Model.Characters;
using VikingTales.Common.Model.Items;

namespace VikingTales.Common.Model.Actions.ItemAction
{
    class PetrificationAction : BaseItemAction
    {
        public PetrificationAction()
            : base(ItemType.RuneOfPetrification, false)
        {
        }

        protected override MapEventArgs PerformInternall(TileModel tileTarget)
        {
            // SkipTurns is set on the model right away, before the returned event is played.
            tileTarget.AICharacter.SkipTurns = 1000;
            return MapModel.EventArgsRuneFlash(ItemType.RuneOfPetrification, 
                MapModel.EventArgsTremble(tileTarget.AICharacter));
        }

        public override IEnumerable<TileModel> GetAttackableTiles(MapModel mapModel)
        {
            // Bosses are excluded, as they are for the death rune.
            return mapModel.Tiles.Where(x => x.AICharacter != null
                                             && !x.AICharacter.IsBoss);
        }

        public override bool IsTargetedAction
        {
            get { return true; }
        }
    }
}
