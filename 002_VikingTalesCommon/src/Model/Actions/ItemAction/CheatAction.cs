/*
 * Registers the Cheat item type as an untargeted item action. Performing it yields no map event
 * and returns null, and it offers no target tiles of its own.
 */
using System;
using System.Collections.Generic;
using VikingTales.Common.Model.Items;

namespace VikingTales.Common.Model.Actions.ItemAction
{
	class CheatAction : BaseItemAction
	{
		#region Constructors
		public CheatAction() : base(ItemType.Cheat, false)
		{
		}
		#endregion

		#region Methods
		protected override MapEventArgs PerformInternall(TileModel tileTarget)
		{
			return null;
		}
		public override IEnumerable<TileModel> GetAttackableTiles(MapModel mapModel)
		{
			throw new NotImplementedException();
		}
		#endregion

		#region Properties
		public override bool IsTargetedAction
		{
			get { return false; }
		}
		#endregion
	}
}
