using System;
using System.Collections.Generic;
using System.Linq;
using VikingTales.Common.Common;
using VikingTales.Common.Model.Characters;
using VikingTales.Common.Model.Items;

namespace VikingTales.Common.Model
{
	internal partial class MapModel
	{
		/// <summary>
		/// Heroes who already had their turn this round, and the monsters still to move.
		/// </summary>
		private readonly List<CharacterModel> _actedHeroes = new List<CharacterModel>();
		private List<AICharacterModel> _aiTurn;

		/// <summary>
		/// The boss levels get their own boards; later boss slots get an empty arena with the way
		/// up, and every other level a random board.
		/// </summary>
		public void Generate()
		{
			Round = 1;

			if (IsFirstBoss)
			{
				_GenerateFirstBossLevel();
			}
			else if (IsSecondBoss)
			{
				_GenerateSecondBossLevel();
			}
			else if (IsFinalBoss)
			{
				_GenerateFinalBossLevel();
			}
			else if (Level > 17 && Level % 4 == 1)
			{
				_GenerateBossLevel();
			}
			else
			{
				_GenerateLevel();
			}

			IsBossLevel |= IsFirstBoss || IsSecondBoss || IsFinalBoss;
		}

		/// <summary>
		/// A hex board whose radius grows every 5 levels, ringed by holes: the way down near the
		/// edge with the heroes beside it, the way up as far from it as possible, single walls,
		/// holes, barrels and a chest that never touch another obstacle (so every tile stays
		/// reachable), and monsters whose number and kinds grow with the level.
		/// </summary>
		private void _GenerateLevel()
		{
			var radius = 4 + Level / 5;

			_GenerateEmpty(radius);
			var center = GetTile(0, 0);
			Tiles.Where(x => x.DistanceTo(center) == radius).ForEach(x => x.Type = TileType.Hole);
			var entrance = Tiles.Where(x => x.DistanceTo(center) == radius - 1).Random();
			entrance.Type = TileType.StairsDown;

			var playerInfo = Game1.Instance.GameState.PlayerInfo;
			var heroes = playerInfo.GetActivePlayers(Level)
				.Concat(playerInfo.Players.Where(x => (x.Type == PlayerCharacterType.Wolf || x.Type == PlayerCharacterType.Spirit) && x.Lives > 0));

			foreach (var info in heroes.ToArray())
			{
				var hero = new PlayerCharacterModel(this, info.Type);
				hero.StandOnTile = entrance.InRadius(1).Where(x => x.IsClear && hero.CanStepOnTile(x)).Random()
								   ?? entrance.InRadius(2).Where(x => x.IsClear && hero.CanStepOnTile(x)).Random();
				PlayerCharacters.Add(hero);
			}

			Tiles.Where(x => x.Type == TileType.Normal).WhereMaxRank(x => x.DistanceTo(entrance)).Random().Type = TileType.StarsUp;

			// A free tile for an obstacle: away from the heroes, with nothing blocked around it but
			// the holes of the rim.
			Func<TileModel> freeTile = () => Tiles.Where(x => x.Type == TileType.Normal && x.IsClear && x.DistanceTo(entrance) > 2
															 && x.Neighbors.All(n => n.Object == null && n.Type != TileType.Wall && (n.Type != TileType.Hole || n.DistanceTo(center) == radius)))
												 .Random();

			var objects = new[] { ObjectType.Chest, new[] { ObjectType.BarrelOpen, ObjectType.BarrelClosed }.Random() }
				.Concat(Enumerable.Repeat(ObjectType.BarrelClosed, Level % 2));
			foreach (var type in objects.ToArray())
			{
				var tile = freeTile();
				if (tile != null)
				{
					Objects.Add(new ObjectModel(this) { ObjectType = type, StandOnTile = tile });
				}
			}

			var obstacles = Enumerable.Repeat(TileType.Wall, 2 + Level / 3).Concat(Enumerable.Repeat(TileType.Hole, Level / 4));
			foreach (var type in obstacles.ToArray())
			{
				var tile = freeTile();
				if (tile != null)
				{
					tile.Type = type;
				}
			}

			// New kinds join every second level; monsters start more than two tiles from the
			// heroes when there is room.
			var kinds = new[] { MonsterType.Melee, MonsterType.Archer, MonsterType.Bomber, MonsterType.Ghost, MonsterType.Mage, MonsterType.Golem, MonsterType.Lich }
				.Take(1 + Level / 2).ToArray();

			for (int i = 0; i < 3 + Level / 2; i++)
			{
				var monster = new AICharacterModel(this, kinds.Random());
				var tiles = Tiles.Where(x => monster.CanStepOnTile(x) && x.Type == TileType.Normal).ToArray();
				monster.StandOnTile = tiles.Where(x => PlayerCharacters.All(p => Distance(p.StandOnTile, x) > 2)).Random() ?? tiles.Random();
				if (monster.StandOnTile != null)
				{
					AICharacterAdd(monster);
				}
			}

			ActiveCharacter = PlayerCharacters[0];
		}

