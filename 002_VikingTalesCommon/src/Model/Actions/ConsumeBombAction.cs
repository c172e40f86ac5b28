using System.Collections.Generic;
using System.Linq;

namespace VikingTales.Common.Model.Actions
{
    class ConsumeBombAction : BaseRageCostUpgradeableAction
    {
        /// <summary>
        /// Costs 80 rage at first and 30 less per upgrade, down to 20; not available at the start.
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
