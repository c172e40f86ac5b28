/*
 * Hero character model. Lives and rage live in the hero's PlayerCharInfo, which is shared through
 * the game state, and the action list is built from it. Each turn UpdateState clears stone state,
 * ticks every action and adds rage while enemies remain. Saving writes type, equipment, state and
 * each action. Loading reads them back, then rebuilds actions through Init before restoring each
 * one. CanAct asks whether the hero has any legal move or usable action or item, so the turn can
 * be skipped when none exists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using VikingTales.Common.Localization;
using VikingTales.Common.Model.Actions;
using VikingTales.Common.Model.Actions.ItemAction;
using VikingTales.Common.Model.Items;

namespace VikingTales.Common.Model.Characters {
	internal class PlayerCharacterModel : CharacterModel {
		/// <summary>
		/// Lives and Rage only forward to PlayerCharInfo, so changes show wherever that info object
		/// is used.
		/// </summary>
		public int Lives {
			get {
				return this.PlayerCharInfo.Lives;
			}
			set {
				this.PlayerCharInfo.Lives = value;
			}
		}

		public int Rage {
			get {
				return this.PlayerCharInfo.Rage;
			}
			set {
				this.PlayerCharInfo.Rage = value;
			}
		}

		public PlayerCharInfo PlayerCharInfo { get; private set; }
		public IList<IAction> Actions { get; private set; }
		public PlayerCharacterType Type { get; private set; }
		public PlayerCharacterState State { get; set; }
		public bool HasAxe { get; set; }
		public bool HasShield { get; set; }

		public PlayerCharacterModel(MapModel mapModel)
			: base(mapModel) {
			this.State = PlayerCharacterState.Normal;
		}

		public PlayerCharacterModel(MapModel mapModel, PlayerCharacterType type)
			: base(mapModel) {
			// Rolana starts without an axe; every other type starts with one. All types start with
			// a shield.
			if (type != PlayerCharacterType.Rolana)
				this.HasAxe = true;

			this.HasShield = true;
			this.Type = type;
			this.State = PlayerCharacterState.Normal;

			this.Init();
		}

		/// <summary>
		/// Gracze mają dopalniony stan początkowy zarówno w oknie wyboru postacji jak i czasie gry
		/// </summary>
		public void Init() {
			// Single throws unless exactly one player info matches Type, so Type must be set
			// before this call.
			this.PlayerCharInfo = Game1.Instance.GameState.PlayerInfo.Players.Single(x => x.Type == this.Type);
			// Builds new action objects for this character from the shared info. Any earlier
			// action state on this instance is replaced.
			this.Actions = PlayerCharInfo.Actions.Select(x => x.CreateAction(this)).ToArray();
		}

		/// <summary>
		/// A hero may share a tile only with objects that can be picked up or with the end-of-game
		/// portal, never with another character, and only Normal or stair tiles are walkable.
		/// </summary>
		public override bool CanStepOnTile(TileModel tile) {
			var anyCharacter = tile.MapModel.Characters.Any(x => x.StandOnTile == tile && x != this);
			var anyObject = tile.MapModel.Objects.Any(x => x.StandOnTile == tile && !x.CanBePickedUp && x.ObjectType != ObjectType.PortalEndOfGame);
			return (!anyCharacter
				&& !anyObject
				&& (tile.Type == TileType.Normal
					|| tile.Type == TileType.StarsUp
					|| tile.Type == TileType.StairsDown));
		}

		public override MapEventArgs UpdateState() {
			base.UpdateState();
			MapEventArgs result = null;
			// Stone state lasts until the hero's next update and is then cleared. Only Rolan
			// produces an animation event for it; otherwise the result stays null.
			if (this.State == PlayerCharacterState.Stone) {
				this.State = PlayerCharacterState.Normal;
				if (this.Type == PlayerCharacterType.Rolan)
					result = this.MapModel.EventArgsCharacterAnimation(this, MapEventType.RolanDestone, result);
			}

			foreach (var action in this.Actions)
				action.UpdateState();

			// Rage is gained only while at least one AI character is on the map.
			if (this.MapModel.AICharacters.Count() > 0) {
				if(this.Type==PlayerCharacterType.Rolana)
					Rage += Mechanics.RageOnTurnRolana;
				else 
					Rage += Mechanics.RageOnTurn;

				int adjacentEnemies = MapModel.AICharacters.Count(x => x.StandOnTile.DistanceTo(this.StandOnTile) == 1);
				// Example: three enemies at distance 1 add 3 × RagePerSurroundingEnemy on top of
				// the per-turn gain.
				Rage += Mechanics.RagePerSurroundingEnemy * adjacentEnemies;

				// The Orb of Rage adds its bonus every qualifying turn while it is in the
				// inventory. It also shows a flash, a notification and plays a sound.
				if (Game1.Instance.Inventory.HasItem(ItemType.OrbOfRage)) {
					Game1.Instance.ScreenManager.ShowItemFlash();
					Rage += Mechanics.RageForOrbOfRage;
					Controls.Notification.Show(LocalResources.OrbWorked);
					Game1.Instance.SoundManager.PlaySound(Game1.SOUND_ORB, false);
				}
			}
			return result;
		}

		public override void LoadFromNode(XElement xml) {
			base.LoadFromNode(xml);
			// Type must be read before Init, because Init looks up the player info by Type. hasAxe
			// is required, while hasShield and state fall back to defaults.
			this.Type = xml.Attribute("type").Value.To<PlayerCharacterType>();
			this.HasAxe = xml.Attribute("hasAxe").Value.To<bool>();
			this.HasShield = xml.GetAttributeValue("hasShield", true);
			this.State = xml.GetAttributeValue("state", PlayerCharacterState.Normal);
			this.Init();
			var actions = xml.Element("actions").Elements().ToArray();
			// Saved action nodes are matched to the rebuilt actions by position, so their order
			// must follow PlayerCharInfo.Actions. SaveToNode writes them in that order.
			for(int i = 0; i < actions.Length; i++) {
				this.Actions[i].LoadFromNode(actions[i]);
			}
		}

		public override void SaveToNode(XElement xml) {
			base.SaveToNode(xml);
			xml.Add(new XAttribute("type", this.Type), new XAttribute("hasAxe", this.HasAxe), new XAttribute("hasShield", this.HasShield),
				new XAttribute("state", this.State), new XElement("actions", this.Actions.Select(x => x.ToXml("action"))));
		}

		public bool CanAttackInMelee {
			get {
				// Wolf and Spirit can always melee. Rolan and Ragnar can only while holding the
				// axe. Every other type cannot.
				return this.Type == PlayerCharacterType.Wolf
					|| this.Type == PlayerCharacterType.Spirit
					|| ((this.Type == PlayerCharacterType.Rolan || this.Type == PlayerCharacterType.Ragnar) && this.HasAxe);
			}
		}

		public override bool CanAct {
			get {
				// Checks stop at the first success. A free walkable neighbour is enough on its
				// own; after that each skill, then each inventory item, is tried in turn.
				if (this.StandOnTile.Neighbors.Any(CanStepOnTile))
					return true;

				if (this._ActionCanPerform<ConsumeBombAction>(x => x.GetAttackableTiles(this.MapModel).Any(c => c.Object != null && c.Object.ObjectType == ObjectType.Bomb)))
					return true;

				if (this._ActionCanPerform<FrenzyAction>(x => x.GetAttackableTiles(this.MapModel).Any(c => c.AICharacter != null)))
					return true;

				// Heal counts as usable if any active player is below max lives, or, in the next
				// check, if it has any target tile.
				if (this._ActionCanPerform<HealAction>(x => Game1.Instance.GameState.PlayerInfo.ActivePlayers.Any(p => p.Lives < p.MaxLives)))
					return true;

				if (this._ActionCanPerform<HealAction>(x => x.GetAttackableTiles(this.MapModel).Count() > 0))
					return true;

				if (this._ActionCanPerform<MassHealAction>(x => Game1.Instance.GameState.PlayerInfo.ActivePlayers.Any(p => p.Lives < p.MaxLives)))
					return true;

				if (this._ActionCanPerform<PatienceAction>())
					return true;

				if (this._ActionCanPerform<RestoreRageAction>(x => x.GetAttackableTiles(this.MapModel).Count() > 0))
					return true;

				if (this._ActionCanPerform<SacrificeAction>(x => x.GetAttackableTiles(this.MapModel).Count() > 0))
					return true;

				if (this._ActionCanPerform<ShieldBashAction>(x => x.GetAttackableTiles(this.MapModel).Count() > 0))
					return true;

				if (this._ActionCanPerform<ShieldPushAction>(x => x.GetAttackableTiles(this.MapModel).Count() > 0))
					return true;

				if (this._ActionCanPerform<ShieldSwingAction>(x => x.GetAttackableTiles(this.MapModel).Count() > 0))
					return true;

				if (this._ActionCanPerform<StompAction>(x => x.Self.StandOnTile.Neighbors.Any(c => c.AICharacter != null)))
					return true;

				if (this._ActionCanPerform<ThrowAxeAction>())
					return true;

				if (this._ActionCanPerform<LeapAction>())
					return true;

				if (this._ActionCanPerform<StoneSkinAction>())
					return true;

				if (this._ActionCanPerform<SummonWolfAction>(x => x.GetAttackableTiles(this.MapModel).Count() > 0))
					return true;

				if (this._ActionCanPerform<TelekinesisAction>(x => x.GetAttackableTiles(this.MapModel).Count() > 0))
					return true;

				if (this._ActionCanPerform<ThrowShieldAction>())
					return true;

				// Returning the axe only matters if some Rolan or Ragnar on the map has lost it.
				if (this._ItemCanPerform<AxeReturnAction>(a => this.MapModel.PlayerCharacters.Where(x => x.Type == PlayerCharacterType.Rolan || x.Type == PlayerCharacterType.Ragnar).Where(x => !x.HasAxe).Count() > 0))
					return true;

				if (this._ItemCanPerform<CheatAction>())
					return true;

				// Creating the spirit is possible only while the Spirit player has zero lives.
				if (this._ItemCanPerform<CreateSpiritAction>(a => Game1.Instance.GameState.PlayerInfo.Players.Single(x => x.Type == PlayerCharacterType.Spirit).Lives == 0))
					return true;

				if (this._ItemCanPerform<CreateTileAction>(a => a.GetAttackableTiles(this.MapModel).Count() > 0))
					return true;

				if (this._ItemCanPerform<CrushingLeapAction>(a => a.GetAttackableTiles(this.MapModel).Count() > 0))
					return true;

				if (this._ItemCanPerform<DestroyTileAction>(a => a.GetAttackableTiles(this.MapModel).Count() > 0))
					return true;

				if (this._ItemCanPerform<FireAction>(a => a.GetAttackableTiles(this.MapModel).Count() > 0))
					return true;

				if (this._ItemCanPerform<GravityAction>(a => a.GetAttackableTiles(this.MapModel).Count() > 0))
					return true;

				if (this._ItemCanPerform<KillAction>(a => a.GetAttackableTiles(this.MapModel).Count() > 0))
					return true;

				if (this._ItemCanPerform<PetrificationAction>(a => a.GetAttackableTiles(this.MapModel).Count() > 0))
					return true;

				// The healing potion is checked directly in the inventory and needs this hero to
				// be below max lives.
				if (Game1.Instance.Inventory.HasItem(ItemType.HealingPotion) && this.Lives < this.PlayerCharInfo.MaxLives)
					return true;

				if (this._ItemCanPerform<TeleportAction>(a => a.GetAttackableTiles(this.MapModel).Count() > 0))
					return true;

				if (this._ItemCanPerform<TeleportLesserAction>(a => a.GetAttackableTiles(this.MapModel).Count() > 0))
					return true;

				// Usable when any axe object lies on a tile this hero may step onto.
				if (this._ItemCanPerform<TeleportToAxeAction>(a => this.MapModel.Objects.Any(x => x.ObjectType == ObjectType.Axe && this.CanStepOnTile(x.StandOnTile))))
					return true;

				if (this._ItemCanPerform<ThrowBombAction>(a => a.GetAttackableTiles(this.MapModel).Count() > 0))
					return true;

				if (this._ItemCanPerform<ThrowDaggerAction>(a => a.GetAttackableTiles(this.MapModel).Count() > 0))
					return true;

				if (this._ItemCanPerform<ThrowSpearAction>(a => a.GetAttackableTiles(this.MapModel).Count() > 0))
					return true;

				if (this._ItemCanPerform<ThunderStoneAction>(a => a.GetAttackableTiles(this.MapModel).Count() > 0))
					return true;

				return false;
			}
		}

		private bool _ActionCanPerform<T>(Func<T, bool> func = null) where T : BaseAction {
			// SingleOrDefault returns null when the hero lacks the action, and throws if it holds
			// two of the same type.
			var action = this.Actions.OfType<T>().SingleOrDefault(); // metoda rozszerzająca
			if (action == null)
				return false;
			// The predicate runs only after the IsActive and IsEnabled checks pass.
			return action.IsActive && action.IsEnabled && (func == null || func(action));
		}

		private bool _ItemCanPerform<T>(Func<T, bool> func = null) where T : BaseItemAction, new() {
			// A throwaway item action is created just to query it. Self must be set before its
			// properties and predicate are read.
			var action = new T() {
				Self = this
			};
			if (!Game1.Instance.Inventory.HasItem(action.ItemType))
				return false;
			return action.IsEnabled && action.IsActive && (func == null || func(action));
		}
	}
}
