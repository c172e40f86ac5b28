using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using VikingTales.Common;
using VikingTales.Common.Model;
using VikingTales.Common.Model.Actions;
using VikingTales.Common.Model.Actions.ItemAction;
using VikingTales.Common.Model.Characters;
using Xunit;

namespace VikingTalesCommon.Tests
{
    /// <summary>
    /// Rules of the map: walkability and targets on TileType.Normal, lines of fire and the
    /// pushable bomb. None of them needs Game1; the board helpers here serve the other tests too.
    /// </summary>
    public class MapRulesTests
    {
        // A hexagonal map of Normal tiles in axial coordinates around (0,0).
        internal static MapModel Map(int radius = 4)
        {
            var map = new MapModel();
            for (int x = -radius; x <= radius; x++)
                for (int y = -radius; y <= radius; y++)
                    if (Math.Abs(x + y) <= radius)
                        map.TilesAdd(new TileModel(map) { X = x, Y = y });
            return map;
        }

        // A hero on (x, y); one of a type comes with his roster's lives, rage and actions.
        internal static PlayerCharacterModel Hero(MapModel map, int x, int y, PlayerCharacterType? type = null)
        {
            var hero = type == null ? new PlayerCharacterModel(map) : new PlayerCharacterModel(map, type.Value);
            hero.StandOnTile = map.GetTile(x, y);
            map.PlayerCharacters.Add(hero);
            return hero;
        }

        internal static AICharacterModel Monster(TileModel tile, MonsterType type)
        {
            var monster = new AICharacterModel(tile.MapModel, type) { StandOnTile = tile };
            tile.MapModel.AICharacterAdd(monster);
            return monster;
        }

        // A new game's roster and a board of radius 3 in play, Ragnar on (x, y) on his turn; on
        // the game's thread.
        internal static PlayerCharacterModel Board(int x = 0, int y = 0)
        {
            var state = Game1.Instance.GameState;
            state.Reset();
            var map = state.MapModel = Map(3);
            var ragnar = Hero(map, x, y, PlayerCharacterType.Ragnar);
            map.ActiveCharacter = ragnar;
            return ragnar;
        }

        static BaseAction Action(Type type, PlayerCharacterModel self, int level = 0)
        {
            var info = new ActionInfo { ActionType = type };
            info.SetValue("level", level);
            return info.CreateAction(self);
        }

        [Theory]
        [InlineData(null, TileType.Normal, true)]
        [InlineData(null, TileType.StairsDown, true)]
        [InlineData(null, TileType.Wall, false)]
        [InlineData(MonsterType.Archer, TileType.Normal, true)]
        [InlineData(MonsterType.Archer, TileType.Wall, false)]
        public void CanStepOnTile_HeroAndMonsterWalkOnNormalTilesOnly(object monster, object tileType, bool expected)
        {
            var map = Map(2);
            CharacterModel walker = monster == null ? Hero(map, 0, 0) : Monster(map.GetTile(0, 0), (MonsterType)monster);
            var tile = map.GetTile(1, 0);
            tile.Type = (TileType)tileType;

            Assert.Equal(expected, walker.CanStepOnTile(tile));
        }

        [Theory]
        [InlineData(typeof(ShieldPushAction), 1)]
        [InlineData(typeof(ShieldBashAction), 1)]
        [InlineData(typeof(ThrowDaggerAction), 3)]
        [InlineData(typeof(ThrowSpearAction), 4)]
        public void HeroActionTargets_NormalTileInRange_NotWall(Type actionType, int range)
        {
            var map = Map();
            var action = Action(actionType, Hero(map, 0, 0));
            map.GetTile(range, 0).Type = TileType.Wall;

            var targets = action.GetAttackableTiles(map).ToArray();

            Assert.Contains(map.GetTile(0, range), targets);
            Assert.DoesNotContain(map.GetTile(range, 0), targets);
        }

        /// <summary>
        /// The hero's own tile ends the line and must not block the shot; a character standing
        /// between does (for the lich, only a hero blocks).
        /// </summary>
        [Theory]
        [InlineData(MonsterType.Archer)]
        [InlineData(MonsterType.Lich)]
        [InlineData(MonsterType.Boss2)]
        public void MonsterRangedAttack_HitsHeroOnNormalTile_NotWallOrPastAHero(object monsterType)
        {
            var map = Map();
            var monster = Monster(map.GetTile(0, 0), (MonsterType)monsterType);
            var target = Hero(map, 0, 3);
            Hero(map, -1, 1);
            Hero(map, -3, 3);
            map.GetTile(3, 0).Type = TileType.Wall;

            var targets = monster.AI.GetAttackableTiles(map).ToArray();

            Assert.Contains(target.StandOnTile, targets);
            Assert.DoesNotContain(map.GetTile(3, 0), targets);
            Assert.DoesNotContain(map.GetTile(-3, 3), targets);
        }

        [Fact]
        public void Bomb_IsWhatTelekinesisTargetsAndShieldPushMoves()
        {
            var map = Map();
            var hero = Hero(map, 0, 0);
            map.ActiveCharacter = hero;
            var bomb = new ObjectModel(map) { ObjectType = ObjectType.Bomb, StandOnTile = map.GetTile(0, 2) };
            var barrel = new ObjectModel(map) { ObjectType = ObjectType.BarrelClosed, StandOnTile = map.GetTile(2, 0) };
            map.Objects.Add(bomb);
            map.Objects.Add(barrel);

            var targets = Action(typeof(TelekinesisAction), hero).GetAttackableTiles(map).ToArray();
            Assert.Contains(bomb.StandOnTile, targets);
            Assert.DoesNotContain(barrel.StandOnTile, targets);

            bomb.StandOnTile = map.GetTile(0, 1);
            var pushed = ShieldPushAction.PushCharOrObj(hero, bomb, map);
            Assert.Equal(map.GetTile(0, 2), bomb.StandOnTile);
            // A free Normal tile takes the bomb without a bump, so it does not go off.
            Assert.Equal(new[] { MapEventType.Empty, MapEventType.Move }, pushed.AllEvents.Select(e => e.Type));
        }

        [Fact]
        public void AICharacters_AListToChangeWhileWalked_ReadAfterAWriterIsDone()
        {
            var map = Map(2);
            Monster(map.GetTile(0, 0), MonsterType.Melee);
            Monster(map.GetTile(1, 0), MonsterType.Melee);
            foreach (var monster in map.AICharacters)
                map.AICharacterRemove(monster);
            Assert.Empty(map.AICharacters);

            // A reader waits for a writer that takes longer than a frame.
            var rwLock = new ReaderWriterLockSlim();
            rwLock.EnterWriteLock();
            var read = Task.Run(() => rwLock.ReaderFunc(() => "read", "test"));
            while (rwLock.WaitingUpgradeCount == 0)
                Thread.Yield();
            Thread.Sleep(150);
            rwLock.ExitWriteLock();
            Assert.Equal("read", read.Result);
        }
    }
}
