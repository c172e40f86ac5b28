/*
 * An untargeted stomp that makes the actor tremble and stuns every AI character at distance 1 for
 * one turn. Each target's tremble event is nested under the actor's. Without adjacent enemies it
 * shows a no-targets notification and returns null.
 */
using System.Linq;
using System.Collections.Generic;
using VikingTales.Common.Model.Characters;
using VikingTales.Common.Localization;

namespace VikingTales.Common.Model.Actions
{
    class StompAction : BaseRageCostUpgradeableAction
    {
        public StompAction()
            : base(70, 0,false, false, 20, 30)
        { }

        public override IEnumerable<TileModel> GetAttackableTiles(MapModel mapModel)
        {
            return
                mapModel.Tiles.Where(x => x.DistanceTo(SelfTile) == 1);
        }

        public override bool IsTargetedAction
        {
            get { return false; }
        }

        protected override MapEventArgs PerformInternal(TileModel tileTarget)
        {
            var targets =
                MapModel.AICharacters.Where(x => x.StandOnTile.DistanceTo(SelfTile) == 1)
                    .ToArray();
            if (targets.Length == 0)
            {
                VikingTales.Common.Controls.Notification.Show(LocalResources.AbilityText_NOTARGETS);
                return null;
            }
            var ownTremblingEvent = MapModel.EventArgsTremble(Self);
            foreach (var target in targets)
            {
                ownTremblingEvent.AddChild( MapModel.EventArgsTremble(target));
                // SkipTurns is assigned 1, not incremented, so repeated stomps do not stack the
                // stun.
                target.SkipTurns = 1;
            }
            return ownTremblingEvent;
        }
    }
}
