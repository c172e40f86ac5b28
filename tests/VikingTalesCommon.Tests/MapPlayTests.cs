/*
 * Plays levels in the running game through the shared GameFixture. Boards come from the
 * MapRulesTests helpers or from MapModel(level); Show puts one on the map screen. A test then
 * calls Step for one UpdateState at a time, or taps a tile and waits for frames. Models and views
 * are read and changed only inside _game.Run, so this happens on the game's thread between two
 * frames. All tests share one Game1 in the "Game" collection, which runs them one after another,
 * so each board test begins with GameState.Reset, directly or through Board.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input.Touch;
using VikingTales.Common;
using VikingTales.Common.Controls;
using VikingTales.Common.Display;
using VikingTales.Common.Model;
using VikingTales.Common.Model.Characters;
using Xunit;
using static VikingTalesCommon.Tests.MapRulesTests;
using static VikingTalesCommon.Tests.Ui;
using Timer = VikingTales.Common.Common.Timer;

namespace VikingTalesCommon.Tests
{
    /// <summary>
    /// Playing a level: the boards of each level, the turn of the heroes and of each monster
    /// kind, and the way to the next level, on the map screen of the running game.
    /// </summary>
    [Collection("Game")]
    public class MapPlayTests
    {
        /// <summary>
        /// One fixture and one running game for the whole collection, so anything left in GameState
        /// or on screen carries over to the next test.
        /// </summary>
        private readonly GameFixture _game;

        public MapPlayTests(GameFixture game)
        {
            _game = game;
        }

        /// <summary>
        /// Read from the fixture on each use; the fixture sets it on the game's thread once the
        /// game has been built.
        /// </summary>
        private Game1 Game
        {
            get { return _game.Game; }
        }

        // The map on the map screen, as the game shows it.
        private void Show(MapModel map)
        {
            // The model and the screen are set in one Run call, so no frame falls between them and
            // the screen never draws the old map with the new state.
            _game.Run(() =>
            {
                Game.GameState.MapModel = map;
                Game.ScreenManager.ActivateMapScreen(true);
            });
            // Sixty updates (about one second of game time) let the screen build its tile views
            // and finish its opening work before a test taps or steps.
            _game.Frames(60);
        }

        /// <summary>
        /// Each call is one UpdateState on the game's thread. The returned result tells through
        /// DoNotAdvanceState and its events what that step did, and tests chain calls to walk
        /// through turns.
        /// </summary>
        private MapUpdateResult Step(MapModel map)
        {
            return _game.Run(() => map.UpdateState());
        }

        // Taps the middle of a tile, where the tile's hit test finds it.
        private void Tap(TileModel tile)
        {
            // The view is looked up by its TileModel; Single throws if the tile has no view, for
            // example when Show was not called first.
            _game.Run(() =>
            {
                var view = Game.ScreenManager.MapScreen.MapView.Tiles.Single(x => x.TileModel == tile);
                // The 11 and 10 offsets are multiplied by GlobalScale, so the point stays inside
                // the tile at any zoom; at scale 2 it lands 22 and 20 pixels from the tile's
                // corner.
                Gesture(GestureType.Tap, view.GlobalX + 11 * view.GlobalScale, view.GlobalY + 10 * view.GlobalScale);
            });
        }

        /// <summary>
        /// Checks up to 200 times with 5 frames between, so at most 1000 frames (about 16.7 s of
        /// game time). The last assert fails the test with the condition still false instead of
        /// throwing a timeout.
        /// </summary>
        private void WaitFor(Func<bool> condition)
        {
            for (int i = 0; i < 200 && !_game.Run(condition); i++)
                _game.Frames(5);
            Assert.True(_game.Run(condition));
        }

        // Tiles that can be walked once the objects are out of the way, all reachable from the
        // way down.
        private static bool AllWalkableTilesReachable(MapModel map)
        {
            // Tiles holding an object are left out, because the level is free to place chests and
            // the like on the way; the way up and the way down count as walkable.
            var walkable = map.Tiles.Where(x => x.Object == null && (x.Type == TileType.Normal || x.Type == TileType.StairsDown || x.Type == TileType.StarsUp)).ToList();
            // The list grows while it is read: the index loop visits the newly added neighbors
            // too, so this is a breadth-first flood from the way down.
            var reached = new List<TileModel> { map.Tiles.Single(x => x.Type == TileType.StairsDown) };
            for (int i = 0; i < reached.Count; i++)
                reached.AddRange(map.GetNeighbors(reached[i]).Where(x => walkable.Contains(x) && !reached.Contains(x)));
            // Reached holds the start and walkable tiles only, each once, so equal counts mean no
            // walkable tile was cut off.
            return reached.Count == walkable.Count;
        }

        [Theory]
        [InlineData(1, 4, new[] { PlayerCharacterType.Ragnar })]
        [InlineData(7, 5, new[] { PlayerCharacterType.Ragnar, PlayerCharacterType.Rolan })]
        public void Generate_NormalLevel_HexBoardHeroesAtTheWayDownWayUpFarAndMonstersOfTheLevel(int level, int radius, object heroes)
        {
            var map = _game.Run(() =>
            {
                Game.GameState.Reset();
                return new MapModel(level);
            });
            var center = map.GetTile(0, 0);
            var entrance = map.Tiles.Single(x => x.Type == TileType.StairsDown);
            var up = map.Tiles.Single(x => x.Type == TileType.StarsUp);

            // A hex board of radius r has 3r(r+1)+1 tiles: 61 for radius 4, 91 for radius 5. The
            // outer ring is all holes, so the playable part ends one step inside.
            Assert.Equal(3 * radius * (radius + 1) + 1, map.Tiles.Count());
            Assert.All(map.Tiles.Where(x => x.DistanceTo(center) == radius), x => Assert.Equal(TileType.Hole, x.Type));
            Assert.Equal(radius - 1, entrance.DistanceTo(center));
            // The way up must be as far from the way down as any inner tile, so its distance
            // equals the largest distance on the board.
            Assert.Equal(map.Tiles.Where(x => x.DistanceTo(center) < radius).Max(x => x.DistanceTo(entrance)), up.DistanceTo(entrance));
            Assert.True(AllWalkableTilesReachable(map));
            Assert.Contains(map.Objects, x => x.ObjectType == ObjectType.Chest);
            Assert.Contains(map.Tiles, x => x.Type == TileType.Wall);

            // The theory passes the roster as object; it is cast back to the array to compare the
            // heroes in order.
            Assert.Equal((PlayerCharacterType[])heroes, map.PlayerCharacters.Select(x => x.Type));
            Assert.All(map.PlayerCharacters, x => Assert.True(x.StandOnTile.DistanceTo(entrance) <= 2));
            Assert.Same(map.PlayerCharacters[0], map.ActiveCharacter);
            Assert.Equal(new object[] { MapState.StateTurn, 1, false }, new object[] { map.State, map.Round, map.IsBossLevel });

            var kinds = new[] { MonsterType.Melee, MonsterType.Archer, MonsterType.Bomber, MonsterType.Ghost, MonsterType.Mage, MonsterType.Golem, MonsterType.Lich };
            // Level 1 gets 3 monsters, all melee; level 7 gets 3 + 3 = 6 monsters, drawn from the
            // first four kinds (melee, archer, bomber, ghost).
            Assert.Equal(3 + level / 2, map.AICharacters.Count());
            Assert.All(map.AICharacters, x => Assert.Contains(x.MonsterType, kinds.Take(1 + level / 2)));
            Assert.All(map.AICharacters, x => Assert.True(map.PlayerCharacters.All(p => p.StandOnTile.DistanceTo(x.StandOnTile) > 2)));
        }

        [Theory]
        [InlineData(9, MonsterType.Boss1, MonsterType.Bomber)]
        [InlineData(13, MonsterType.Boss2, MonsterType.Lich)]
        [InlineData(17, MonsterType.BossFinal, MonsterType.Mage)]
        [InlineData(21, null, null)]
        public void Generate_BossLevel_ItsOwnBoard(int level, object boss, object escort)
        {
            var map = _game.Run(() =>
            {
                Game.GameState.Reset();
                return new MapModel(level);
            });

            Assert.True(map.IsBossLevel);
            Assert.Single(map.Tiles, x => x.Type == TileType.StairsDown);
            // Two heroes up to level 13 and three from level 14 on; the third hero is freed on
            // level 13.
            Assert.Equal(level >= 14 ? 3 : 2, map.PlayerCharacters.Count);
            // The way up of a boss board appears once the boss is dead; the later boss slots are
            // empty arenas with the way up.
            Assert.Equal(boss == null, map.Tiles.Any(x => x.Type == TileType.StarsUp));
            Assert.Equal(boss == null ? new MonsterType[0] : new[] { (MonsterType)boss }, map.AICharacters.Where(x => x.IsBoss).Select(x => x.MonsterType));
            // A boxed MonsterType never equals null, so for level 21 this also proves that there
            // are no monsters on the board at all.
            Assert.All(map.AICharacters.Where(x => !x.IsBoss), x => Assert.Equal(escort, (object)x.MonsterType));
            Assert.Equal(level == 13, map.Objects.Any(x => x.ObjectType == ObjectType.RolanaCage));
        }

        [Theory]
        [InlineData(MonsterType.Melee)]
        [InlineData(MonsterType.Archer)]
        [InlineData(MonsterType.Mage)]
        [InlineData(MonsterType.Lich)]
        [InlineData(MonsterType.Bomber)]
        [InlineData(MonsterType.Ghost)]
        [InlineData(MonsterType.Golem)]
        [InlineData(MonsterType.Boss1)]
        [InlineData(MonsterType.Boss2)]
        public void MonsterTurn_HeroOutOfReach_MonsterComesCloser(object kind)
        {
            // Hero on (0,3) and monster on (0,-3) are six steps apart, which is out of reach for
            // every kind listed.
            var hero = _game.Run(() => Board(0, 3));
            var map = hero.MapModel;
            var monster = _game.Run(() => Monster(map.GetTile(0, -3), (MonsterType)kind));
            Show(map);

            // A single step runs the monster's turn: it becomes active, comes closer, and the step
            // does not hold the state.
            var result = Step(map);

            Assert.Equal(MapState.AITurn, map.State);
            Assert.Same(monster, map.ActiveCharacter);
            Assert.True(monster.StandOnTile.DistanceTo(hero.StandOnTile) < 6);
            Assert.Equal(3, hero.Lives);
            Assert.False(result.DoNotAdvanceState);
        }

        [Theory]
        [InlineData(MonsterType.Melee, 0, 1, 2, 0)]
        [InlineData(MonsterType.Ghost, 1, 1, 2, 0)]
        [InlineData(MonsterType.Archer, 0, -1, 2, 0)]
        [InlineData(MonsterType.Mage, 0, -1, 2, 0)]
        [InlineData(MonsterType.Boss2, 0, -1, 2, 0)]
        [InlineData(MonsterType.Lich, 0, -1, 3, 1)]
        public void MonsterTurn_HeroInReach_MonsterAttacks(object kind, int x, int y, int lives, int skipTurns)
        {
            // The hero stands on (0,2). (0,1) and (1,1) are next to him, and (0,-1) is three tiles
            // away in a straight line, the line the ranged kinds shoot along.
            var hero = _game.Run(() => Board(0, 2));
            var map = hero.MapModel;
            var monster = _game.Run(() => Monster(map.GetTile(x, y), (MonsterType)kind));
            Show(map);

            Step(map);

            Assert.Equal(map.GetTile(x, y), monster.StandOnTile);
            // The lich row expects 3 lives and 1 skipped turn: its hit stuns instead of taking a
            // life.
            Assert.Equal(lives, hero.Lives);
            Assert.Equal(skipTurns, hero.SkipTurns);
        }

        // The golem and the final boss mark the tiles they strike; the blow falls on their next
        // turn.
        [Theory]
        [InlineData(MonsterType.Golem)]
        [InlineData(MonsterType.BossFinal)]
        public void MonsterTurn_MarkedTiles_StruckOnTheNextTurn(object kind)
        {
            var hero = _game.Run(() => Board(0, 2));
            var map = hero.MapModel;
            _game.Run(() => Monster(map.GetTile(0, 0), (MonsterType)kind));
            Show(map);

            // First step: the monster only marks the hero's tile, and no life is lost yet.
            Step(map);
            Assert.Equal(TileState.Warning, hero.StandOnTile.State);
            Assert.Equal(3, hero.Lives);

            // The second step is the hero's turn, held so the player can act; the third runs the
            // monster's turn, where the blow falls and the mark is cleared.
            Assert.True(Step(map).DoNotAdvanceState);
            Assert.Same(hero, map.ActiveCharacter);
            Step(map);

            Assert.Equal(2, hero.Lives);
            Assert.Equal(TileState.Normal, hero.StandOnTile.State);
        }

        [Fact]
        public void MonsterTurn_BlockedTiles_AreRefused()
        {
            var hero = _game.Run(() => Board(0, 2));
            var map = hero.MapModel;
            // A melee skeleton walled in, and an archer in line with the hero behind a wall.
            var melee = _game.Run(() => Monster(map.GetTile(0, -2), MonsterType.Melee));
            // The six neighbors of the melee skeleton become walls, and so does (-1,2), which lies
            // on the line from the archer on (-3,2) to the hero on (0,2).
            _game.Run(() => map.GetNeighbors(melee.StandOnTile).Concat(new[] { map.GetTile(-1, 2) }).ForEach(x => x.Type = TileType.Wall));
            var archer = _game.Run(() => Monster(map.GetTile(-3, 2), MonsterType.Archer));
            Show(map);

            Step(map);
            Step(map);

            Assert.Equal(3, hero.Lives);
            Assert.Equal(map.GetTile(0, -2), melee.StandOnTile);
            // The archer is expected to have moved, and only onto a Normal tile, because its shot
            // at the hero is blocked.
            Assert.Equal(TileType.Normal, archer.StandOnTile.Type);
            Assert.NotEqual(map.GetTile(-3, 2), archer.StandOnTile);
        }

        [Fact]
        public void HeroTurns_EachHeroActsBeforeTheMonsters_AStunnedHeroLosesHisTurn()
        {
            var ragnar = _game.Run(() => Board(0, 2));
            var map = ragnar.MapModel;
            var rolan = _game.Run(() => Hero(map, 2, 0, PlayerCharacterType.Rolan));
            var melee = _game.Run(() => Monster(map.GetTile(0, -3), MonsterType.Melee));
            Show(map);
            // Rolan is stunned for one turn only after Show, so the state the screen set up does
            // not affect the check.
            _game.Run(() => rolan.SkipTurns = 1);

            // The first step uses up Rolan's stun and goes on to the monsters, which move while
            // the round is still 0.
            Step(map);
            Assert.Equal(new object[] { MapState.AITurn, 0, 0 }, new object[] { map.State, rolan.SkipTurns, map.Round });
            Assert.NotEqual(map.GetTile(0, -3), melee.StandOnTile);

            // The next step opens round 1 with Ragnar first, and the step after that gives the
            // turn to Rolan, who is no longer stunned.
            Assert.True(Step(map).DoNotAdvanceState);
            Assert.Equal(new object[] { MapState.StateTurn, ragnar, 1 }, new object[] { map.State, map.ActiveCharacter, map.Round });

            Assert.True(Step(map).DoNotAdvanceState);
            Assert.Same(rolan, map.ActiveCharacter);
        }

        [Fact]
        public void Bomb_ExplodesAfterTheHeroesNextTurn()
        {
            var hero = _game.Run(() => Board(0, 2));
            var map = hero.MapModel;
            _game.Run(() => Monster(map.GetTile(0, -1), MonsterType.Bomber));
            Show(map);

            // The bomber's turn leaves a bomb on a tile next to the hero.
            Step(map);
            var bomb = map.Objects.Single(x => x.ObjectType == ObjectType.Bomb);
            Assert.Equal(1, bomb.StandOnTile.DistanceTo(hero.StandOnTile));

            // The hero's turn comes between the drop and the blast, so the bomb is still there
            // after the second step.
            Step(map);
            Assert.Contains(bomb, map.Objects);

            // The third step sets it off: the bomb is removed, an ObjectExplode event is reported
            // and the hero loses one life.
            var result = Step(map);
            Assert.DoesNotContain(bomb, map.Objects);
            Assert.Contains(result.AllEvents, x => x.Type == MapEventType.ObjectExplode);
            Assert.Equal(2, hero.Lives);
        }

        [Fact]
        public void Bomb_TakesTheLastLife_Defeat()
        {
            var hero = _game.Run(() => Board(0, 2));
            var map = hero.MapModel;
            _game.Run(() => Monster(map.GetTile(0, -1), MonsterType.Bomber));
            _game.Run(() => hero.Lives = 1);
            Show(map);

            Step(map);
            Step(map);
            Step(map);

            Assert.Equal(MapState.Defeat, map.State);
            // Once defeated, every further step reports Defeat as its result.
            Assert.Equal(MapUpdateResultType.Defeat, Step(map).ResultType);
        }

        [Fact]
        public void TapNextToAMonster_HeroMovesAndKillsItInMelee()
        {
            var hero = _game.Run(() => Board(0, 2));
            var map = hero.MapModel;
            _game.Run(() => Monster(map.GetTile(1, 1), MonsterType.Melee));
            // Rage starts at 50 so the kill's gain can be read: 50 becomes 60.
            _game.Run(() => hero.Rage = 50);
            Show(map);

            Tap(map.GetTile(0, 1));
            // The tap starts animated work, so the test waits until the round has moved on and the
            // game is no longer locked.
            WaitFor(() => map.Round == 1 && !Game1.IsLocked);

            Assert.Empty(map.AICharacters);
            Assert.Equal(new object[] { 1, 60, map.GetTile(0, 1), MapState.StateTurn, hero },
                new object[] { map.Kills, hero.Rage, hero.StandOnTile, map.State, map.ActiveCharacter });
        }

        [Fact]
        public void MonsterTurn_LastHeroDies_Defeat()
        {
            var hero = _game.Run(() => Board(0, 2));
            var map = hero.MapModel;
            _game.Run(() => Monster(map.GetTile(0, 1), MonsterType.Melee));
            _game.Run(() => hero.Lives = 1);
            Show(map);

            Step(map);

            // A hero with no lives left is taken off the board, and an empty roster is a defeat.
            Assert.Empty(map.PlayerCharacters);
            Assert.Equal(MapState.Defeat, map.State);
            Assert.Equal(MapUpdateResultType.Defeat, Step(map).ResultType);
        }

        [Fact]
        public void WayUp_AllHeroesOnIt_VictoryPopupThenTheNextLevel()
        {
            var map = _game.Run(() =>
            {
                Game.GameState.Reset();
                var model = new MapModel(3);
                model.AICharactersClear();
                // With no monsters and no reward waiting, stepping onto the way up ends the level.
                model.RewardPending = false;
                return model;
            });
            Show(map);

            Tap(map.Tiles.Single(x => x.Type == TileType.StarsUp));
            WaitFor(() => Game.ScreenManager.MapScreen.Interface.Children.OfType<VictoryPopup>().Any());
            Assert.Equal(MapState.Victory, map.State);
            // While the popup shows, the statistics still hold level 3; the level count moves on
            // only after the popup is closed.
            Assert.Equal(3, _game.Run(() => Game.GameState.GameStatistics.Level));

            // Any tap closes the popup; (100,100) is just a point on the screen.
            _game.Run(() => Gesture(GestureType.Tap, 100, 100));
            // Both the game state and the map view must have moved to level 4, because the view
            // takes the new model a little after the state does.
            WaitFor(() => Game.GameState.MapModel.Level == 4 && Game.ScreenManager.MapScreen.MapView.MapModel.Level == 4);
            Assert.Empty(_game.Run(() => Game.ScreenManager.MapScreen.Interface.Children.OfType<VictoryPopup>()));
        }

        [Fact]
        public void SecondBoss_BoardCleared_FreeingRolanaOpensTheWayUp()
        {
            var map = _game.Run(() =>
            {
                Game.GameState.Reset();
                var model = new MapModel(13);
                model.AICharactersClear();
                return model;
            });
            // A round with the two heroes first, so the board opens without the boss popup.
            Step(map);
            Step(map);
            Assert.Equal(2, map.Round);
            Assert.DoesNotContain(map.Tiles, x => x.Type == TileType.StarsUp);
            Show(map);

            var cage = map.Objects.Single(x => x.ObjectType == ObjectType.RolanaCage);
            // Moving onto the cage's tile is allowed; a null result would mean that the move was
            // refused.
            Assert.NotNull(_game.Run(() => map.PlayerMove(cage.StandOnTile)));
            // The step after the move frees Rolana: she joins as the third hero, the cage breaks
            // and the way up appears.
            Step(map);

            Assert.Equal(new[] { PlayerCharacterType.Ragnar, PlayerCharacterType.Rolan, PlayerCharacterType.Rolana }, map.PlayerCharacters.Select(x => x.Type));
            Assert.Contains(map.Objects, x => x.ObjectType == ObjectType.BrokenCage);
            Assert.Single(map.Tiles, x => x.Type == TileType.StarsUp);
        }

        [Fact]
        public void NextLevelButton_ClearedBoardAfterTheReward_FastTravelToVictory()
        {
            var map = _game.Run(() => Board(0, 2)).MapModel;
            Show(map);
            var button = _game.Run(() => Game.ScreenManager.MapScreen.Interface.NextLevelButton);
            // The button stays hidden while a reward is waiting, even on a board with no monsters.
            Assert.False(_game.Run(() => button.Visible));

            _game.Run(() => map.RewardPending = false);
            // Two frames let the interface update refresh the button's visibility after the flag
            // change.
            _game.Frames(2);
            Assert.True(_game.Run(() => button.Visible));
            _game.Run(() => Click(button));

            WaitFor(() => Game.ScreenManager.MapScreen.Interface.Children.OfType<VictoryPopup>().Any());
            Assert.Equal(MapState.Victory, map.State);
        }

        [Fact]
        public void Timer_FiresOnceAfterItsInterval()
        {
            // Each update is 16.67 ms of game time: 300 ms takes 18 of them, less one for the
            // order of the components.
            int fired = 0, firedAt = 0;
            var (timer, startedAt, started) = _game.Run(() =>
            {
                // The callback runs on the game's thread while the test thread reads the values,
                // so both sides use Interlocked and Volatile.
                var t = Timer.Start(300, () => { firedAt = _game.FrameCount; Interlocked.Increment(ref fired); });
                return (t, _game.FrameCount, t.IsStarted);
            });
            Assert.True(started);
            WaitFor(() => fired == 1);
            Assert.True(Volatile.Read(ref firedAt) - startedAt >= 17);
            Assert.False(timer.IsStarted);
            // Thirty more frames without a second call prove that the timer stopped after it
            // fired.
            _game.Frames(30);
            Assert.Equal(1, fired);
        }

        [Fact]
        public void TweenManager_Add_ReportsEachFrameUntilItsEnd()
        {
            var values = new List<float>();
            // values.Add is called from the game's thread, so the list is read back only inside
            // Run.
            _game.Run(() => Game.TweenManager.Add(0f, 1f, 0, 100, values.Add));
            WaitFor(() => values.Contains(1f));
            _game.Frames(10);

            var seen = _game.Run(() => values.ToArray());
            Assert.True(seen.Length > 1);
            Assert.Equal(1f, seen.Last());
            // Ten more frames do not grow the list, so reports stop once the end value 1 has been
            // given.
            Assert.Equal(seen.Length, _game.Run(() => values.Count));
        }

        [Fact]
        public void Particles_DoneOnceWhenAllHaveLivedOut()
        {
            _game.Run(() =>
            {
                var particles = new ParticleFactoryDisplayObject();
                var done = 0;
                particles.Start(ParticleSettings.Bomb, () => done++);
                // GameTime is built from a total time and an elapsed time of 16 ms, so the test
                // sets the clock itself instead of waiting for real frames.
                Func<int, int> at = ms =>
                {
                    particles.Update(new GameTime(TimeSpan.FromMilliseconds(ms), TimeSpan.FromMilliseconds(16)));
                    return done;
                };

                // At the first update every particle still waits to appear.
                Assert.Equal(new[] { 0, 1, 1 }, new[] { at(1), at(60000), at(60016) });
            });
        }

        [Fact]
        public void FinalBoss_SpawnsEveryOtherTurn_AlsoWithNoThrowSpot()
        {
            // No hero on the board, so the boss never finds a spot to throw from.
            var map = _game.Run(() => Map(3));
            var boss = _game.Run(() => Monster(map.GetTile(0, 0), MonsterType.BossFinal));

            var turns = _game.Run(() => Enumerable.Range(0, 3).Select(i =>
            {
                // The boss is made active again before each move, so all three moves are the
                // boss's.
                map.ActiveCharacter = boss;
                return (boss.AI.MakeMove(map), map.AICharacters.Count());
            }).ToArray());

            // The count goes from 1 to 2 on the second move and stays at 2 on the third, even
            // though no throw spot exists.
            Assert.Equal(new[] { 1, 2, 2 }, turns.Select(x => x.Item2));
            Assert.Contains(turns[1].Item1.AllEvents, x => x.Type == MapEventType.CreateCharacter);
        }

        [Fact]
        public void Ghost_NoClearTileToJumpTo_StaysPut()
        {
            var hero = _game.Run(() => Board(0, 3));
            var map = hero.MapModel;
            var ghost = _game.Run(() => Monster(map.GetTile(0, -3), MonsterType.Ghost));
            // Every other tile becomes a wall, so the ghost has nowhere to go and has to stay.
            _game.Run(() => map.Tiles.Where(x => x != hero.StandOnTile && x != ghost.StandOnTile).ForEach(x => x.Type = TileType.Wall));
            Show(map);

            Step(map);

            Assert.Equal(map.GetTile(0, -3), ghost.StandOnTile);
        }

        [Fact]
        public void EndOfGamePortal_OnlyAStepAwayWhileMonstersRemain()
        {
            var hero = _game.Run(() => Board(0, 0));
            var map = hero.MapModel;
            _game.Run(() => Monster(map.GetTile(-3, 0), MonsterType.Melee));
            var portal = _game.Run(() =>
            {
                var p = new ObjectModel(map) { ObjectType = ObjectType.PortalEndOfGame, StandOnTile = map.GetTile(0, 2) };
                map.Objects.Add(p);
                return p;
            });
            Show(map);

            // With a monster left, a portal two tiles away is refused and the hero does not move.
            Assert.Null(_game.Run(() => map.PlayerMove(portal.StandOnTile)));
            Assert.Equal(map.GetTile(0, 0), hero.StandOnTile);

            _game.Run(() => portal.StandOnTile = map.GetTile(0, 1));
            // Next to the hero, the same portal can be entered while the monster is still alive.
            Assert.NotNull(_game.Run(() => map.PlayerMove(portal.StandOnTile)));
            Assert.Equal(map.GetTile(0, 1), hero.StandOnTile);
        }

        [Fact]
        public void MapView_PressWithNoActiveHeroIsIgnored_RemovingACharacterWithNoViewStillEnds()
        {
            var map = _game.Run(() => Board(0, 2)).MapModel;
            Show(map);
            var done = false;
            _game.Run(() =>
            {
                var mapView = Game.ScreenManager.MapScreen.MapView;
                var tile = mapView.Tiles.Single(x => x.TileModel == map.GetTile(0, 1));
                // With no active hero, a press on a tile must do nothing rather than fail.
                map.ActiveCharacter = null;
                mapView.OnTouch(new TouchGestureArgs(new TouchLocation(1, TouchLocationState.Pressed,
                    new Vector2(tile.GlobalX + 11 * tile.GlobalScale, tile.GlobalY + 10 * tile.GlobalScale))));

                var result = new MapUpdateResult { DoNotAdvanceState = true, OnDone = () => done = true };
                // The character was never added to the map and so has no view, yet removing it
                // must still finish the result and call OnDone.
                result.AddChild(map.EventArgsRemoveCharacter(new PlayerCharacterModel(map)));
                mapView.OnMapUpdateResult(result);
            });

            // done was set on the game's thread; Run waits for that call to end, so the test
            // thread reads the set value.
            Assert.True(done);
        }
    }
}
