/*
 * Keeps the state of one hex-grid battle map: its tiles, its player and AI characters and its
 * objects. It turns each player tap into chains of MapEventArgs linked through NextArgs.
 * PlayerMove sends a tap to the armed action, to an object handler (chest, barrel, cage, portal)
 * or to a plain step. The EventArgs factory methods change the model at once (positions, lives,
 * list membership) and return events that only describe what happened. Level builders lay out hex
 * discs with the axial distance formula, the tutorial rebuilds small boards stage by stage, and
 * SaveToNode and LoadFromNode persist the map as XML. The AI list is guarded by a reader/writer
 * lock and the tile list by a monitor, because UpdateStateAsync runs UpdateState on a pool thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;
using Microsoft.Xna.Framework;
using VikingTales.Common.Common;
using VikingTales.Common.Controls;
using VikingTales.Common.Localization;
using VikingTales.Common.Model.Actions;
using VikingTales.Common.Model.Characters;
using VikingTales.Common.Model.Items;

namespace VikingTales.Common.Model
{
	internal partial class MapModel : IXmlPersistent
	{
		/// <summary>
		/// Read through Tiles, which returns a copy made under a lock on this list. TilesAdd,
		/// TilesAddRange and TilesClear take the same lock.
		/// </summary>
		private readonly List<TileModel> _tiles = new List<TileModel>();
		/// <summary>
		/// Guards only _aiCharacters, through the ReaderFunc and WriteLock helpers.
		/// </summary>
		private readonly ReaderWriterLockSlim _lock = new ReaderWriterLockSlim();
		/// <summary>
		/// Changed only through AICharacterAdd, AICharacterRemove and AICharacterClear, so every
		/// writer holds _lock.
		/// </summary>
		private readonly List<AICharacterModel> _aiCharacters = new List<AICharacterModel>();
		/// <summary>
		/// Exposed as-is by Objects. The lock(Objects) blocks in this class therefore lock this
		/// same list instance.
		/// </summary>
		private readonly List<ObjectModel> _objects = new List<ObjectModel>();

		private bool _onceReward = true;

		/// <summary>
		/// Puts the map into its starting state. MapModel(int) chains to this constructor before it
		/// builds a level.
		/// </summary>
		public MapModel()
		{
			PlayerCharacters = new List<PlayerCharacterModel>();
			TilesClear();

			RewardPending = true;
			// Starting in StateTurn lets PlayerMove accept input straight away.
			State = MapState.StateTurn;
			ChangedTiles = new List<TileModel>();
			BattleAssist = new BattleAssist(this);
		}

		#region Event args factory methods

		/// <summary>
		/// The attack event comes first and the outcome from EventArgsDeath follows it. Because
		/// EventArgsDeath applies the damage, building this chain already hurts the target.
		/// </summary>
		public MapEventArgs EventArgsMeleeKill(AICharacterModel target, MapEventArgs nextArgs = null)
		{
			var result = new MapEventArgs
			{
				SourceCharacter = ActiveCharacter,
				TargetCharacter = target,
				Type = MapEventType.MeleeAttack
			};
			result.NextArgs = EventArgsDeath(target, nextArgs);
			return result;
		}

		/// <summary>
		/// Applies one hit to an AI target and returns the event chain for it. OnHit returns a
		/// pair: Item1 is an optional event chain and Item2 a flag. When the flag is false a life
		/// is taken, and at zero lives the monster is removed and a Death event is returned.
		/// Otherwise the result is Hit followed by nextArgs; or, when Item1 is set, Hit then Item1
		/// then nextArgs; or, with the flag true, Item1 then nextArgs with no Hit.
		/// </summary>
		public MapEventArgs EventArgsDeath(AICharacterModel target, MapEventArgs nextArgs = null)
		{
			// OnHit and OnDeath run against the AI's MapModel, so it is pointed at this map before
			// either is called.
			target.AI.MapModel = this;
			var hitResult = target.AI.OnHit();
			if (!hitResult.Item2)
			{
				// The pre-decrement means Lives 1 becomes 0 and the monster dies, while Lives 3
				// becomes 2 and falls through to the hit path.
				if (--target.Lives == 0)
				{
					Kills++;
					// The monster is disposed and taken off the AI list before OnDeath runs, so
					// OnDeath runs with this target already gone from AICharacters.
					target.Dispose();
					AICharacterRemove(target);

					var extraEventArgs = target.AI.OnDeath();
					if (extraEventArgs != null)
					{
						// Walks to the tail of the death-time chain and hangs the original
						// nextArgs there, giving the order Death, then the extras, then the
						// caller's chain.
						var last = extraEventArgs;

						while (last.NextArgs != null)
						{
							last = last.NextArgs;
						}

						last.NextArgs = nextArgs;

						nextArgs = extraEventArgs;
					}

					return new MapEventArgs
				    {
					    SourceCharacter = ActiveCharacter,
					    TargetCharacter = target,
					    Type = MapEventType.Death,
					    NextArgs = nextArgs
				    };
				}
			}

			// Reached when the target survived the hit or when OnHit set its flag.
			var aiResultEvent = hitResult.Item1;
			if (aiResultEvent == null)
			{
				return EventArgsHit(target, nextArgs);
			}

			var lastAiResultEvent = aiResultEvent;

			// Finds the tail of the AI's chain so the caller's nextArgs plays after it.
			while (lastAiResultEvent.NextArgs != null)
			{
				lastAiResultEvent = lastAiResultEvent.NextArgs;
			}
			lastAiResultEvent.NextArgs = nextArgs;

			// With the flag set, no Hit event is put in front of the AI's own events.
			if (hitResult.Item2)
			{
				return aiResultEvent;
			}

			// Example: with Lives 2 and an Item1 chain X, Lives drops to 1 and the result is Hit,
			// then X, then nextArgs.
			return EventArgsHit(target, aiResultEvent);
		}

		/// <summary>
		/// Finds the route under the mover's own step rule and then moves the character, so
		/// GetRoute has to run while StandOnTile is still the old tile. Throws when no route
		/// exists; PlayerMove, _OnPortal, _OnChest and _OnRolanaCage first check that a route
		/// exists before calling this.
		/// </summary>
		public MapEventArgs EventArgsMove(CharacterModel source, TileModel tileTo, MapEventArgs nextArgs = null)
		{
			Game1.Instance.TraceStart();
			var result = new MapEventArgs
			             {
				             SourceCharacter = source,
				             TargetTile = tileTo,
				             Type = MapEventType.Move,
				             NextArgs = nextArgs,
				             Route = GetRoute(source.StandOnTile, tileTo, t => source.CanStepOnTile(t))
			             };
			Game1.Instance.TraceCheckpoint("m2");
			source.StandOnTile = tileTo;

			if (result.Route == null)
			{
				throw new Exception("NO ROUTE");
			}

			return result;
		}

		/// <summary>
		/// Uses the Move type, but the route holds only the destination, so the mover goes straight
		/// there without pathfinding.
		/// </summary>
		public MapEventArgs EventArgsLeap(CharacterModel source, TileModel tileTo, MapEventArgs nextArgs = null)
		{
			var result = new MapEventArgs
			{
				SourceCharacter = source,
				TargetTile = tileTo,
				Type = MapEventType.Move,
				NextArgs = nextArgs,
				Route = new List<TileModel>() { tileTo }
			};
			source.StandOnTile = tileTo;
			return result;
		}

		/// <summary>
		/// Serves characters and plain objects alike: the as-casts fill whichever field matches and
		/// leave the other null.
		/// </summary>
		public MapEventArgs EventArgsMoveObject(ObjectOnTile obj, TileModel tileTo, MapEventArgs nextArgs = null)
		{
			obj.StandOnTile = tileTo;
			return new MapEventArgs
			{
				SourceCharacter = obj as CharacterModel,
				Object = obj as ObjectModel,
				Type = MapEventType.Move,
				TargetTile = tileTo,
				NextArgs = nextArgs,
				Route = new List<TileModel> { tileTo }
			};
		}

		/// <summary>
		/// Takes one life from a player. A character in the Stone state takes no damage and is not
		/// counted, and nextArgs is returned unchanged, possibly null. Every other hit raises
		/// PlayerHit, the lethal one included.
		/// </summary>
		public MapEventArgs EventArgsDecreasePlayerLives(
			PlayerCharacterModel target, MapEventArgs nextArgs = null)
		{
			if (target.State == PlayerCharacterState.Stone)
			{
				return nextArgs;
			}

			MapEventArgs result = null;
			PlayerHit++;

			// At zero lives the character leaves PlayerCharacters and a Death event is returned.
			// With lives left it gains rage and a Hit event is returned.
			if (--target.Lives == 0)
			{
				result = new MapEventArgs
				{
					SourceCharacter = ActiveCharacter,
					TargetCharacter = target,
					Type = MapEventType.Death,
					NextArgs = nextArgs
				};

				// Locks the list object itself, as the other removals from PlayerCharacters do.
				lock (PlayerCharacters)
				{
					PlayerCharacters.Remove(target);
				}

				// A Spirit or Wolf companion can die without ending the level; any other player
				// death sets Defeat.
				if (target.Type != PlayerCharacterType.Spirit && target.Type != PlayerCharacterType.Wolf)
				{
					State = MapState.Defeat;
				}
			}
			else
			{
				target.Rage += Mechanics.RageOnGetHit;

				result = EventArgsHit(target, nextArgs);
			}

			return result;
		}

		public MapEventArgs EventArgsMeleeAttack(CharacterModel target, MapEventArgs nextArgs = null)
		{
			return new MapEventArgs
			{
				SourceCharacter = ActiveCharacter,
				TargetCharacter = target,
				NextArgs = nextArgs,
				Type = MapEventType.MeleeAttack
			};
		}

		public MapEventArgs EventArgsMeleeAttack(ObjectModel target, MapEventArgs nextArgs = null)
		{
			return new MapEventArgs
			{
				SourceCharacter = ActiveCharacter,
				Object = target,
				NextArgs = nextArgs,
				Type = MapEventType.MeleeAttack
			};
		}

		/// <summary>
		/// For an AI character this counts a kill and removes it from the map. A player character
		/// is left in PlayerCharacters, so PlayerMoved removes players itself.
		/// </summary>
		public MapEventArgs EventArgsRemoveCharacter(CharacterModel source, MapEventArgs nextArgs = null)
		{
			if (source is AICharacterModel)
			{
				var aichar = (AICharacterModel)source;
				Kills++;
				AICharacterRemove(aichar);
				aichar.Dispose();
			}

			return new MapEventArgs
			{
				SourceCharacter = source,
				NextArgs = nextArgs,
				Type = MapEventType.RemoveCharacter
			};
		}

		/// <summary>
		/// Explodes a bomb object. Children go under an Empty root: the explosion, EventArgsDeath
		/// for every monster whose InRadius(1) contains the bomb tile, a lost life for each player
		/// exactly one tile away, and removal of barrels on neighbouring tiles. The bomb then
		/// leaves the object list.
		/// </summary>
		public MapEventArgs EventArgsTriggerBomb(ObjectModel obj, MapEventArgs nextArgs = null)
		{
			var result = new MapEventArgs
			{
				Type = MapEventType.Empty
			};

			result.AddChild(new MapEventArgs
			{
				Type = MapEventType.ObjectExplode,
				Object = obj,
				NextArgs = nextArgs
			});

			// The monster set is fixed before any damage is applied, so removals made by
			// EventArgsDeath do not change what the loop visits.
			foreach (var x in AICharacters.Where(x => x.StandOnTile.InRadius(1).Any(t => t == obj.StandOnTile)).ToArray())
			{
				result.AddChild(EventArgsDeath(x));
			}

			// ToArray is needed because EventArgsDecreasePlayerLives can remove a player from this
			// live list. A player standing on the bomb tile itself, at distance 0, is not hit.
			foreach (var x in PlayerCharacters.Where(x => Distance(x.StandOnTile, obj.StandOnTile) == 1).ToArray())
			{
				var e = EventArgsDecreasePlayerLives(x);

				// Null comes back only for a Stone character, since no nextArgs is passed.
				if (e != null)
				{
					result.AddChild(e);
				}
			}

			// Adjacent barrels are removed rather than exploded, so the blast does not spread
			// further.
			foreach (var x in (obj.StandOnTile.Neighbors.Where(x => x.Object != null
																	&& (x.Object.ObjectType == ObjectType.BarrelOpen || x.Object.ObjectType == ObjectType.BarrelClosed))
																	.Select(x => x.Object)).ToArray())
			{
				result.AddChild(EventArgsRemoveObject(x));
			}

			lock (Objects)
			{
				_objects.Remove(obj);
			}

			return result;
		}

		public MapEventArgs EventArgsTremble(CharacterModel target, MapEventArgs nextArgs = null)
		{
			return new MapEventArgs
			{
				SourceCharacter = target,
				Type = MapEventType.TrembleCharacter,
				NextArgs = nextArgs
			};
		}

		/// <summary>
		/// Only describes the throw; neither the object nor the character moves here.
		/// </summary>
		public MapEventArgs EventArgsThrowObject(CharacterModel source, TileModel targetTile, ObjectModel obj, MapEventArgs nextArgs = null)
		{
			return new MapEventArgs
			{
				SourceCharacter = source,
				TargetTile = targetTile,
				Type = MapEventType.ThrowObject,
				NextArgs = nextArgs,
				Object = obj
			};
		}

		/// <summary>
		/// The object leaves Objects at once, before the event is played.
		/// </summary>
		public MapEventArgs EventArgsRemoveObject(ObjectModel obj, MapEventArgs nextArgs = null)
		{
			lock (Objects)
			{
				Objects.Remove(obj);
			}

			return new MapEventArgs
			{
				Type = MapEventType.RemoveObject,
				NextArgs = nextArgs,
				Object = obj
			};
		}

		/// <summary>
		/// Sends characters to EventArgsRemoveCharacter and objects to EventArgsRemoveObject. Any
		/// other ObjectOnTile throws ArgumentException.
		/// </summary>
		public MapEventArgs EventArgsRemoveObjectOnTile(ObjectOnTile obj, MapEventArgs nextArgs = null)
		{
			var character = obj as CharacterModel;
			var objectModel = obj as ObjectModel;

			if (character != null)
			{
				return EventArgsRemoveCharacter(character, nextArgs);
			}

			if (objectModel != null)
			{
				return EventArgsRemoveObject(objectModel, nextArgs);
			}

			throw new ArgumentException();
		}

		/// <summary>
		/// Moves the character at once; the event only animates the jump.
		/// </summary>
		public MapEventArgs EventArgsTeleportCharacter(CharacterModel character, TileModel tileTo, MapEventArgs nextArgs = null)
		{
			var result = new MapEventArgs
			             {
				             SourceCharacter = character,
				             TargetTile = tileTo,
				             Type = MapEventType.TeleportCharacter,
				             NextArgs = nextArgs
			             };

			character.StandOnTile = tileTo;
			return result;
		}

		/// <summary>
		/// Reuses the TeleportCharacter event type, with Object set instead of SourceCharacter.
		/// </summary>
		public MapEventArgs EventArgsTeleportObject(ObjectModel obj, TileModel tileTo, MapEventArgs nextArgs = null)
		{
			var result = new MapEventArgs
			{
				Object = obj,
				TargetTile = tileTo,
				Type = MapEventType.TeleportCharacter,
				NextArgs = nextArgs
			};

			obj.StandOnTile = tileTo;
			return result;
		}

		/// <summary>
		/// Neither overload moves or removes anything. They only describe the fall, one by throw
		/// distance and one by the target hole tile.
		/// </summary>
		public MapEventArgs EventArgsThrowIntoHole(CharacterModel sourceChar, ObjectOnTile obj, int distance, MapEventArgs nextArgs = null)
		{
			var result = new MapEventArgs
			{
				SourceCharacter = sourceChar,
				TargetCharacter = obj as CharacterModel,
				Object = obj as ObjectModel,
				Distance = distance,
				Type = MapEventType.ThrowIntoHole,
				NextArgs = nextArgs
			};

			return result;
		}

		public MapEventArgs EventArgsThrowIntoHole(ObjectOnTile obj, TileModel hole, MapEventArgs nextArgs = null)
		{
			var result = new MapEventArgs
			{
				TargetCharacter = obj as CharacterModel,
				Object = obj as ObjectModel,
				Type = MapEventType.ThrowIntoHole,
				TargetTile = hole,
				NextArgs = nextArgs
			};

			return result;
		}

		public MapEventArgs EventArgsTouch(CharacterModel sourceChar, ObjectModel obj, MapEventArgs nextArgs = null)
		{
			var result = new MapEventArgs
			{
				SourceCharacter = sourceChar,
				Object = obj,
				Type = MapEventType.Touch,
				NextArgs = nextArgs
			};

			return result;
		}

		public MapEventArgs EventArgsObjectLeapAppearFromTile(ObjectModel obj, TileModel sourceTile, TileModel targetTile, MapEventArgs nextArgs = null)
		{
			var result = new MapEventArgs
			{
				Object = obj,
				SourceTile = sourceTile,
				TargetTile = targetTile,
				Type = MapEventType.ObjectLeapAppearFromTile,
				NextArgs = nextArgs
			};

			return result;
		}

		public MapEventArgs EventArgsCharacterAnimation(CharacterModel source, MapEventType animationType, MapEventArgs nextArgs = null)
		{
			var result = new MapEventArgs
			{
				SourceCharacter = source,
				Type = animationType,
				NextArgs = nextArgs
			};
			return result;
		}

		public MapEventArgs EventArgsObjectAnimation(ObjectModel obj, MapEventType animationType, MapEventArgs nextArgs = null)
		{
			var result = new MapEventArgs
			{
				Object = obj,
				Type = animationType,
				NextArgs = nextArgs
			};
			return result;
		}

		public MapEventArgs EventArgsCreateCharacter(CharacterModel character, MapEventArgs nextArgs = null)
		{
			var result = new MapEventArgs
			{
				SourceCharacter = character,
				Type = MapEventType.CreateCharacter,
				NextArgs = nextArgs
			};

			return result;
		}

		public MapEventArgs EventArgsHeal(CharacterModel model, MapEventArgs nextArgs = null)
		{
			return new MapEventArgs
			{
				Type = MapEventType.Heal,
				TargetCharacter = model,
				NextArgs = nextArgs
			};
		}

		/// <summary>
		/// Takes no nextArgs, so this event always ends its chain.
		/// </summary>
		public MapEventArgs EventArgsRestoreRage(CharacterModel model)
		{
			return new MapEventArgs
			{
				Type = MapEventType.RestoreRage,
				TargetCharacter = model
			};
		}

		public MapEventArgs EventArgsDelay(float delay, MapEventArgs nextArgs = null)
		{
			return new MapEventArgs
			{
				Type = MapEventType.Delay,
				Delay = delay,
				NextArgs = nextArgs
			};
		}

		public MapEventArgs EventArgsMeteorFall(TileModel targetTile, MapEventArgs nextArgs = null)
		{
			return new MapEventArgs
			{
				Type = MapEventType.MeteorFall,
				TargetTile = targetTile,
				NextArgs = nextArgs
			};
		}

		public MapEventArgs EventArgsWorldShake(MapEventArgs nextArgs = null)
		{
			return new MapEventArgs
			{
				Type = MapEventType.WorldShake,
				NextArgs = nextArgs
			};
		}

		/// <summary>
		/// The character given is the one being hit: EventArgsDeath and
		/// EventArgsDecreasePlayerLives pass their target here.
		/// </summary>
		public MapEventArgs EventArgsHit(CharacterModel sourceCharacter, MapEventArgs nextArgs = null)
		{
			return new MapEventArgs
			{
				Type = MapEventType.Hit,
				SourceCharacter = sourceCharacter,
				NextArgs = nextArgs
			};
		}

		public MapEventArgs EventArgsAdvanceOnTile(CharacterModel sourceCharacter, TileModel targetTile, MapEventArgs nextArgs = null)
		{
			return new MapEventArgs
			{
				Type = MapEventType.AdvanceOnTile,
				SourceCharacter = sourceCharacter,
				TargetTile = targetTile,
				NextArgs = nextArgs
			};
		}

		public MapEventArgs EventArgsCreateObject(ObjectModel obj, MapEventArgs nextArgs = null)
		{
			return new MapEventArgs
			{
				Type = MapEventType.CreateObject,
				Object = obj,
				NextArgs = nextArgs
			};
		}

		public MapEventArgs EventArgsTextPopup(string text, string description, MapEventArgs nextArgs = null)
		{
			return new MapEventArgs
			{
				Type = MapEventType.TextPopup,
				Text = text,
				Description = description,
				NextArgs = nextArgs
			};
		}

		public MapEventArgs EventArgsRuneFlash(ItemType itemType, MapEventArgs nextArgs = null)
		{
			return new MapEventArgs
			       {
				       Type = MapEventType.RuneFlash,
				       ItemType = itemType,
				       NextArgs = nextArgs
			       };
		}

		#endregion

		/// <summary>
		/// Spent by _CheckForSwiftness: each player result lowers it by one, and while it was
		/// positive the turn does not pass.
		/// </summary>
		public int PlayerAdditionalTurns { get; set; }

		/// <summary>
		/// Handles a tap on tileTo and returns null when nothing happens. An armed action takes
		/// priority, then a chest, barrel, cage or portal on the tile, and then a plain step. While
		/// monsters remain, a step must go to an adjacent tile; once none remain, any tile
		/// reachable by route is allowed. A hero who can fight in melee strikes every monster on
		/// the way, and each one struck adds rage.
		/// </summary>
		public MapUpdateResult PlayerMove(TileModel tileTo)
		{
			if (ActiveCharacter == null || State != MapState.StateTurn)
			{
				return null;
			}

			// Battle-assist hints are cleared on every accepted tap.
			BattleAssist.Clear();

			if (ActiveAction != null)
			{
				return _PlayerAction(ActiveAction, tileTo);
			}

			var obj = tileTo.MapModel.Objects.FirstOrDefault(x => x.StandOnTile == tileTo);

			if (obj != null && obj.ObjectType == ObjectType.Chest)
			{
				return _OnChest(obj);
			}

			if (obj != null && (obj.ObjectType == ObjectType.BarrelOpen || obj.ObjectType == ObjectType.BarrelClosed))
			{
				return _OnBarrel(obj);
			}

			if (obj != null && (obj.ObjectType == ObjectType.RolanaCage))
			{
				return _OnRolanaCage(obj);
			}

			if (obj != null && (obj.ObjectType == ObjectType.PortalEndOfGame))
			{
				return _OnPortal(obj);
			}

			// Example: with monsters alive, tapping a tile two away returns null; with none left,
			// the same tap walks the whole route.
			if (!ActiveCharacter.CanStepOnTile(tileTo)
					|| (Distance(ActiveCharacter.StandOnTile, tileTo) != 1 && AICharacters.Count() > 0))
			{
				return null;
			}

			var path = GetRoute(ActiveCharacter.StandOnTile, tileTo, t => ActiveCharacter.CanStepOnTile(t));

			if (path == null)
			{
				return null;
			}

			// An empty route is rejected as well. GetRoute returns one when start equals finish.
			if (path == null || path.Count == 0)
			{
				return null;
			}

			// The old tile is kept because EventArgsMove moves the hero, and the melee checks
			// below measure from where the hero started.
			var srcTile = ActiveCharacter.StandOnTile;

			// first event
			var firstEvent = EventArgsMove(ActiveCharacter, tileTo);

			MapEventArgs lastEvent = null;

			if (((PlayerCharacterModel)ActiveCharacter).CanAttackInMelee)
			{
				// Strikes two kinds of monster: one two tiles away in a straight line that the
				// step brings adjacent, and any monster adjacent to both the old and the new tile.
				// Example: from (0,0) stepping to (0,-1), a monster at (0,-2) is struck, as are
				// monsters at (1,-1) and (-1,0).
				var meleeKillList = AICharacters
					.Where(x => Distance(srcTile, x.StandOnTile) == 2 && GetDiagonalTiles(x.StandOnTile, 2).Any(y => y == srcTile)
								&& Distance(tileTo, x.StandOnTile) == 1)
					.ToList();
				meleeKillList.AddRange(AICharacters.Where(x => Distance(srcTile, x.StandOnTile) == 1 && Distance(tileTo, x.StandOnTile) == 1));

				// The chain is built by prepending over the reversed list, so it plays in list
				// order: [A,B] gives Kill(A), then Kill(B). Each EventArgsMeleeKill applies its
				// damage as it is built.
				foreach (var x in meleeKillList.ToArray().Reverse())
				{
					lastEvent = EventArgsMeleeKill(x, lastEvent);
				}

				((PlayerCharacterModel)ActiveCharacter).Rage += meleeKillList.Count * Mechanics.RageOnHit;
			}

			// The move plays first, then the melee chain; that chain is null when nothing was
			// struck.
			firstEvent.NextArgs = lastEvent;

			return _CheckForSwiftness(firstEvent.ToMapUpdateResult(false));
		}

		private MapUpdateResult _OnPortal(ObjectModel obj)
		{
			// As for any step: next to the hero while monsters remain, and only along a route.
			if ((Distance(ActiveCharacter.StandOnTile, obj.StandOnTile) != 1 && AICharacters.Count() > 0)
					|| GetRoute(ActiveCharacter.StandOnTile, obj.StandOnTile, t => ActiveCharacter.CanStepOnTile(t)) == null)
			{
				return null;
			}

			return EventArgsMove(ActiveCharacter, obj.StandOnTile).ToMapUpdateResult(false);
		}

		/// <summary>
		/// Only tiles the action lists as attackable are accepted. A non-null result disarms the
		/// action, while a null result leaves it armed for another tap.
		/// </summary>
		private MapUpdateResult _PlayerAction(IAction action, TileModel tileTo)
		{
			if (!action.GetAttackableTiles(this).Any(x => x == tileTo))
			{
				return null;
			}

			var result = action.Perform(tileTo);

			if (result != null)
			{
				ActiveAction = null;
			}

			return _CheckForSwiftness(result);
		}
		
		/// <summary>
		/// Applies what happens when a player arrives on tileTo: picking up items, leaving by the
		/// portal, leaving by the exit stairs. Each new event is prepended, so later effects head
		/// the chain. The result is marked DoNotAdvanceState so these effects do not use up the
		/// turn, and null is returned when nothing applied.
		/// </summary>
		public MapUpdateResult PlayerMoved(PlayerCharacterModel player, TileModel tileTo)
		{
			MapEventArgs args = null;

			// Copied first because EventArgsRemoveObject removes entries from Objects during the
			// loop.
			foreach (var obj in Objects.ToArray().Where(x => x.CanBePickedUp && x.StandOnTile == tileTo))
			{
				// Only Ragnar and Rolan take an axe, and only when they have none; the shield goes
				// to Ragnar alone.
				if (!player.HasAxe && obj.ObjectType == ObjectType.Axe && (player.Type == PlayerCharacterType.Ragnar || player.Type == PlayerCharacterType.Rolan))
				{
					player.HasAxe = true;
					args = EventArgsRemoveObject(obj, args);
					Game1.Instance.ScreenManager.ShowItemPickupFlash();
					Game1.Instance.SoundManager.PlaySound(Game1.SOUND_PICK_UP, false);
				}

				if (!player.HasShield && obj.ObjectType == ObjectType.Shield && player.Type == PlayerCharacterType.Ragnar)
				{
					player.HasShield = true;
					args = EventArgsRemoveObject(obj, args);
					Game1.Instance.ScreenManager.ShowItemPickupFlash();
					Game1.Instance.SoundManager.PlaySound(Game1.SOUND_PICK_UP, false);
				}

				// A heart heals at once. Any other item goes to the inventory, and if the
				// inventory refuses it the item stays on the tile and the inventory's error
				// message is shown.
				if (obj is ItemObjectModel)
				{
					var item = (ItemObjectModel) obj;
					bool removeItem = true;

					if (item.ItemType == ItemType.Heart)
					{
						// Example: with MaxLives 3, Lives 2 becomes 3, and Lives 3 stays at 3
						// while the heart is still used up.
						player.PlayerCharInfo.Lives = Math.Min(player.PlayerCharInfo.MaxLives, player.PlayerCharInfo.Lives + 1);
						InterfaceUpdatePending = true;
						args = EventArgsHeal(player, args);
						Game1.Instance.SoundManager.PlaySound(Game1.SOUND_PICK_UP, false);
					}
					else if (!Game1.Instance.Inventory.Add(item.ItemType, false))
					{
						removeItem = false;
						
						Notification.Show(Game1.Instance.Inventory.ErrorMessage);
					}
					else
					{
						Game1.Instance.ScreenManager.ShowItemPickupFlash();
						Game1.Instance.SoundManager.PlaySound(Game1.SOUND_PICK_UP, false);
					}

					// The scroll's popup is added whether or not the inventory accepted the
					// scroll.
					if (item.ItemType == ItemType.ScrollPortalEndOfGame)
					{
						args = EventArgsTextPopup(null, LocalResources.PopupText_RolanaScrollPickup, args);
						Game1.Instance.SoundManager.PlaySound(Game1.SOUND_PICK_UP, false);
					}

					if (removeItem)
					{
						args = EventArgsRemoveObject(obj, args);
					}
				}
			}

			// Entering the portal takes the player off the map. When the last one leaves,
			// statistics are recorded and the state becomes GameVictory.
			if (tileTo.Object != null && (tileTo.Object.ObjectType == ObjectType.PortalEndOfGame))
			{
				args = EventArgsRemoveCharacter(player, args);

				lock (PlayerCharacters)
				{
					PlayerCharacters.Remove(player);
				}

				if (PlayerCharacters.Count == 0)
				{
					Game1.Instance.GameState.GameStatistics.Update(this);
					Game1.Instance.GameState.GameStatistics.UsedPortalEndOfGame = true;
					State = MapState.GameVictory;
				}
			}

			// The exit stairs work only while no portal is open. The axe check and the removal
			// both apply to ActiveCharacter.
			if (tileTo.Type == TileType.StarsUp && !IsPortalOpened)
			{
				PlayerCharacterModel activePlayer = (PlayerCharacterModel) ActiveCharacter;

				if (!activePlayer.HasAxe && (activePlayer.Type == PlayerCharacterType.Ragnar || activePlayer.Type == PlayerCharacterType.Rolan))
				{
					args = EventArgsTextPopup(LocalResources.Message_MustPickUpAxe, null, args);
				}
				else
				{
					lock (PlayerCharacters)
					{
						PlayerCharacters.Remove(activePlayer);
					}
					if (PlayerCharacters.Count == 0)
					{
						// The level counts as won only once every player character has left.
						State = MapState.Victory;
					}

					args = EventArgsRemoveCharacter(ActiveCharacter, args);
				}
			}

			if (args == null)
			{
				return null;
			}

			var curArgs = args.ToMapUpdateResult(false);
			curArgs.DoNotAdvanceState = true;

			return curArgs;
		}

		/// <summary>
		/// Opens a chest. With no monsters left and the chest out of reach, the hero first walks to
		/// the chest neighbour with the shortest route, ties going to the neighbour nearest in a
		/// straight line. The chest is then touched and removed, and a random item leaps out after
		/// a delay onto a clear Normal neighbour of the chest, or onto the hero's own tile when
		/// none is free.
		/// </summary>
		private MapUpdateResult _OnChest(ObjectModel chest)
		{
			var tileChest = chest.StandOnTile;
			var result = new MapUpdateResult();

			// Marks where the opening events attach: the root, or the walk event so the opening
			// plays after the walk.
			var curArgs = result;

			if (AICharacters.Count() == 0 && tileChest.DistanceTo(ActiveCharacter.StandOnTile) > 1)
			{
				var route =
					tileChest.Neighbors.Where(x => ActiveCharacter.CanStepOnTile(x))
							.Select(x => ActiveCharacter.StandOnTile.RouteTo(x, t => ActiveCharacter.CanStepOnTile(t)))
							.Where(x => x != null)
							.OrderBy(x => x.Count)
							.ThenBy(x => ActiveCharacter.StandOnTile.DistanceTo(x.Last()))
							.FirstOrDefault();

				if (route == null)
				{
					return null;
				}

				var eventArgs = EventArgsMove(ActiveCharacter, route[route.Count - 1]);
				result.AddChild(eventArgs);
				curArgs = eventArgs;
			}

			// Still out of reach, either because monsters remain or because the walk did not end
			// adjacent to the chest.
			if (tileChest.DistanceTo(ActiveCharacter.StandOnTile) > 1)
			{
				return null;
			}

			var map = tileChest.MapModel;

			// Scans all tiles for clear tiles at distance 1 from the chest.
			var neighbors = map.Tiles.Where(x => x.DistanceTo(chest.StandOnTile) == 1 && x.IsClear).ToArray();

			var appearTile = neighbors.Where(x => x.Type == TileType.Normal).Random();

			// A null pick falls back to the hero's own tile.
			if (appearTile == null)
			{
				appearTile = ActiveCharacter.StandOnTile;
			}

			curArgs.AddChild(map.EventArgsTouch(ActiveCharacter, chest, map.EventArgsRemoveObject(chest)));

			var item = _GetRandomItem();

			// Tutorial stage T4_1 always drops a healing potion so the healing lesson can follow.
			if (TutorialStage == (int) TutorialStages.T4_1)
			{
				item = ItemType.HealingPotion;
			}

			var itemObject = ItemObjectModel.Create(map, item);
			// The item joins Objects and takes its tile at once, before its appear animation
			// plays.
			_objects.Add(itemObject);
			itemObject.StandOnTile = appearTile;

			var appDelay = map.EventArgsDelay(300);

			var delayed = map.EventArgsObjectLeapAppearFromTile(itemObject, tileChest, appearTile);

			appDelay.AddChild(delayed);

			curArgs.AddChild(appDelay);

			// True only in the fallback case, where the item lands under the hero; the pickup is
			// then handled at once.
			if (tileChest.DistanceTo(ActiveCharacter.StandOnTile) == 1 && ActiveCharacter.StandOnTile == appearTile)
			{
				var pickup = PlayerMoved((PlayerCharacterModel)ActiveCharacter, appearTile);

				if (pickup != null)
				{
					// Hangs the pickup under the delayed appear event so it plays after the item
					// lands.
					delayed.AddChild(pickup.Children.First());
				}
			}

			return result;
		}

		/// <summary>
		/// Breaks an adjacent barrel: attack, then the break animation, then removal.
		/// </summary>
		private MapUpdateResult _OnBarrel(ObjectModel obj)
		{
			if (obj.StandOnTile.DistanceTo(ActiveCharacter.StandOnTile) > 1)
			{
				return null;
			}

			// The arguments are built innermost first, so the barrel leaves Objects before the
			// attack event even exists.
			return EventArgsMeleeAttack(obj, EventArgsObjectAnimation(obj, MapEventType.BarrelBreak, EventArgsRemoveObject(obj))).ToMapUpdateResult(false);
		}

		/// <summary>
		/// Decides whether the player keeps the turn. Three or more Death events anywhere in the
		/// result, together with the Orb of Swiftness, keep it and show the orb feedback.
		/// </summary>
		private MapUpdateResult _CheckForSwiftness(MapUpdateResult args)
		{
			if (args == null)
			{
				return null;
			}

			var deaths = args.AllEvents.Where(x => x.Type == MapEventType.Death).ToArray();

			if (Game1.Instance.Inventory.HasItem(ItemType.OrbOfSwiftness) && deaths.Count() >= 3)
			{
				args.DoNotAdvanceState = true;
				Game1.Instance.ScreenManager.ShowItemFlash();
				Notification.Show(LocalResources.OrbWorked);
				Game1.Instance.SoundManager.PlaySound(Game1.SOUND_ORB, false);
			}

			// Post-decrement: a value of 2 keeps the turn and leaves 1, and a value of 1 keeps it
			// and leaves 0.
			if (PlayerAdditionalTurns-- > 0)
			{
				args.DoNotAdvanceState = true;
			}

			return args;
		}

		/// <summary>
		/// Frees the caged character. The approach and the reach check work as in _OnChest, and any
		/// monster left blocks the rescue with a notice. Under the popup, the freed character
		/// appears on a clear Normal neighbour or on the cage tile, the cage is removed and a
		/// broken cage is placed on its tile.
		/// </summary>
		private MapUpdateResult _OnRolanaCage(ObjectModel rolanaCage)
		{
			var cageTile = rolanaCage.StandOnTile;
			var result = new MapUpdateResult();

			var curArgs = result;

			if (AICharacters.Count() == 0 && cageTile.DistanceTo(ActiveCharacter.StandOnTile) > 1)
			{
				var route =
					cageTile.Neighbors.Where(x => ActiveCharacter.CanStepOnTile(x))
							.Select(x => ActiveCharacter.StandOnTile.RouteTo(x, t => ActiveCharacter.CanStepOnTile(t)))
							.Where(x => x != null)
							.OrderBy(x => x.Count)
							.ThenBy(x => ActiveCharacter.StandOnTile.DistanceTo(x.Last()))
							.FirstOrDefault();

				if (route == null)
				{
					return null;
				}

				var eventArgs = EventArgsMove(ActiveCharacter, route[route.Count - 1]);
				result.AddChild(eventArgs);
				curArgs = eventArgs;
			}

			if (cageTile.DistanceTo(ActiveCharacter.StandOnTile) > 1)
			{
				return null;
			}

			if (AICharacters.Count() > 0)
			{
				Notification.Show(LocalResources.Notification_YouMustKillTheGuardian);
				return null;
			}

			var freedPopup = EventArgsTextPopup(null, LocalResources.PopupText_YouFreedRolana);
			result.AddChild(freedPopup);

			var appearTile = cageTile.Neighbors.Where(x => x.IsClear && x.Type == TileType.Normal).Random() ??
							 cageTile;

			var rolana = new PlayerCharacterModel(this, PlayerCharacterType.Rolana);
			rolana.StandOnTile = appearTile;
			PlayerCharacters.Add(rolana);
			freedPopup.AddChild(EventArgsCreateCharacter(rolana));
			freedPopup.AddChild(EventArgsRemoveObject(rolanaCage));
			var brokenCage = new ObjectModel(this) { ObjectType = ObjectType.BrokenCage, StandOnTile = cageTile };
			Objects.Add(brokenCage);
			freedPopup.AddChild(EventArgsCreateObject(brokenCage));

			return result;
		}

		/// <summary>
		/// Each read copies the whole list under the lock, so callers can enumerate freely, but a
		/// lookup such as GetTile costs a full copy and scan.
		/// </summary>
		public IEnumerable<TileModel> Tiles
		{
			get
			{
				lock (_tiles)
				{
					return _tiles.ToArray();
				}
			}
		}

		/// <summary>
		/// A copied array of players followed by monsters, built while the player list is locked.
		/// </summary>
		public IEnumerable<CharacterModel> Characters
		{
			get
			{
				lock (PlayerCharacters)
				{
					lock (AICharacters)
					{
						return PlayerCharacters.Cast<CharacterModel>().Union(AICharacters).ToArray();
					}
				}
			}
		}

		/// <summary>
		/// Order matters: index 0 becomes ActiveCharacter after a level is built or loaded.
		/// </summary>
		public List<PlayerCharacterModel> PlayerCharacters { get; private set; }

		/// <summary>
		/// A new array on each read, taken under the read lock. Callers can remove monsters while
		/// going through it, since it is a copy.
		/// </summary>
		public IEnumerable<AICharacterModel> AICharacters 
		{
			get { return _lock.ReaderFunc(() => _aiCharacters.ToArray(), "aiCharacters"); }
		}

		/// <summary>
		/// The character whose taps PlayerMove handles; PlayerMove and its helpers cast it to
		/// PlayerCharacterModel.
		/// </summary>
		public CharacterModel ActiveCharacter { get; set; }

		public CharacterModel TempActiveCharacter { get; set; }

		public MapState State { get; set; }

		/// <summary>
		/// The live list, not a copy like Tiles.
		/// </summary>
		public List<ObjectModel> Objects
		{
			get { return _objects; }
		}

		/// <summary>
		/// While set, the next PlayerMove goes to _PlayerAction.
		/// </summary>
		public IAction ActiveAction { get; set; }

		public int Level { get; private set; }

		public bool InterfaceUpdatePending { get; set; }

		public bool RewardPending { get; set; }

		public int Round { get; private set; }

		public int Kills { get; private set; }

		public int PlayerHit { get; private set; }

		public bool DeclinedPrayer { get; set; }
		
		public int TotalMonsters { get; private set; }

		/// <summary>
		/// ChangeTile adds tiles here, at once or after a timer.
		/// </summary>
		public List<TileModel> ChangedTiles { get; private set; }

		public bool IsBossLevel { get; private set; }

		public bool IsSeen { get; set; }

		public BattleAssist BattleAssist { get; private set; }

		/// <summary>
		/// Derived on each read from whether a portal object exists.
		/// </summary>
		public bool IsPortalOpened
		{
			get { return Objects.Any(x => x.ObjectType == ObjectType.PortalEndOfGame); }
		}

		/// <summary>
		/// TotalMonsters is read after Generate, so it counts the monsters placed when the level
		/// was built.
		/// </summary>
		public MapModel(int level) : this()
		{
			Level = level;

			Generate();

			InterfaceUpdatePending = true;

			TotalMonsters = AICharacters.Count();
		}

		/// <summary>
		/// Builds the first boss arena: a disc of Normal tiles inside a ring of Hole tiles at
		/// distance 4. The entrance stairs go on a random ring-3 tile, the players start around it,
		/// the boss goes on a farthest free tile, and two Bombers are added.
		/// </summary>
		private void _GenerateFirstBossLevel()
		{
			// Axial hex distance from the origin. Example: (2,-1) gives (2+1+1)/2 = 2, and (3,1)
			// gives (3+1+4)/2 = 4, a Hole tile.
			Func<int, int, int> distance = (x, y) => (Math.Abs(x) + Math.Abs(y) + Math.Abs(x + y)) / 2;

			List<TileModel> corners = new List<TileModel>();

			int max = 4;

			int max2 = 4;

			// The square loop also reaches points beyond the disc, such as (4,4) with (4+4+8)/2 =
			// 8; neither branch adds those.
			for (int i = -max; i <= max; i++)
			{
				for (int z = -max2; z <= max2; z++)
				{
					if (distance(i, z) == 4)
					{
						TilesAdd(new TileModel(this) { X = i, Y = z, Type = TileType.Hole });
						continue;
					}

					if (distance(i, z) <= 4)
					{
						var added = new TileModel(this) { X = i, Y = z, Type = TileType.Normal };
						TilesAdd(added);

						if (distance(i, z) == 3)
						{
							corners.Add(added);
						}
					}
				}
			}

			// Ring 3 sits one tile inside the Hole ring, so the entrance always has Normal tiles
			// around it.
			var entrance = corners.Random();

			entrance.Type = TileType.StairsDown;

			// player

			var infos = Game1.Instance.GameState.PlayerInfo.GetActivePlayers(Level);

			foreach (var info in infos)
			{
				PlayerCharacters.Add(new PlayerCharacterModel(this, info.Type));
			}

			var rear = Game1.Instance.GameState.PlayerInfo.Players.Where(x => x.Type == PlayerCharacterType.Wolf || x.Type == PlayerCharacterType.Spirit).Where(x => x.Lives > 0);

			var companions = rear.ToArray();

			foreach (var info in companions)
			{
				PlayerCharacters.Add(new PlayerCharacterModel(this, info.Type));
			}

			// Each character starts on a clear tile next to the entrance or on the entrance
			// itself, provided it can stand there.
			foreach (var character in PlayerCharacters)
			{
				character.StandOnTile = entrance.InRadius(1).Where(x => x.IsClear && character.CanStepOnTile(x)).Random();
			}

			// bosses

			var boss = new AICharacterModel(this, MonsterType.Boss1);
			// Among clear tiles the boss can stand on, the pick is taken from those farthest from
			// the entrance.
			boss.StandOnTile = Tiles.Where(x => x.IsClear && boss.CanStepOnTile(x)).WhereMaxRank(x => entrance.DistanceTo(x)).Random();
			AICharacterAdd(boss);

			// Enemies

			var totalEnemies = 2;
			// Prefers tiles more than 2 from every player, then more than 1, then any tile the
			// monster can stand on; with none at all the monster is not placed.
			Action<MonsterType> addCharacter = monsterType =>
			{
				AICharacterModel aicharacter = new AICharacterModel(this, monsterType);
				var available =
						Tiles.Where(x => PlayerCharacters.All(p => Distance(p.StandOnTile, x) > 2))
							.Where(x => aicharacter.CanStepOnTile(x))
							.ToArray();

				if (available.Length == 0)
				{
					available = Tiles.Where(x => PlayerCharacters.All(p => Distance(p.StandOnTile, x) > 1))
								.Where(x => aicharacter.CanStepOnTile(x))
								.ToArray();

					if (available.Length == 0)
					{
						available = Tiles.Where(x => aicharacter.CanStepOnTile(x)).ToArray();
					}
				}

				if (available.Length == 0)
				{
					return;
				}

				aicharacter.StandOnTile = available.Random();
				AICharacterAdd(aicharacter);
			};

			for (int i = 0; i < totalEnemies; i++)
			{
				addCharacter(MonsterType.Bomber);
			}

			// FORST MOVE

			ActiveCharacter = PlayerCharacters[0];
		}

		/// <summary>
		/// Builds the second boss arena on the same ring-4 layout. It adds Boss2, up to five Liches
		/// and a cage on a ring-3 tile far from the entrance.
		/// </summary>
		private void _GenerateSecondBossLevel()
		{
			Func<int, int, int> distance = (x, y) => (Math.Abs(x) + Math.Abs(y) + Math.Abs(x + y)) / 2;

			List<TileModel> corners = new List<TileModel>();

			int max = 4;

			int max2 = 4;

			for (int i = -max; i <= max; i++)
			{
				for (int z = -max2; z <= max2; z++)
				{
					if (distance(i, z) == 4)
					{
						TilesAdd(new TileModel(this) { X = i, Y = z, Type = TileType.Hole });
						continue;
					}

					if (distance(i, z) < 4)
					{
						var added = new TileModel(this) { X = i, Y = z, Type = TileType.Normal };
						TilesAdd(added);

						if (distance(i, z) == 3)
						{
							corners.Add(added);
						}
					}
				}
			}

			var entrance = corners.Random();

			entrance.Type = TileType.StairsDown;

			// player

			var infos = Game1.Instance.GameState.PlayerInfo.GetActivePlayers(Level);

			foreach (var info in infos)
			{
				PlayerCharacters.Add(new PlayerCharacterModel(this, info.Type));
			}

			var companions =
				Game1.Instance.GameState.PlayerInfo.Players.Where(x => x.Type == PlayerCharacterType.Wolf
																		|| x.Type == PlayerCharacterType.Spirit)
					.Where(x => x.Lives > 0)
					.ToArray();

			foreach (var info in companions)
			{
				PlayerCharacters.Add(new PlayerCharacterModel(this, info.Type));
			}

			foreach (var character in PlayerCharacters)
			{
				character.StandOnTile = entrance.InRadius(1).Where(x => x.IsClear && character.CanStepOnTile(x)).Random();
			}

			// bosses

			var boss = new AICharacterModel(this, MonsterType.Boss2);
			// The second boss takes three hits to kill.
			boss.Lives = 3;
			// Unlike the first arena, only the boss's own step rule filters the candidate tiles.
			boss.StandOnTile = Tiles.Where(x => boss.CanStepOnTile(x)).WhereMaxRank(x => entrance.DistanceTo(x)).Random();
			AICharacterAdd(boss);

			// Enemies

			var totalEnemies = 5;
			// Liches are placed only on tiles more than 2 from every player. When there are none,
			// that Lich is skipped.
			Action<MonsterType> addCharacter = monsterType =>
			                                   {
				                                   AICharacterModel aicharacter = new AICharacterModel(this, monsterType);
				                                   var available =
						                                   Tiles.Where(x => PlayerCharacters.All(p => Distance(p.StandOnTile, x) > 2))
								                                   .Where(x => aicharacter.CanStepOnTile(x))
								                                   .ToArray();

				                                   if (available.Length == 0)
				                                   {
					                                   return;
				                                   }

				                                   aicharacter.StandOnTile = available.Random();
				                                   AICharacterAdd(aicharacter);
										       };

			for (int i = 0; i < totalEnemies; i++)
			{
				addCharacter(MonsterType.Lich);
			}

			// Every listed tile lies on ring 3. The entrance is StairsDown, so it drops out of the
			// Normal filter; the five farthest from the entrance remain, and one of them is
			// chosen.
			var rolanaCorners =
				new[]
				{
					GetTile(-3, 0),
					GetTile(-2, -1),
					GetTile(-1, -2),
					GetTile(0, -3),
					GetTile(0, -3),
					GetTile(1, -3),
					GetTile(2, -3),
					GetTile(3, -3)
				};

			var cageTile =
				rolanaCorners.Where(x => x.IsClear && x.Type == TileType.Normal)
					.OrderByDescending(x => x.DistanceTo(entrance))
					.Take(5)
					.Random();

			var rolanaCage = new ObjectModel(this)
			{
				ObjectType = ObjectType.RolanaCage,
				StandOnTile = cageTile
			};
			Objects.Add(rolanaCage);

			// FORST MOVE

			ActiveCharacter = PlayerCharacters[0];
		}

		/// <summary>
		/// Builds the final arena: a radius-5 disc ringed by holes, BossFinal with 5 lives, eight
		/// single wall tiles, and two Mages placed away from the players.
		/// </summary>
		private void _GenerateFinalBossLevel()
		{
			Func<int, int, int> distance = (x, y) => (Math.Abs(x) + Math.Abs(y) + Math.Abs(x + y)) / 2;

			List<TileModel> corners = new List<TileModel>();

			int max = 5;

			int max2 = 5;

			for (int i = -max; i <= max; i++)
			{
				for (int z = -max2; z <= max2; z++)
				{
					if (distance(i, z) == 5)
					{
						TilesAdd(new TileModel(this) { X = i, Y = z, Type = TileType.Hole });
						continue;
					}

					if (distance(i, z) < 5)
					{
						var added = new TileModel(this) { X = i, Y = z, Type = TileType.Normal };
						TilesAdd(added);

						// The entrance ring stays at 3 in this larger disc, so the entrance sits
						// two rings inside the edge.
						if (distance(i, z) == 3)
						{
							corners.Add(added);
						}
					}
				}
			}

			var entrance = corners.Random();

			entrance.Type = TileType.StairsDown;

			// player

			var infos = Game1.Instance.GameState.PlayerInfo.GetActivePlayers(Level);

			foreach (var info in infos)
			{
				PlayerCharacters.Add(new PlayerCharacterModel(this, info.Type));
			}

			var rear = Game1.Instance.GameState.PlayerInfo.Players.Where(x => x.Type == PlayerCharacterType.Wolf || x.Type == PlayerCharacterType.Spirit).Where(x => x.Lives > 0);

			var companions = rear.ToArray();

			foreach (var info in companions)
			{
				PlayerCharacters.Add(new PlayerCharacterModel(this, info.Type));
			}

			foreach (var character in PlayerCharacters)
			{
				character.StandOnTile = entrance.InRadius(1).Where(x => x.IsClear && character.CanStepOnTile(x)).Random();
			}

			// bosses

			var boss = new AICharacterModel(this, MonsterType.BossFinal);
			boss.Lives = 5;
			boss.StandOnTile = Tiles.Where(x => boss.CanStepOnTile(x)).WhereMaxRank(x => entrance.DistanceTo(x)).Random();
			AICharacterAdd(boss);

			Action<MonsterType> addCharacter = monsterType =>
			{
				AICharacterModel aicharacter = new AICharacterModel(this, monsterType);
				var available =
						Tiles.Where(x => PlayerCharacters.All(p => Distance(p.StandOnTile, x) > 2))
							.Where(x => aicharacter.CanStepOnTile(x))
							.ToArray();

				if (available.Length == 0)
				{
					return;
				}

				aicharacter.StandOnTile = available.Random();
				AICharacterAdd(aicharacter);
			};

			// Each wall is chosen only among tiles with no Wall neighbour, so no two walls placed
			// here touch.
			for (int i = 0; i < 8; i++)
			{
				TileModel wall = Tiles.Where(x => x.IsClear && x.Type == TileType.Normal && !x.Neighbors.Any(t => t.Type == TileType.Wall)).Random();

				wall.Type = TileType.Wall;
			}
			
			for (int i = 0; i < 2; i++)
			{
				addCharacter(MonsterType.Mage);
			}

			// FORST MOVE

			ActiveCharacter = PlayerCharacters[0];
		}

		/// <summary>
		/// Builds a boss-level arena with no monsters: a radius-5 disc, the entrance on ring 3, and
		/// exit stairs on a tile farthest from the entrance.
		/// </summary>
		private void _GenerateBossLevel()
		{
			IsBossLevel = true;

			Func<int, int, int> distance = (x, y) => (Math.Abs(x) + Math.Abs(y) + Math.Abs(x + y)) / 2;

			List<TileModel> corners = new List<TileModel>();

			const int radius = 5;

			const int radius2 = 5;

			const int max = radius;

			const int max2 = radius2;

			for (int i = -max; i <= max; i++)
			{
				for (int z = -max2; z <= max2; z++)
				{
					if (distance(i, z) == radius)
					{
						TilesAdd(new TileModel(this) { X = i, Y = z, Type = TileType.Hole });
						continue;
					}

					if (distance(i, z) < radius)
					{
						var added = new TileModel(this) { X = i, Y = z, Type = TileType.Normal };
						TilesAdd(added);

						if (distance(i, z) == 3)
						{
							corners.Add(added);
						}
					}
				}
			}

			var entrance = corners.Random();

			entrance.Type = TileType.StairsDown;

			// player

			var infos = Game1.Instance.GameState.PlayerInfo.GetActivePlayers(Level);

			foreach (var info in infos)
			{
				PlayerCharacters.Add(new PlayerCharacterModel(this, info.Type));
			}

			var companions =
				Game1.Instance.GameState.PlayerInfo.Players.Where(x => x.Type == PlayerCharacterType.Wolf
																		|| x.Type == PlayerCharacterType.Spirit)
					.Where(x => x.Lives > 0)
					.ToArray();

			foreach (var info in companions)
			{
				PlayerCharacters.Add(new PlayerCharacterModel(this, info.Type));
			}

			foreach (var character in PlayerCharacters)
			{
				// When nothing is free within radius 1 of the entrance, radius 2 is tried.
				character.StandOnTile = entrance.InRadius(1).Where(x => x.IsClear && character.CanStepOnTile(x)).Random() ?? entrance.InRadius(2).Where(x => x.IsClear && character.CanStepOnTile(x)).Random();
			}

			// The exit is drawn from all tiles at the greatest distance from the entrance.
			var farthestTiles = Tiles.WhereMaxRank(x => x.DistanceTo(entrance)).ToArray();
			var exitTile = farthestTiles.Random();
			exitTile.Type = TileType.StarsUp;

			ActiveCharacter = PlayerCharacters[0];
		}

		/// <summary>
		/// Runs UpdateState on a pool task; this is why the tile, player and AI lists are read
		/// under locks.
		/// </summary>
		public Task<MapUpdateResult> UpdateStateAsync()
		{
			return Task.Factory.StartNew(UpdateState);
		}

		/// <summary>
		/// The tile type changes at once; only the entry in ChangedTiles can be delayed. The delay
		/// is compared with exactly 0.
		/// </summary>
		public void ChangeTile(TileModel model, TileType newType, float delay = 0)
		{
		    model.Type = newType;

		    if (delay == 0)
			{
				ChangedTiles.Add(model);
			}
			else
			{
				Common.Timer.Start(delay, () =>
										{
                                            ChangedTiles.Add(model);
				                        }, true);
			}
		}

		/// <summary>
		/// Items are written under their own element, apart from other objects, so loading can
		/// rebuild them as ItemObjectModel.
		/// </summary>
		public void SaveToNode(XElement xml)
		{
			xml.Add(new XAttribute("level", Level), new XAttribute("round", Round), new XAttribute("kills", Kills),
				new XAttribute("playerHit", PlayerHit), new XAttribute("totalMonsters", TotalMonsters),
				new XAttribute("rewardPending", RewardPending), new XAttribute("isBossLevel", IsBossLevel),
				new XAttribute("tutorialStage", TutorialStage), new XAttribute("DeclinedPrayer", DeclinedPrayer),
				new XElement("tiles", Tiles.Select(x => x.ToXml("tile"))),
				new XElement("playerChars", PlayerCharacters.Select(x => x.ToXml("character"))),
				new XElement("aiChars", AICharacters.Select(x => x.ToXml("character"))),
				new XElement("objects", Objects.Where(x => !(x is ItemObjectModel)).Select(x => x.ToXml("object"))),
				new XElement("items", Objects.OfType<ItemObjectModel>().Select(x => x.ToXml("item"))));
		}

		/// <summary>
		/// The level and rewardPending attributes are read with Attribute(...).Value, which throws
		/// when they are missing; round defaults to 1.
		/// </summary>
		public void LoadFromNode(XElement xml)
		{
			Level = xml.Attribute("level").Value.To<int>();
			Round = xml.GetAttributeValue("round", 1);
			Kills = xml.GetAttributeValue<int>("kills");
			PlayerHit = xml.GetAttributeValue<int>("playerHit");
			TotalMonsters = xml.GetAttributeValue<int>("totalMonsters");
			RewardPending = xml.Attribute("rewardPending").Value.To<bool>();
			IsBossLevel = xml.GetAttributeValue<bool>("isBossLevel");
			TutorialStage = xml.GetAttributeValue<int>("tutorialStage");
			DeclinedPrayer = xml.GetAttributeValue<bool>("DeclinedPrayer");

			// A game saved at tutorial stage T2_1 or T2_4 resumes one stage earlier.
			if (TutorialStage == (int) TutorialStages.T2_1 || TutorialStage == (int) TutorialStages.T2_4)
			{
				TutorialStage -= 1;
			}

			// Tiles are added before characters and objects are loaded.
			TilesAddRange(xml.Element("tiles").Elements("tile").Select(x => new TileModel(this).Load(x)));
			PlayerCharacters.AddRange(xml.Element("playerChars").Elements("character").Select(x => new PlayerCharacterModel(this).Load(x)));
			// ToArray matches the params array of AICharacterAdd.
			AICharacterAdd(xml.Element("aiChars").Elements("character").Select(x => new AICharacterModel(this).Load(x)).ToArray());
			Objects.AddRange(xml.Element("objects").Elements("object").Select(x => new ObjectModel(this).Load(x)));
			Objects.AddRange(xml.Element("items").Elements("item").Select(x => new ItemObjectModel(this).Load(x)));

			// Throws when the save holds no player characters.
			ActiveCharacter = PlayerCharacters[0];
		}

		/// <summary>
		/// Swaps the entrance and exit stairs and returns whether it did. SingleOrDefault throws if
		/// more than one tile has either type. An occupied entrance blocks the swap.
		/// </summary>
		public bool InterchangeEntryExit()
		{
			var entry = Tiles.SingleOrDefault(x => x.Type == TileType.StairsDown);
			var exit = Tiles.SingleOrDefault(x => x.Type == TileType.StarsUp);

			if (entry == null || exit == null)
			{
				Notification.Show("NO ENTRY OR EXIT");
				return false;
			}

			if (entry.Character != null)
			{
				Notification.Show("Stairs down is occupied");
				return false;
			}

			ChangeTile(exit, TileType.StairsDown, 0);
			ChangeTile(entry, TileType.StarsUp, 0);

			return true;
		}

		/// <summary>
		/// Boss levels are identified only by level number: 9, 13 and 17.
		/// </summary>
		public bool IsFirstBoss { get { return Level == 9; } }

		public bool IsSecondBoss { get { return Level == 13; } }

		public bool IsFinalBoss { get { return Level == 17; } }

		#region Lock methods

		public void AICharacterAdd(params AICharacterModel[] aiChars)
		{
			_lock.WriteLock(() => _aiCharacters.AddRange(aiChars));
		}

		public void AICharacterRemove(AICharacterModel aiChar)
		{
			_lock.WriteLock(() => _aiCharacters.Remove(aiChar));
		}

		public void AICharactersClear()
		{
			_lock.WriteLock(() => _aiCharacters.Clear());
		}

		/// <summary>
		/// Returns -1 when the character is not in the list.
		/// </summary>
		public int AICharactersIndexOf(AICharacterModel aiChar)
		{
			return _lock.ReaderFunc(() => _aiCharacters.IndexOf(aiChar), "AICharactersIndexOf");
		}

		/// <summary>
		/// An index out of range throws from the list indexer.
		/// </summary>
		public AICharacterModel AICharacterByIndex(int index)
		{
			return _lock.ReaderFunc(() => _aiCharacters[index], "AICharacterByIndex");
		} 

		#endregion

		/// <summary>
		/// A linear search over a copied tile list; returns null when no tile has those
		/// coordinates.
		/// </summary>
		public TileModel GetTile(int x, int y)
		{
			return Tiles.FirstOrDefault(t => t.X == x && t.Y == y);
		}

		/// <summary>
		/// Coordinates that are not whole numbers give null: (1.5, 2) returns null, while (2, -1)
		/// looks up that tile.
		/// </summary>
		public TileModel GetTile(Vector2 vector)
		{
			if (((int) vector.X != vector.X) || ((int) vector.Y != vector.Y))
			{
				return null;
			}

			return Tiles.FirstOrDefault(t => t.X == (int) vector.X && t.Y == (int) vector.Y);
		}

		/// <summary>
		/// Best-first search. The frontier is ordered only by the hex distance still left to
		/// finish, with no cost so far, and each tile is queued once. The route found therefore
		/// follows that guide and may not be the shortest one. The finish must pass checkFunc to be
		/// reached. Returns null when finish cannot be reached.
		/// </summary>
		public List<TileModel> GetRoute(TileModel start, TileModel finish, Func<TileModel, bool> checkFunc = null)
		{
			var frontier = new List<PriorityItem<int, TileModel>> { new PriorityItem<int, TileModel>(0, start) };

			var cameFrom =
				new Dictionary<TileModel, TileModel>()
				{
					{ start, start }
				};

			var found = false;

			int iteration = 0;

			while (!found && frontier.Count > 0)
			{
				// The frontier is re-sorted on each pass; OrderBy is stable, so ties go to the
				// tile queued first.
				var current = frontier.OrderBy(x => x.Priority).FirstOrDefault();

				if (current != null)
				{
					frontier.Remove(current);
					var currentTile = current.Tile;

					if (currentTile == finish)
					{
						found = true;
						break;
					}

					// The six axial neighbours of a hex tile; any that fall off the map are
					// dropped.
					var neighbors = new List<TileModel>
										{
											GetTile(currentTile.X - 1, currentTile.Y),
											GetTile(currentTile.X - 1, currentTile.Y + 1),
											GetTile(currentTile.X, currentTile.Y - 1),
											GetTile(currentTile.X, currentTile.Y + 1),
											GetTile(currentTile.X + 1, currentTile.Y - 1),
											GetTile(currentTile.X + 1, currentTile.Y)
										}.Where(x => x != null).ToList();

					// Only on the first pass, when the start is expanded, are tiles holding a
					// monster excluded, so the first step never lands on a monster.
					if (iteration == 0)
					{
						neighbors = neighbors.Where(x => !AICharacters.Any(c => c.StandOnTile == x)).ToList();
					}

					if (checkFunc != null)
					{
						neighbors = neighbors.Where(checkFunc).ToList();
					}

					foreach (var next in neighbors.Where(x => !cameFrom.Keys.Any(y => x == y)).ToArray())
					{
						// Example: with finish (0,-2), neighbour (0,-1) gets priority 1 and
						// neighbour (1,0) gets 3.
						frontier.Add(new PriorityItem<int, TileModel>(finish.DistanceTo(next), next));
						// A tile's predecessor is the first tile that discovered it and is never
						// changed.
						cameFrom[next] = currentTile;
					}
				}

				iteration++;
			}

			if (!found)
			{
				return null;
			}

			// Walks back from finish to start, reverses, and drops the start. Start (0,0) to
			// finish (0,-2) gives [(0,-1),(0,-2)].
			var path = new List<TileModel> { finish };
			var p = finish;

			while (p != start)
			{
				p = cameFrom[p];
				path.Add(p);
			}

			path.Reverse();

			path.Remove(path[0]);

			return path;
		}

		/// <summary>
		/// Axial hex distance. (0,0) to (2,-1) gives (2+1+1)/2 = 2, and (0,0) to (1,1) gives
		/// (1+1+2)/2 = 2.
		/// </summary>
		public static int Distance(TileModel tileFrom, TileModel tileTo)
		{
			return (Math.Abs(tileTo.X - tileFrom.X) + Math.Abs(tileTo.Y - tileFrom.Y) + Math.Abs(tileTo.X + tileTo.Y - tileFrom.X - tileFrom.Y)) / 2;
		}

		/// <summary>
		/// Returns every tile from 1 to distance steps away, leaving out the tile itself. Larger
		/// distances recurse once per neighbour, so the work grows quickly with distance; Distinct
		/// removes the repeats.
		/// </summary>
		public IEnumerable<TileModel> GetNeighbors(TileModel tile, int distance = 1)
		{
			List<TileModel> neighbors = new List<TileModel>
			{
				GetTile(tile.X - 1, tile.Y),
				GetTile(tile.X - 1, tile.Y + 1),
				GetTile(tile.X, tile.Y - 1),
				GetTile(tile.X, tile.Y + 1),
				GetTile(tile.X + 1, tile.Y - 1),
				GetTile(tile.X + 1, tile.Y)
			}.Where(x => x != null).ToList();

			if (distance > 1)
			{
			    var additional =
				    neighbors.ToArray()
						    .Select(x => GetNeighbors(x, distance - 1))
						    .SelectMany(x => x)
						    .Where(x => !neighbors.Contains(x) && tile != x)
						    .ToArray();
				neighbors.AddRange(additional);
			}

			return neighbors.Distinct().ToArray();
		}

		/// <summary>
		/// Collects tiles along the six straight lines out of src, up to the given distance; tiles
		/// off the map are dropped. For src (0,-2) and distance 2 the result includes (0,0).
		/// </summary>
		public IEnumerable<TileModel> GetDiagonalTiles(TileModel src, int distance = 1)
		{
			var result = new List<TileModel>();

			for (int i = 1; i <= distance; i++)
			{
				result.Add(GetTile(src.X, src.Y + i));
				result.Add(GetTile(src.X, src.Y - i));
				result.Add(GetTile(src.X + i, src.Y));
				result.Add(GetTile(src.X - i, src.Y));
				result.Add(GetTile(src.X - i, src.Y + i));
				result.Add(GetTile(src.X + i, src.Y - i));
			}

			return result.Where(x => x != null).ToArray();
		}

		public void TilesClear()
		{
			lock (_tiles)
			{
				_tiles.Clear();
			}
		}

		public void TilesAddRange(IEnumerable<TileModel> tiles)
		{
			lock (_tiles)
			{
				_tiles.AddRange(tiles);
			}
		}

		public void TilesAdd(TileModel tile)
		{
			lock (_tiles)
			{
				_tiles.Add(tile);
			}
		}

		#region TUTORIAL

		/// <summary>
		/// Holds a TutorialStages value as an int; it is saved with the map.
		/// </summary>
		public int TutorialStage { get; set; }

		/// <summary>
		/// A countdown used at stage T1_2 before the tutorial moves on.
		/// </summary>
		public int TutorialAdditionalStage { get; set; }

		/// <summary>
		/// While set, TutorialSkipPlayerMove ignores every tap. Tutorial sets it back to false when
		/// it returns.
		/// </summary>
		public bool IsWaiting { get; set; }

		/// <summary>
		/// Enters a tutorial stage. It saves the game unless told not to and clears the board,
		/// except at stages that only add a popup to the current board. It then sets up the stage,
		/// mostly on a radius-3 board, and finally makes the first player active unless the stage
		/// is T3_4.
		/// </summary>
		public void Tutorial(int tutorialStage = (int) TutorialStages.T1_1, bool doNotSave = false)
		{
			TutorialPopup.ClosePopup();

			TutorialStage = tutorialStage;

			if (!doNotSave)
			{
				Game1.Instance.GameState.Save();
			}

			// The stages listed here carry on with the current board and characters, so nothing is
			// cleared for them.
			if (!(TutorialStage >= (int) TutorialStages.T2_1 && TutorialStage <= (int) TutorialStages.T2_5)
				&& TutorialStage != (int) TutorialStages.T3_2 && TutorialStage != (int) TutorialStages.T3_5
				&& TutorialStage != (int) TutorialStages.T5_1 && TutorialStage != (int) TutorialStages.T5_2
				&& TutorialStage != (int) TutorialStages.T5_3 && TutorialStage != (int) TutorialStages.T5_4
				&& TutorialStage != (int) TutorialStages.T5_7
				&& TutorialStage != (int)TutorialStages.T5_8 && TutorialStage != (int)TutorialStages.T5_9
				&& TutorialStage != (int)TutorialStages.T5_10)
			{
				PlayerCharacters.Clear();
				AICharactersClear();
				Objects.Clear();
				BattleAssist.Clear();
			}

			// Tutorial heroes start with the opening rage and a maximum of 3 lives.
			Action<int, int> addRagnar = (x, y) =>
										 {
											 var ragnar = new PlayerCharacterModel(this, PlayerCharacterType.Ragnar);
											 ragnar.StandOnTile = GetTile(x, y);
											 ragnar.Rage = Mechanics.RageStart;
											 ragnar.PlayerCharInfo.MaxLives = 3;
											 PlayerCharacters.Add(ragnar);
										 };

			Action<int, int> addSkeletonMelee = (x, y) =>
												{
													var skeleton = new AICharacterModel(this, MonsterType.Melee);
													skeleton.Lives = 1;
													// Such a large SkipTurns keeps this skeleton from
													// acting; addActiveSkeletonMelee leaves it out.
													skeleton.SkipTurns = 999;
													skeleton.StandOnTile = GetTile(x, y);
													AICharacterAdd(skeleton);
												};

			Action<int, int> addActiveSkeletonMelee = (x, y) =>
												{
													var skeleton = new AICharacterModel(this, MonsterType.Melee);
													skeleton.Lives = 1;
													skeleton.StandOnTile = GetTile(x, y);
													AICharacterAdd(skeleton);
												};

			Action<int, int> addBomber = (x, y) =>
												{
													var bomber = new AICharacterModel(this, MonsterType.Bomber);
													bomber.Lives = 1;
													bomber.StandOnTile = GetTile(x, y);
													AICharacterAdd(bomber);
												};

			ActiveCharacter = null;

			// Radius 3 gives 3·3·4+1 = 37 tiles.
			var mapSizeRadius = 3;

			if (tutorialStage == (int)TutorialStages.T1_1)
			{
				Game1.Instance.GameState.Inventory.Items.Clear();
				_GenerateEmpty(mapSizeRadius);
				addRagnar(0, 0);
				GetTile(0, 0).IsHighlighted = true;
				Game1.Instance.ScreenManager.ShowScreenFlash();
				Game1.Instance.ScreenManager.MapScreen.MapView.Reinit();
				TutorialPopup.Show(LocalResources.Tutorial_1, (int)TutorialStages.T1_2, additionalDelay: 1000);
			}

			if (tutorialStage == (int) TutorialStages.T1_2)
			{
				_GenerateEmpty(mapSizeRadius);
				addRagnar(0, 0);
				GetTile(0, 0).IsHighlighted = true;
				Game1.Instance.ScreenManager.ShowScreenFlash();
				Game1.Instance.ScreenManager.MapScreen.MapView.Reinit();
				TutorialPopup.Show(LocalResources.Tutorial_2);

				// _TutorialUpdateState tests for 0 before decrementing, so the values 4, 3, 2, 1
				// and 0 are seen and the fifth call moves on to T1_3.
				TutorialAdditionalStage = 4;
			}

			if (tutorialStage == (int) TutorialStages.T1_3)
			{
				_GenerateEmpty(mapSizeRadius);
				addRagnar(0, 1);
				addSkeletonMelee(0, 0);
				Game1.Instance.ScreenManager.ShowScreenFlash();
				Game1.Instance.ScreenManager.MapScreen.MapView.Reinit();
				ActiveCharacter = PlayerCharacters.First();
				BattleAssist.Set(true);
				TutorialPopup.Show(LocalResources.Tutorial_3);
			}

			if (tutorialStage == (int) TutorialStages.T1_4)
			{
				_GenerateEmpty(mapSizeRadius);
				addRagnar(0, 1);
				addSkeletonMelee(1, 0);
				addSkeletonMelee(-1, 1);
				Game1.Instance.ScreenManager.ShowScreenFlash();
				Game1.Instance.ScreenManager.MapScreen.MapView.Reinit();
				ActiveCharacter = PlayerCharacters.First();
				BattleAssist.Set(true);
				TutorialPopup.Show(LocalResources.Tutorial_4);
			}

			if (tutorialStage == (int) TutorialStages.T1_5)
			{
				_GenerateEmpty(mapSizeRadius);
				addRagnar(0, 1);
				addSkeletonMelee(0, -1);
				Game1.Instance.ScreenManager.ShowScreenFlash();
				Game1.Instance.ScreenManager.MapScreen.MapView.Reinit();
				ActiveCharacter = PlayerCharacters.First();
				BattleAssist.Set(true);
				TutorialPopup.Show(LocalResources.Tutorial_5);
			}

			if (tutorialStage == (int) TutorialStages.T1_6)
			{
				_GenerateEmpty(mapSizeRadius);
				addRagnar(0, 1);
				addSkeletonMelee(0, -1);
				addSkeletonMelee(1, 0);
				addSkeletonMelee(-1, 1);
				Game1.Instance.ScreenManager.ShowScreenFlash();
				Game1.Instance.ScreenManager.MapScreen.MapView.Reinit();
				ActiveCharacter = PlayerCharacters.First();
				BattleAssist.Set(true);
				TutorialPopup.Show(LocalResources.Tutorial_6);
			}

			if (tutorialStage == (int) TutorialStages.T1_7)
			{
				_GenerateEmpty(mapSizeRadius);
				addRagnar(0, 1);
				addSkeletonMelee(1, -1);

				var wallTiles = new List<TileModel>
				                {
					                GetTile(0, -2),
					                GetTile(0, -1),
					                GetTile(0, 0),
					                GetTile(1, 0),
					                GetTile(2, 0),
					                GetTile(1, -2),
					                GetTile(2, -1),
					                GetTile(2, -2)
				                };

				wallTiles.ForEach(x => x.Type = TileType.Wall);

				for (int i = 0; i < 4; i++)
				{
					// Each pass picks among the tiles still marked Wall, so exactly four distinct
					// walls become holes and four walls remain.
					wallTiles.Where(x => x.Type == TileType.Wall).Random().Type = TileType.Hole;
				}
				
				Game1.Instance.ScreenManager.ShowScreenFlash();
				Game1.Instance.ScreenManager.MapScreen.MapView.Reinit();
				ActiveCharacter = PlayerCharacters.First();
				BattleAssist.Set(true);
				var opts = TutorialPopup.TutorialOptions.NoTap | TutorialPopup.TutorialOptions.AbilityButton;
				TutorialPopup.Show(LocalResources.Tutorial_7, opts: opts);
			}

			if (tutorialStage == (int) TutorialStages.T2_1)
			{
				TutorialPopup.Show(LocalResources.Tutorial_8, opts: TutorialPopup.TutorialOptions.OverButtons | TutorialPopup.TutorialOptions.NoTap);
			}

			if (tutorialStage == (int) TutorialStages.T2_2)
			{
				TutorialPopup.Show(LocalResources.Tutorial_9, opts: TutorialPopup.TutorialOptions.NoTap);
			}

			if (tutorialStage == (int) TutorialStages.T2_3)
			{
				PlayerCharacters.First().Rage = 20;
				var opts = TutorialPopup.TutorialOptions.NoTap | TutorialPopup.TutorialOptions.AbilityButton;
				TutorialPopup.Show(LocalResources.Tutorial_10, opts: opts);
			}

			if (tutorialStage == (int) TutorialStages.T2_4)
			{
				TutorialPopup.Show(LocalResources.Tutorial_11, opts: TutorialPopup.TutorialOptions.OverButtons | TutorialPopup.TutorialOptions.NoTap);
			}

			if (tutorialStage == (int)TutorialStages.T2_5)
			{
				TutorialPopup.Show(LocalResources.Tutorial_12, opts: TutorialPopup.TutorialOptions.NoTap);
			}

			if (tutorialStage == (int) TutorialStages.T3_1)
			{
				_GenerateEmpty(mapSizeRadius);
				addRagnar(-2, 2);
				addSkeletonMelee(1, -1);
				addSkeletonMelee(-1, 0);
				addSkeletonMelee(0, -1);
				addSkeletonMelee(-1, 1);
				addSkeletonMelee(0, 1);
				addSkeletonMelee(1, 0);

				GetTile(0, 0).IsHighlighted = true;
				Game1.Instance.ScreenManager.ShowScreenFlash();
				Game1.Instance.ScreenManager.MapScreen.MapView.Reinit();
				ActiveCharacter = PlayerCharacters.First();
				var opts = TutorialPopup.TutorialOptions.NoTap | TutorialPopup.TutorialOptions.AbilityButton;
				TutorialPopup.Show(LocalResources.Tutorial_13, opts: opts);
			}

			if (tutorialStage == (int) TutorialStages.T3_2)
			{
				TutorialPopup.Show(LocalResources.Tutorial_14, (int) TutorialStages.T3_3);
			}

			if (tutorialStage == (int) TutorialStages.T3_3)
			{
				_GenerateEmpty(mapSizeRadius);

				List<TileModel> tiles = new List<TileModel>();
				tiles.Add(GetTile(0, 0));
				tiles.Add(GetTile(1, -1));
				tiles.Add(GetTile(-2, 2));

				// Turns every other tile within 2 of the centre into a hole. The hero at the
				// centre, the skeleton at (1,-1) and the axe at (-2,2) keep their tiles, and the
				// outer ring stays Normal.
				Tiles.Where(x => !tiles.Contains(x) && x.DistanceTo(GetTile(0, 0)) < 3).ForEach(x => x.Type = TileType.Hole);

				addRagnar(0, 0);
				addSkeletonMelee(1, -1);

				PlayerCharacters.First().HasAxe = false;
				
				var axeObject = new ObjectModel(this)
					{
						StandOnTile = GetTile(-2, 2),
						ObjectType = ObjectType.Axe
					};

				Objects.Add(axeObject);

				Game1.Instance.ScreenManager.ShowScreenFlash();
				Game1.Instance.ScreenManager.MapScreen.MapView.Reinit();
				ActiveCharacter = PlayerCharacters.First();
				TutorialPopup.Show(LocalResources.Tutorial_15, opts: TutorialPopup.TutorialOptions.NoTap | TutorialPopup.TutorialOptions.AbilityButton);
            }

			if (tutorialStage == (int) TutorialStages.T3_4)
			{
				_GenerateEmpty(mapSizeRadius);
				addRagnar(0, 2);
				addBomber(0, -1);
				PlayerCharacters.First().HasAxe = false;
				Game1.Instance.ScreenManager.ShowScreenFlash();
				Game1.Instance.ScreenManager.MapScreen.MapView.Reinit();
				PlayerCharacters.First().Rage = 20;
				InterfaceUpdatePending = true;
				// With no active character and the state set to AITurn, the next update belongs to
				// the AI side.
				State = MapState.AITurn;
				ActiveCharacter = null;

				TutorialPopup.Show(LocalResources.Tutorial_16, opts: TutorialPopup.TutorialOptions.NoTap | TutorialPopup.TutorialOptions.AbilityButton);
			}

			if (tutorialStage == (int)TutorialStages.T3_5)
			{
				State = MapState.StateTurn;

				TutorialPopup.Show(LocalResources.Tutorial_17,
					completed: () =>
									{
										// When the popup closes, the tutorial jumps straight to
										// stage T4_1.
										Tutorial((int) TutorialStages.T4_1);
									},
					opts: TutorialPopup.TutorialOptions.OverButtons | TutorialPopup.TutorialOptions.LowerTap | TutorialPopup.TutorialOptions.Rage);
			}

			if (tutorialStage == (int)TutorialStages.T4_1)
			{
				_GenerateEmpty(mapSizeRadius);
				addRagnar(0, 1);

				var chest = new ObjectModel(this)
					{
						ObjectType = ObjectType.Chest,
						StandOnTile = GetTile(0, -1)
					};

				Objects.Add(chest);

				Game1.Instance.ScreenManager.ShowScreenFlash();
				Game1.Instance.ScreenManager.MapScreen.MapView.Reinit();
				// Starting below full health gives the healing potion from the chest something to
				// restore.
				PlayerCharacters.First().Lives = 2;
				InterfaceUpdatePending = true;
				ActiveCharacter = null;

				TutorialPopup.Show(LocalResources.Tutorial_18);
			}

			if (tutorialStage == (int) TutorialStages.T5_1)
			{
				TutorialPopup.Show(LocalResources.Tutorial_19);
			}

			if (tutorialStage == (int) TutorialStages.T5_2)
			{
				ActiveCharacter = null;

				TutorialPopup.Show(LocalResources.Tutorial_20, opts: TutorialPopup.TutorialOptions.NoTap | TutorialPopup.TutorialOptions.Health);
			}

			if (tutorialStage == (int) TutorialStages.T5_3)
			{
				TutorialPopup.Show(LocalResources.Tutorial_21, opts: TutorialPopup.TutorialOptions.OverButtons | TutorialPopup.TutorialOptions.NoTap);
			}

			if (tutorialStage == (int) TutorialStages.T5_4)
			{
				TutorialPopup.Show(LocalResources.Tutorial_22, (int) TutorialStages.T5_6, additionalDelay: 1000);
			}

			if (tutorialStage == (int) TutorialStages.T5_6)
			{
				_GenerateEmpty(mapSizeRadius);
				addRagnar(-2, 2);
				addActiveSkeletonMelee(0, -2);
				addActiveSkeletonMelee(2, -1);
				Game1.Instance.ScreenManager.ShowScreenFlash();
				Game1.Instance.ScreenManager.MapScreen.MapView.Reinit();
				ActiveCharacter = null;

				TutorialPopup.Show(LocalResources.Tutorial_23);
			}

			if (tutorialStage == (int) TutorialStages.T5_7)
			{
				TutorialPopup.Show(LocalResources.Tutorial_24, (int) TutorialStages.T5_8);
			}

			if (tutorialStage == (int)TutorialStages.T5_8)
			{
				IsWaiting = true;
				ActiveCharacter = null;
				
				Game1.Instance.RaiseGameEvent(GameEventType.EnemiesDefeated);

				TutorialPopup.Show(LocalResources.Tutorial_25, (int) TutorialStages.T5_9, opts: TutorialPopup.TutorialOptions.OverButtons | TutorialPopup.TutorialOptions.LowerTap, additionalDelay: 3000);
			}

			if (tutorialStage == (int)TutorialStages.T5_9)
			{
				ActiveCharacter = null;

				TileModel tile = null;

				// The exit goes on (0,-2) unless the hero stands there, in which case a random
				// clear tile is used.
				if (PlayerCharacters.First().StandOnTile != GetTile(0, -2))
				{
					tile = GetTile(0, -2);
				}
				else
				{
					tile = Tiles.Where(x => x.IsClear).Random();
				}

				ChangeTile(tile, TileType.StarsUp);

				TutorialPopup.Show(LocalResources.Tutorial_26, (int) TutorialStages.T5_10);
			}

			if (tutorialStage == (int) TutorialStages.T5_10)
			{
                // The last stage leaves the tutorial: stage and level go back to 0 and the game
                // state is reset.
                TutorialStage = 0;
                Level = 0;
                Game1.Instance.GameState.Reset();
            }

			// T3_4 keeps a null active character because that stage starts on the AI's turn.
			if (ActiveCharacter == null && tutorialStage != (int) TutorialStages.T3_4)
			{
				ActiveCharacter = PlayerCharacters.First();
			}

			Game1.Instance.ScreenManager.MapScreen.UpdateZoomScale();

			IsWaiting = false;
		}

		/// <summary>
		/// Checked on each update to move the tutorial forward; it always returns null. The checks
		/// run one after another against the current TutorialStage, so a stage entered by one check
		/// can be advanced again by a later check in the same call.
		/// </summary>
		private MapUpdateResult _TutorialUpdateState()
		{
			if (TutorialStage == (int) TutorialStages.T1_2)
			{
				if (TutorialAdditionalStage-- == 0)
				{
					Tutorial((int) TutorialStages.T1_3);
				}
			}

			// These stages end once every monster is gone and move on to the next enum value, so
			// the stages rely on being numbered in order.
			if ((TutorialStage == (int) TutorialStages.T1_3 || TutorialStage == (int)TutorialStages.T1_4 || TutorialStage == (int)TutorialStages.T1_5 || TutorialStage == (int)TutorialStages.T1_6 || TutorialStage == (int)TutorialStages.T2_2 || TutorialStage == (int)TutorialStages.T3_3 || TutorialStage == (int)TutorialStages.T3_4 || TutorialStage == (int) TutorialStages.T5_6))
			{
				if (AICharacters.Count() == 0)
				{
					Tutorial(TutorialStage + 1);
				}
			}

			if (TutorialStage == (int)TutorialStages.T2_5 && PlayerCharacters.First().HasAxe)
			{
				Tutorial((int) TutorialStages.T3_1);
			}

            // Six skeletons start at stage T3_1, and it moves on once exactly four remain.
            if (TutorialStage == (int) TutorialStages.T3_1 && AICharacters.Count() == 4)
            {
                Tutorial(TutorialStage + 1);
            }

			if (TutorialStage == (int)TutorialStages.T4_1)
			{
				// Moves on once a healing potion lies on the map, which the chest at this stage
				// always drops.
				if (Objects.OfType<ItemObjectModel>().Count(x => x.ItemType == ItemType.HealingPotion) > 0)
				{
					Tutorial((int) TutorialStages.T5_1);
				}
			}

			// Moves on once the potion has been picked up and no objects are left.
			if (TutorialStage == (int)TutorialStages.T5_1 && Objects.Count == 0)
			{
			    Tutorial((int) TutorialStages.T5_2);
			}

			if (TutorialStage == (int)TutorialStages.T5_3 && PlayerCharacters.First().Lives == 3)
			{
				Tutorial((int) TutorialStages.T5_4);
			}

			return null;
		}

		/// <summary>
		/// Returns true when a tap should be ignored at the current tutorial stage; at stages not
		/// listed, every tap is allowed.
		/// </summary>
		public bool TutorialSkipPlayerMove(TileModel tileTo)
		{
			if (IsWaiting)
			{
				return true;
			}

			// At these stages every tap is ignored and the flow is driven by popups and buttons.
			if (TutorialStage == (int) TutorialStages.T1_1 || TutorialStage == (int) TutorialStages.T1_7 || TutorialStage == (int)TutorialStages.T3_5 || TutorialStage == (int)TutorialStages.T2_3 || TutorialStage == (int)TutorialStages.T5_2)
			{
				return true;
			}

			if (TutorialStage == (int)TutorialStages.T1_3)
			{
                // Only the two tiles at (1,0) and (-1,1), each next to both the hero and the
                // skeleton, are accepted.
                if (tileTo == GetTile(1, 0) || tileTo == GetTile(-1, 1))
				{
						return false;
				}

			    return true;
			}

			if (TutorialStage == (int)TutorialStages.T1_4 || TutorialStage == (int)TutorialStages.T1_5 || TutorialStage == (int)TutorialStages.T1_6)
			{
				if (tileTo == GetTile(0, 0))
				{
					return false;
				}

				return true;
			}

			if (TutorialStage == (int)TutorialStages.T2_2)
			{
				if (tileTo == GetTile(1, -1))
				{
					TutorialPopup.ClosePopup();
					return false;
				}

				return true;
			}

			if (TutorialStage == (int)TutorialStages.T2_5)
			{
				if (tileTo == GetTile(1, -1))
				{
					TutorialPopup.ClosePopup();
					return false;
				}

				return true;
			}
			
			if (TutorialStage == (int)TutorialStages.T3_1)
			{
				// Only a leap onto the centre tile is accepted.
				if (tileTo == GetTile(0, 0) && ActiveAction is LeapAction)
				{
					return false;
				}

				return true;
			}

			if (TutorialStage == (int)TutorialStages.T3_3)
			{
				if (tileTo == GetTile(1, -1) && ActiveAction is ShieldPushAction)
				{
					return false;
				}

				return true;
			}

			if (TutorialStage == (int)TutorialStages.T3_4)
			{
				if (tileTo == GetTile(0, 1) && ActiveAction is ShieldPushAction)
				{
					return false;
				}

				return true;
			}

			return false;
		}

		/// <summary>
		/// Replaces all tiles with a disc of default tiles of the given radius. The check &lt;
		/// radius + 1 keeps distances from 0 through radius.
		/// </summary>
		private void _GenerateEmpty(int radius)
		{
			TilesClear();

			var max = radius;
			var max2 = radius;

			Func<int, int, int> distance = (x, y) => (Math.Abs(x) + Math.Abs(y) + Math.Abs(x + y)) / 2;

			for (int x = -max; x <= max; x++)
			{
				for (int y = -max2; y <= max2; y++)
				{
					if (distance(x, y) < radius + 1)
					{
						TileModel tile = new TileModel(this) { X = x, Y = y };
						TilesAdd(tile);
					}
				}
			}
		}

		#endregion

		/// <summary>
		/// Once every monster is dead, it adds exit stairs on a random clear Normal tile that is
		/// not dirty. This happens on the first boss level, on the second when exactly three
		/// players are present, and on the final level while no portal is open. It always returns
		/// null.
		/// </summary>
		private MapUpdateResult _OnBossLevelFinished()
		{
			if (AICharacters.Count() == 0)
			{
				if ((IsFinalBoss && !IsPortalOpened) || IsFirstBoss || (IsSecondBoss && PlayerCharacters.Count == 3))
				{
					// ChangeTile sets the type at once and delays only the notice, so a later call
					// sees the stairs and does not add a second exit.
					if (!Tiles.Any(x => x.Type == TileType.StarsUp))
					{
						var tileUp = Tiles.Where(x => x.Type == TileType.Normal && x.IsClear && !x.IsDirty).Random();
						ChangeTile(tileUp, TileType.StarsUp, 2000);
					}
				}
			}
			return null;
		}
	}
}
