/*
 * Heals the given player character. The item type and owner come from the constructor, and
 * performing the action returns a heal event for that owner with no target.
 */
using System.Collections.Generic;
using System.Linq;
using VikingTales.Common.Model.Characters;
using VikingTales.Common.Model.Items;

namespace VikingTales.Common.Model.Actions.ItemAction
{
    class SelfHealAction : BaseItemAction
    {
        public SelfHealAction(ItemType type, PlayerCharacterModel self)
            : base(type, false)
        {
            // Self is set here, unlike in the other item actions shown, so the owner is known from
            // construction.
            Self = self;
        }

        protected override MapEventArgs PerformInternall(TileModel tileTarget)
        {
            return MapModel.EventArgsHeal(Self);
        }

        public override IEnumerable<TileModel> GetAttackableTiles(MapModel mapModel)
        {
            return Enumerable.Empty<TileModel>();
        }

        public override bool IsTargetedAction
        {
            get { return false; }
        }
    }
}
