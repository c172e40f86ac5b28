/*
 * Turns a wall tile chosen by the player into a normal tile and shows the result as a rune flash.
 * Only wall tiles are offered as targets.
 */
using System.Collections.Generic;
using System.Linq;
using VikingTales.Common.Model.Items;

namespace VikingTales.Common.Model.Actions.ItemAction
{
	class DestroyTileAction : BaseItemAction
	{
		#region Constructors
		public DestroyTileAction() : base(ItemType.RuneOfDestruction, false)
		{
		}
		#endregion

		#region Methods
		protected override MapEventArgs PerformInternall(TileModel tileTarget)
		{
			MapModel.ChangeTile(tileTarget, TileType.Normal, 0);
			return MapModel.EventArgsRuneFlash(ItemType.RuneOfDestruction, null);
		}
		public override IEnumerable<TileModel> GetAttackableTiles(MapModel mapModel)
		{
			return mapModel.Tiles.Where(x => x.Type == TileType.Wall);
		}
		#endregion

		#region Properties
		public override bool IsTargetedAction
		{
			get { return true; }
		}
		#endregion
	}
}
