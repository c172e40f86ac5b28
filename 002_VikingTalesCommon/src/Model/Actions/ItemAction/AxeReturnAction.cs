/*
 * Returns axes lying on the map to the Rolan and Ragnar characters who have no axe. If there are
 * no axes or no empty-handed vikings, it shows a notification and returns null. Otherwise each
 * viking, the acting one first, claims the nearest unclaimed axe. Each claimed axe is teleported
 * to that viking and removed, and all these events are wrapped in one rune flash.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VikingTales.Common.Controls;
using VikingTales.Common.Localization;
using VikingTales.Common.Model.Characters;
using VikingTales.Common.Model.Items;

namespace VikingTales.Common.Model.Actions.ItemAction
{
	class AxeReturnAction : BaseItemAction
	{
		#region Constructors
		public AxeReturnAction() : base(ItemType.RuneOfAxeReturn, false)
		{
		}
		#endregion

		#region Methods
		protected override MapEventArgs PerformInternall(TileModel tileTarget)
		{
			var axesAtMap = MapModel.Objects.Where(x => x.ObjectType == ObjectType.Axe).ToList();
			if (axesAtMap.Count == 0)
			{
				Notification.Show(LocalResources.AbilityText_NOAXES);
				return null;
			}
			// Self sorts to the front, so when axes are scarce the caster is served first.
			var vikings = MapModel.PlayerCharacters.Where(x => x.Type == PlayerCharacterType.Rolan || x.Type == PlayerCharacterType.Ragnar)
								     .Where(x => !x.HasAxe)
								     .OrderBy(x => x == Self ? 0 : 1)
								     .ToArray();

			if (vikings.Length == 0)
			{
				Notification.Show(LocalResources.AbilityText_ENOUGHAXES);
				return null;
			}

			var eventArgsAnimation = new MapEventArgs { Type = MapEventType.Empty };
			ObjectModel nearest;
			foreach (var viking in vikings)
			{
				// Distance is measured from each viking's own tile. For example, with axes at
				// distances 3 and 1 the second is taken, and the list then holds only the first.
				nearest = axesAtMap.OrderBy(x => x.StandOnTile.DistanceTo(viking.StandOnTile)).FirstOrDefault();
				// Once every axe is claimed the list is empty, so any vikings left over stay
				// without an axe.
				if (nearest == null)
					break;
				eventArgsAnimation.AddChild(MapModel.EventArgsTeleportObject(nearest, viking.StandOnTile, MapModel.EventArgsRemoveObject(nearest, null)));
				viking.HasAxe = true;
				axesAtMap.Remove(nearest);
			}

			return MapModel.EventArgsRuneFlash(ItemType.RuneOfAxeReturn, eventArgsAnimation);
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
