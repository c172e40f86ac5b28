/*
 * A targeted action that raises another player character's rage and returns a cast animation of
 * the actor with a restore-rage child event.
 */
using System.Collections.Generic;
using System.Linq;
using VikingTales.Common.Model.Characters;

namespace VikingTales.Common.Model.Actions
{
    class RestoreRageAction : BaseRageCostUpgradeableAction
    {
        public RestoreRageAction()
            : base(100, 0, false, false, 25, 50) { }

        public override IEnumerable<TileModel> GetAttackableTiles(MapModel mapModel)
        {
            // Candidates are player characters other than the actor that are below MaxRage, and
            // their tiles are returned. This keeps the actor and full-rage characters from being
            // picked.
            return
                mapModel.PlayerCharacters.Where(x => x != Self && x.Rage < x.PlayerCharInfo.MaxRage).Select(
                    x => x.StandOnTile).ToArray();
        }

        public override bool IsTargetedAction
        {
            get { return true; }
        }

        protected override MapEventArgs PerformInternal(TileModel tileTarget)
        {
            // Relies on the chosen tile holding a player character, which holds for every tile the
            // query above returns.
            var target = tileTarget.PlayerCharacter;
            var animation = MapModel.EventArgsCharacterAnimation( Self, Model.MapEventType.RolanaCast);
            animation.AddChild(MapModel.EventArgsRestoreRage(target));
            // Adds a flat 100 whatever the current rage is.
            target.Rage += 100;

            return animation;
        }
    }
}
