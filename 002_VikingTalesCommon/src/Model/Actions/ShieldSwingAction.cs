/*
 * An untargeted sweep that kills every AI character at distance 1 from the actor, chaining each
 * death event onto the previous one so a single event is returned. The action starts with IsActive
 * false. With no adjacent enemies it returns null without a notification, and the attack sound
 * plays only when something is hit.
 */
using System.Collections.Generic;
using VikingTales.Common.Model.Characters;
using System.Linq;
using VikingTales.Common.Localization;

namespace VikingTales.Common.Model.Actions
{
    class ShieldSwingAction : BaseRageCostUpgradeableAction
    {
        public ShieldSwingAction()
            : base(100, 0, false, false, 20, 60)
        {
            IsActive = false;
        }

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
                return null;
            }
            MapEventArgs deathEvent = null;
            foreach (var target in targets)
            {
                // Each call receives the previous event, so the last one returned carries the
                // whole chain, in AICharacters order.
                deathEvent = MapModel.EventArgsDeath(target,  deathEvent);
            }
            Game1.Instance.SoundManager.PlayRandom(new string[] {Game1.SOUND_ROLAN_ATTACK1, Game1.SOUND_ROLAN_ATTACK2, Game1.SOUND_ROLAN_ATTACK3 });
            return deathEvent;
        }
    }
}
