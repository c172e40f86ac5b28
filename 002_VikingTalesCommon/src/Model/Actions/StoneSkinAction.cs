/*
 * An untargeted action that switches the actor's state to Stone and returns the matching
 * RolanStone animation. The state is changed before the event is built, and GetAttackableTiles
 * throws because no tile is chosen.
 */
using System;
using System.Collections.Generic;
using VikingTales.Common.Model.Characters;

namespace VikingTales.Common.Model.Actions
{
    class StoneSkinAction : BaseRageCostUpgradeableAction
    {
        public StoneSkinAction()
            : base(50,0 ,true, false, 20, 10)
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
                Self.State = PlayerCharacterState.Stone;
                return MapModel.EventArgsCharacterAnimation(Self, MapEventType.RolanStone);
        }
    }
}
