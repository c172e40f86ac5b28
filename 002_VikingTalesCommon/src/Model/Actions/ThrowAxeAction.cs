/*
 * Player action that throws the character's axe at a tile within ThrowDistance. It plays an attack
 * sound for Rolan or Ragnar and builds a throw event; an AI character on the tile gets a chained
 * death event. If the inventory holds the Orb of Thunder, stun events for the surroundings are
 * added as children, and a barrel on the tile is broken and removed. The axe lands as a pickable
 * object and Self loses it, so the action stays disabled until HasAxe is set again.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using VikingTales.Common.Controls;
using VikingTales.Common.Localization;
using VikingTales.Common.Model.Characters;
using VikingTales.Common.Model.Items;

namespace VikingTales.Common.Model.Actions {
internal class ThrowAxeAction : BaseAction {
    public int ThrowDistance { get; private set; }
    /// <summary>
    /// Costs no rage, has no cooldown and is usable from the start.
    /// </summary>
    public ThrowAxeAction() : base(rageCost: 0, coolDown: 0, avaibleAtStart: true, doNotAdvanceState: false) { }
    public override void Init(Characters.ActionInfo actionInfo) {
        base.Init(actionInfo);

        // Range comes from the ActionInfo value "throwDistance", defaulting to 3.
        ThrowDistance = actionInfo.GetValue("throwDistance", 3);
    }

    protected override IEnumerable<string> UnAvaibalityReasons {
        get {
            if (!Self.HasAxe)
                yield return LocalResources.AbilityText_NoAxe;
        }
    }

    public override int Level {
        // Level is derived from range: default distance 3 gives level 1, and MaxLevel 3
        // corresponds to distance 5.
        get { return ThrowDistance - 2; }
    }

    public override int MaxLevel {
        get { return 3; }
    }

    public override void LevelUp() {
        LevelUp("throwDistance", ThrowDistance);
    }

    public override IEnumerable<TileModel> GetAttackableTiles(MapModel mapModel) {
        // Valid targets are other tiles within range, of type Normal or StairsDown, with a line
        // ActionsCommon.CanShootTargetFromTile accepts.
        return mapModel.Tiles
            .Where(x => x.DistanceTo(SelfTile) <= ThrowDistance)
            .Where(x => x != SelfTile)
            .Where(x => x.Type == TileType.Normal || x.Type == TileType.StairsDown)
            .Where(x => ActionsCommon.CanShootTargetFromTile(Self, x, SelfTile));

    }

    public override bool IsTargetedAction {
        get { return true; }
    }

    protected override MapEventArgs PerformInternal(TileModel tileTo) {
        // SingleOrDefault expects at most one AI character per tile and throws if it finds more.
        var onTile = this.MapModel.AICharacters.SingleOrDefault(x => x.StandOnTile == tileTo);
        var axeObj = new ObjectModel(this.MapModel) {
            ObjectType = ObjectType.Axe,
            StandOnTile = tileTo,
            CanBePickedUp = true,
        };

        if (Self.Type == PlayerCharacterType.Rolan) {
            Game1.Instance.SoundManager.PlayRandom(new[] { Game1.SOUND_ROLAN_ATTACK1, Game1.SOUND_ROLAN_ATTACK2, Game1.SOUND_ROLAN_ATTACK3 });
        } else if (Self.Type == PlayerCharacterType.Ragnar) {
            Game1.Instance.SoundManager.PlayRandom(new[] { Game1.SOUND_RAGNAR_ATTACK1, Game1.SOUND_RAGNAR_ATTACK2, Game1.SOUND_RAGNAR_ATTACK3 });
        }

        var thEvent = this.MapModel.EventArgsThrowObject(this.Self, tileTo, axeObj);
        if (onTile != null) {
            // The hit enemy dies; its death event follows the throw animation.
            thEvent.NextArgs = this.MapModel.EventArgsDeath(onTile);
        }

        Self.HasAxe = false;
        if (Game1.Instance.Inventory.HasItem(ItemType.OrbOfThunder)) {
            Game1.Instance.SoundManager.PlaySound(Game1.SOUND_ORB, false);
            Notification.Show(LocalResources.OrbWorked);
            Game1.Instance.ScreenManager.ShowItemFlash();
            ActionsCommon.StunSurroundingsArgs(tileTo, false).ForEach(x => thEvent.AddChild(x));
        }

        if (tileTo.Object != null && (tileTo.Object.ObjectType == ObjectType.BarrelClosed || tileTo.Object.ObjectType == ObjectType.BarrelOpen)) {
            // A barrel on the target tile plays its break animation, whose follow-up event removes
            // it.
            thEvent.AddChild(this.MapModel.EventArgsObjectAnimation(tileTo.Object, MapEventType.BarrelBreak, this.MapModel.EventArgsRemoveObject(tileTo.Object)));
        }

        // The axe object is added after events are built and stays on the tile to be picked up.
        MapModel.Objects.Add(axeObj);
        return thEvent;
    }



    public override bool IsEnabled {
        get {
            return base.IsEnabled && this.Self.HasAxe;
        }
    }

}
}