		/// <summary>
		/// One step of the turn after a hero acted: the next hero who can act gets the turn; when
		/// all had theirs, ripe bombs explode and each monster moves, one per call in Priority
		/// order, before the round ends with the heroes' end-of-turn rules. MapView plays each
		/// step's events before it asks for the next one.
		/// </summary>
		public MapUpdateResult UpdateState()
		{
			if (TutorialStage > 0)
			{
				_TutorialUpdateState();
			}

			if (IsBossLevel)
			{
				_OnBossLevelFinished();
			}

			// The reward (and the boss-dead popup) come once the board is cleared.
			if (_onceReward && TutorialStage == 0 && !AICharacters.Any())
			{
				_onceReward = false;
				Game1.Instance.RaiseGameEvent(GameEventType.EnemiesDefeated);
			}

			if (State == MapState.Victory)
			{
				Game1.Instance.GameState.GameStatistics.Update(this);
			}

			if (State == MapState.Victory || State == MapState.Defeat || State == MapState.GameVictory)
			{
				return new MapUpdateResult
				{
					ResultType = State == MapState.Victory ? MapUpdateResultType.Victory
						: State == MapState.Defeat ? MapUpdateResultType.Defeat : MapUpdateResultType.GameVictory
				};
			}

			var result = new MapUpdateResult();

			if (State == MapState.StateTurn)
			{
				_actedHeroes.Add(ActiveCharacter);
				if (_GiveTurnToHero())
				{
					result.DoNotAdvanceState = true;
					return result;
				}

				State = MapState.AITurn;
				// Bombs and boss eggs explode on the turn after they were thrown, or later for
				// those set to skip turns.
				foreach (var bomb in Objects.Where(x => x.ObjectType == ObjectType.Bomb || x.ObjectType == ObjectType.BossEgg).ToArray())
				{
					if (bomb.SkipTurn-- <= 0)
					{
						result.AddChild(EventArgsTriggerBomb(bomb));
					}
				}

				if (result.Children.Any())
				{
					return result;
				}
			}

			_aiTurn = _aiTurn ?? AICharacters.OrderByDescending(x => x.Priority).ToList();
			var ai = _aiTurn.FirstOrDefault(x => AICharacters.Contains(x));
			if (ai != null)
			{
				_aiTurn.Remove(ai);
				ActiveCharacter = ai;
				ai.AI.MapModel = this;
				return ai.AI.MakeMove(this);
			}

			// The round ends: the heroes' end-of-turn rules, then the first hero who can act.
			// With none, the next call goes on to the monsters again.
			_aiTurn = null;
			_actedHeroes.Clear();
			Round++;
			PlayerCharacters.ToArray().ForEach(x => result.AddChild(x.UpdateState()));
			State = MapState.StateTurn;
			// Each new round is saved, so a game left and started again goes on from here.
			Game1.Instance.GameState.Save();
			result.DoNotAdvanceState = _GiveTurnToHero();
			result.ForceAdvance = !result.DoNotAdvanceState && !result.Children.Any();
			return result;
		}

		/// <summary>
		/// The next hero who has not had the turn this round gets it; a stunned one loses it.
		/// </summary>
		private bool _GiveTurnToHero()
		{
			foreach (var hero in PlayerCharacters.Where(x => !_actedHeroes.Contains(x)).ToArray())
			{
				_actedHeroes.Add(hero);
				if (hero.SkipTurns > 0)
				{
					hero.SkipTurns--;
				}
				else if (hero.CanAct)
				{
					ActiveCharacter = hero;
					InterfaceUpdatePending = true;
					BattleAssist.Set();
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Any item a chest may hold; the end-of-game scroll and the cheat are never found.
		/// </summary>
		private ItemType _GetRandomItem()
		{
			return Enum.GetValues(typeof(ItemType)).Cast<ItemType>()
				.Where(x => x != ItemType.ScrollPortalEndOfGame && x != ItemType.Cheat)
				.Random();
		}
	}
}
