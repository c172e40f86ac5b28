/*
 * Short-range teleport: the caster may jump only to an adjacent tile that is clear, steppable, not
 * a hole and not StarsUp, and the move is wrapped in a rune flash. Unlike the other item actions
 * here, it passes true to the base constructor.
 */
using System.Collections.Generic;
using System.Linq;
using VikingTales.Common.Model.Characters;
using VikingTales.Common.Model.Items;

namespace VikingTales.Common.Model.Actions.ItemAction
{
    class TeleportLesserAction : BaseItemAction
    {
        public TeleportLesserAction()
            : base(ItemType.TeleportRuneLesser, true)
        {
        }

        public override IEnumerable<TileModel> GetAttackableTiles(MapModel mapModel)
        {
            return mapModel.Tiles.Where(x => 
                x.DistanceTo(SelfTile) == 1
                && x.Type != TileType.StarsUp
                && x.Type != TileType.Hole
                && x.IsClear
                && Self.CanStepOnTile(x))
                .ToArray();
        }

        public override bool IsTargetedAction
        {
            get { return true; }
        }

        protected override MapEventArgs PerformInternall(TileModel tileTarget)
        {
            return MapModel.EventArgsRuneFlash(ItemType.TeleportRuneLesser,
                MapModel.EventArgsTeleportCharacter(Self, tileTarget));
        }
    }
}
