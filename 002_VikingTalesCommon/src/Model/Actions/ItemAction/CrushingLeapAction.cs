/*
 * Leaps the caster onto a target tile. If an AI character stands there, the leap becomes a
 * teleport with a melee attack and that character's death. Either way, stun events for the area
 * around the landing tile are added.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VikingTales.Common.Model.Characters;
using VikingTales.Common.Model.Items;

namespace VikingTales.Common.Model.Actions.ItemAction
{
	class CrushingLeapAction : BaseItemAction
	{
		#region Constructors
		public CrushingLeapAction() : base(ItemType.RuneOfCrushing, false)
		{
		}
		#endregion

		#region Methods
		protected override MapEventArgs PerformInternall(TileModel tileTarget)
		{
			// SingleOrDefault assumes at most one AI character per tile; two on the target tile
			// would throw.
			var target = MapModel.AICharacters.SingleOrDefault(x => x.StandOnTile == tileTarget);
			var eventArgs = target == null ? MapModel.EventArgsLeap(Self, tileTarget, null) : MapModel.EventArgsTeleportCharacter(Self, tileTarget, MapModel.EventArgsMeleeAttack(target, null));
			if (target != null)
				eventArgs.AddChild(MapModel.EventArgsDeath(target, null));

			ActionsCommon.StunSurroundingsArgs(tileTarget, false).ForEach(x => eventArgs.AddChild(x));
			return eventArgs;
		}
		public override IEnumerable<TileModel> GetAttackableTiles(MapModel mapModel)
		{
			// The minimum range is always 2. The maximum is 2, unless the caster is Ragnar, whose
			// range is read from the "leapDistance" value of his LeapAction in player info.
			var distance = 2;
			if (Self.Type == PlayerCharacterType.Ragnar)
			{
				var leapAction = Game1.Instance.GameState.PlayerInfo.Players.Single(x => x.Type == PlayerCharacterType.Ragnar).Actions.Single(x => x.ActionType == typeof(LeapAction));
				distance = leapAction.Values["leapDistance"].To<int>();
			}
			// A tile qualifies if the caster could step on it or if an AI character stands on it.
			// For example, with a leapDistance of 4, reachable tiles lie 2 to 4 away.
			return mapModel.Tiles.Where(x => MapModel.Distance(SelfTile, x) <= distance && MapModel.Distance(SelfTile, x) >= 2 && (Self.CanStepOnTile(x) || mapModel.AICharacters.Any(c => c.StandOnTile == x)));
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
