/*
 * Moves a chosen character, or a bomb, one tile to a random clear neighbour. The actor's own tile
 * is excluded. GetAttackableTiles offers only targets that have at least one valid neighbour, so
 * the random pick in PerformInternal always has a tile to choose from.
 */
using System;
using System.Collections.Generic;
using VikingTales.Common.Model.Characters;
using System.Linq;

namespace VikingTales.Common.Model.Actions
{
    class TelekinesisAction : BaseRageCostUpgradeableAction
    {
        public TelekinesisAction()
            : base(60, 0, false, false, 20, 20)
        {}

        public override IEnumerable<TileModel> GetAttackableTiles(MapModel mapModel)
        {
            // Characters qualify only when they have a free neighbouring tile they can step on.
            // Only bombs are included, so closed and open barrels are excluded.
            return
                mapModel.Tiles.Where(x => x.Character != null && x.PlayerCharacter!=Self && x.Character.StandOnTile.Neighbors.Any(y=>y.IsClear && x.Character.CanStepOnTile(y))).Union(mapModel.Tiles.Where(x=>x.Object!=null && x.Object.ObjectType == ObjectType.Bomb && x.Neighbors.Any(t=>t.IsClear))).ToArray();
        }

        public override bool IsTargetedAction
        {
            get { return true; }
        }

        protected override MapEventArgs PerformInternal(TileModel tileTarget)
        {

            // Characters must also be able to step on the destination, while a bomb only needs a
            // clear tile. The character is checked first, so on a tile holding both, the character
            // is moved.
            return tileTarget.Character != null ?
                MapModel.EventArgsMove(tileTarget.Character, tileTarget.Character.StandOnTile.Neighbors.Where(x => x.IsClear && tileTarget.Character.CanStepOnTile(x)).Random()) :
                MapModel.EventArgsMoveObject(tileTarget.Object, tileTarget.Object.StandOnTile.Neighbors.Where(x => x.IsClear).Random(), null);
        }
    }
}
