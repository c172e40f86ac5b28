/*
 * Fills a hole tile chosen by the player, turning it into a normal tile. The result is shown as a
 * rune flash.
 */
using System.Collections.Generic;
using System.Linq;
using VikingTales.Common.Model.Items;

namespace VikingTales.Common.Model.Actions.ItemAction
{
	class CreateTileAction : BaseItemAction
	{
		public CreateTileAction() : base(ItemType.RuneOfCreation, false)
		{
		}
		protected override MapEventArgs PerformInternall(TileModel tileTarget)
		{
			// The third argument is 700 here and 0 in the destruction rune, which also turns its
			// target into a normal tile.
			MapModel.ChangeTile(tileTarget, TileType.Normal, 700);
			return MapModel.EventArgsRuneFlash(ItemType.RuneOfCreation, null);
		}
		public override IEnumerable<TileModel> GetAttackableTiles(MapModel mapModel)
		{
			return mapModel.Tiles.Where(x => x.Type == TileType.Hole);
		}
		public override bool IsTargetedAction
		{
			get { return true; }
		}
	}
}
