/*
 * Summons the Spirit character onto a chosen tile next to the caster, if it is not already alive.
 * Liveness is read from the game-wide player info rather than from the map.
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
	class CreateSpiritAction : BaseItemAction
	{
		public CreateSpiritAction() : base(ItemType.RuneOfSpirit, false)
		{
		}
		protected override MapEventArgs PerformInternall(TileModel tileTarget)
		{
			// Single throws unless the player info holds exactly one Spirit entry.
			var info = Game1.Instance.GameState.PlayerInfo.Players.Single(x => x.Type == PlayerCharacterType.Spirit);
			if (info.Lives > 0)
			{
				Notification.Show(LocalResources.Messge_SpiritExists);
				return null;
			}

			// A new model is built each time, with full lives, and added to the map's player
			// characters before the appear animation is queued.
			var spirit = new PlayerCharacterModel(MapModel, PlayerCharacterType.Spirit);
			spirit.StandOnTile = tileTarget;
			spirit.Lives = spirit.PlayerCharInfo.MaxLives;
			MapModel.PlayerCharacters.Add(spirit);
			return MapModel.EventArgsRuneFlash(ItemType.RuneOfSpirit, MapModel.EventArgsCreateCharacter(spirit, MapModel.EventArgsCharacterAnimation(spirit, MapEventType.SpiritAppear, null)));
		}
		public override IEnumerable<TileModel> GetAttackableTiles(MapModel mapModel)
		{
			// Valid targets are the tiles at distance 1 from the caster that the caster itself
			// could step on.
			return mapModel.Tiles.Where(x => x.DistanceTo(SelfTile) == 1 && Self.CanStepOnTile(x));
		}
		public override bool IsTargetedAction
		{
			get { return true; }
		}
	}
}
