/*
 * Heals every player character below its maximum lives by one life at once. Each healed character
 * gets its own heal event inside a single cast animation of the acting character. The action needs
 * no target tile, so the attackable-tile query is unsupported and throws.
 */
using System;
using System.Collections.Generic;
using VikingTales.Common.Model.Characters;
using System.Linq;
using VikingTales.Common.Localization;

namespace VikingTales.Common.Model.Actions
{
    class MassHealAction : BaseRageCostUpgradeableAction
    {
        public MassHealAction()
            : base(100,0,false,false,20,40)
        { }

        public override IEnumerable<TileModel> GetAttackableTiles(MapModel mapModel)
        {
            throw new NotSupportedException();
        }

        public override bool IsTargetedAction
        {
            get { return false; }
        }

        protected override MapEventArgs PerformInternal(TileModel tileTarget)
        {
            // Characters already at MaxLives are filtered out, so this step never raises anyone
            // past the maximum.
            var targets =
                MapModel.PlayerCharacters.Where(x => x.Lives < x.PlayerCharInfo.MaxLives)
                    .ToArray();
            if (targets.Length == 0)
            {
                // When nobody is hurt, a notification is shown and null is returned instead of an
                // event.
                VikingTales.Common.Controls.Notification.Show(LocalResources.AbilityText_EverybodyIsHealthy);
                return null;
            }
            var animation = MapModel.EventArgsCharacterAnimation( Self, Model.MapEventType.RolanaCast);
            foreach (var target in targets)
            {
                animation.AddChild(MapModel.EventArgsHeal(target));
                target.Lives += 1;
            }
            return animation;
        }
    }
}
