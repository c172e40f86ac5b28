/*
 * Moves the caster to any tile it can step on elsewhere on the map and wraps the move in a rune
 * flash.
 */
using System.Collections.Generic;
using System.Linq;
using VikingTales.Common.Model.Items;

namespace VikingTales.Common.Model.Actions.ItemAction
{
    class TeleportAction : BaseItemAction
    {
        public TeleportAction()
            : base(ItemType.RuneOfTeleport, false)
        {
        }

        protected override MapEventArgs PerformInternall(TileModel tileTarget)
        {
            return MapModel.EventArgsRuneFlash(ItemType.RuneOfTeleport,
                MapModel.EventArgsTeleportCharacter(Self, tileTarget));
        }


        public override IEnumerable<TileModel> GetAttackableTiles(MapModel mapModel)
        {
            // StarsUp tiles and the caster's own tile are excluded. ToArray fixes the list as it
            // stands at call time.
            return mapModel.Tiles.Where(x => Self.CanStepOnTile(x)
                                                && x != SelfTile && x.Type != TileType.StarsUp)
                .ToArray();
        }

        public override bool IsTargetedAction
        {
            get { return true; }
        }
    }
}
