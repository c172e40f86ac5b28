using System.Collections.Generic;
using System.Linq;

namespace VikingTales.Common.Model.Actions
{
    class ConsumeBombAction : BaseRageCostUpgradeableAction
    {
        /// <summary>
        /// The base constructor takes the same argument pattern as HealAction's, here with 80 in
        /// place of 60 and 30 in place of 20.
        /// </summary>
        public ConsumeBombAction() : base(80, 0, false, false, 30, 20) { }

        public override IEnumerable<TileModel> GetAttackableTiles(MapModel mapModel)
        {
            // Every tile holding a bomb, anywhere on the map, is a valid target; distance is not
            // checked.
            return mapModel.Tiles.Where(x => x.Object != null && x.Object.ObjectType == ObjectType.Bomb).ToArray();
        }
      
        public override bool IsTargetedAction
        {
            get { return true; }
        }

        protected override MapEventArgs PerformInternal(TileModel tileTarget)
        {
            return MapModel.EventArgsRemoveObject(tileTarget.Object);
        }

    }
}
