/*
 * A targeted heal: only tiles of player characters below their maximum lives can be chosen.
 * Performing it adds one life to the character on the target tile. It returns the caster's cast
 * animation event with the heal event attached beneath it.
 */
using System.Collections.Generic;
using System.Linq;
using VikingTales.Common.Localization;
using VikingTales.Common.Model.Characters;

namespace VikingTales.Common.Model.Actions
{
    class HealAction : BaseRageCostUpgradeableAction
    {
        public HealAction() : base(60, 0, true, false, 20, 20) { }

        public override IEnumerable<TileModel> GetAttackableTiles(MapModel mapModel)
        {
            // ToArray fixes the candidate tiles when this is called, so later life changes do not
            // alter the returned list.
            return
                mapModel.PlayerCharacters.Where(x => x.Lives < x.PlayerCharInfo.MaxLives).Select(x => x.StandOnTile).ToArray();
        }

        public override bool IsTargetedAction
        {
            get { return true; }
        }

        protected override MapEventArgs PerformInternal(TileModel tileTarget)
        {
            tileTarget.PlayerCharacter.Lives += 1;
            // The animation event is the root that is returned, and the heal event is added as its
            // child.
            MapEventArgs eventArgs = MapModel.EventArgsCharacterAnimation(Self, MapEventType.RolanaCast); 
            eventArgs.AddChild(MapModel.EventArgsHeal(tileTarget.PlayerCharacter));
            return eventArgs;

        }
    }
}
