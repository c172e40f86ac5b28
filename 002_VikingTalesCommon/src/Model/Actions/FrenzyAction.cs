/*
 * A self-sacrificing area attack that kills every AI character on a tile at distance 1 from the
 * acting character and drops that character to a single life. The action can only be used with
 * more than one life: IsEnabled checks this, the unavailability reason explains it, and
 * PerformInternal checks it again. Each kill is chained onto the previous death event, so one
 * returned event carries all of them. Null is returned when nothing happens.
 */
using System.Collections.Generic;
using VikingTales.Common.Localization;
using VikingTales.Common.Controls;
using VikingTales.Common.Model.Characters;
using System.Linq;

namespace VikingTales.Common.Model.Actions
{
    class FrenzyAction : BaseAction
    {
        public FrenzyAction()
            : base(0, 0, true, false)
        {
        }

        public override IEnumerable<TileModel> GetAttackableTiles(MapModel mapModel)
        {
            return mapModel.Tiles.Where(x => x.DistanceTo(SelfTile) == 1);
        }

        protected override IEnumerable<string> UnAvaibalityReasons
        {
            get
            {
                if (Self.Lives == 1)
                    yield return LocalResources.AbilityText_Only1Life;
            }
        }

        public override bool IsTargetedAction
        {
            get { return false; }
        }

        protected override MapEventArgs PerformInternal(TileModel tileTarget)
        {
            // Returns null with lives untouched, the same rule that IsEnabled applies.
            if (Self.Lives == 1) return null;

            AICharacterModel[] aiCharacterModels = MapModel.AICharacters.Where(x => x.StandOnTile.DistanceTo(SelfTile)==1).ToArray();
            if (aiCharacterModels.Length == 0)
            {
                Notification.Show(LocalResources.AbilityText_NOTARGETS);
                return null;
            }
            MapEventArgs eventArgs = null;
            // Each death event takes the previous one as input, so with two neighbours the second
            // EventArgsDeath receives the first's event, and the last value holds every kill.
            foreach (AICharacterModel aiCharacterModel in aiCharacterModels)
            {
                eventArgs = MapModel.EventArgsDeath(aiCharacterModel, eventArgs);
            }
            // This runs only after at least one kill, so a frenzy with no targets shows a notice
            // and costs no lives.
            Self.Lives = 1;                     
            return eventArgs;
        }


        public override bool IsEnabled
        {
            get
            {
                return base.IsEnabled && Self.Lives > 1;
            }
        }
    }
}
