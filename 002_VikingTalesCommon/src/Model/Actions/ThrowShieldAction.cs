/*
 * Player action throwing the shield at a tile up to distance 3, costing 20 rage and locked at
 * start. An AI character on the tile gets one extra skipped turn and a tremble event. The Orb of
 * Thunder adds stun events for the surroundings. The shield stays on the tile as a pickable object
 * and Self loses it, so the action is disabled until HasShield is set again.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using VikingTales.Common.Controls;
using VikingTales.Common.Localization;
using VikingTales.Common.Model.Items;

namespace VikingTales.Common.Model.Actions {
internal class ThrowShieldAction : BaseAction {
	public ThrowShieldAction() : base(rageCost: 20, coolDown: 0, avaibleAtStart: false, doNotAdvanceState: false) { }

	public override IEnumerable<TileModel> GetAttackableTiles(MapModel mapModel) {
		// Unlike the axe, range is fixed at 3 and only Normal tiles qualify, not StairsDown.
		return mapModel.Tiles
			.Where(x => x.DistanceTo(SelfTile) <= 3)
			.Where(x => x != SelfTile)
			.Where(x => x.Type == TileType.Normal)
			.Where(x => ActionsCommon.CanShootTargetFromTile(Self, x, SelfTile));
	}

    protected override IEnumerable<string> UnAvaibalityReasons {
        get {
            if (!Self.HasShield)
                yield return LocalResources.AbilityText_NoShield;
        }
    }

	public override bool IsTargetedAction {
		get { return true; }
	}

	protected override MapEventArgs PerformInternal(TileModel tileTarget) {
		var onTile = this.MapModel.AICharacters.SingleOrDefault(x => x.StandOnTile == tileTarget);
		var shieldObj = new ObjectModel(this.MapModel) {
			ObjectType = ObjectType.Shield,
			StandOnTile = tileTarget,
			CanBePickedUp = true
		};

		this.MapModel.Objects.Add(shieldObj);
		var thEvent = this.MapModel.EventArgsThrowObject(this.Self, tileTarget, shieldObj);
		if (onTile != null) {
			// The extra skipped turn is what BaseAI.MakeMove later spends, so the enemy loses its
			// next action.
			onTile.SkipTurns++;
			thEvent.NextArgs = this.MapModel.EventArgsTremble(onTile);
		}
		if (Game1.Instance.Inventory.HasItem(ItemType.OrbOfThunder)) {
			Game1.Instance.SoundManager.PlaySound(Game1.SOUND_ORB, false);
			Notification.Show(LocalResources.OrbWorked);
			Game1.Instance.ScreenManager.ShowItemFlash();
			ActionsCommon.StunSurroundingsArgs(tileTarget, false).ForEach(x => thEvent.AddChild(x));
		}
		// Clearing HasShield makes IsEnabled false and UnAvaibalityReasons report the missing
		// shield.
		Self.HasShield = false;
		return thEvent;
	}




    public override bool IsEnabled {
        get {
            return base.IsEnabled && Self.HasShield;
        }
    }

}
}
