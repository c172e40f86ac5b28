/*
 * Round-trip tests for saving a game. The first test fills one map with every hero, every
 * MonsterType, every ObjectType and two item objects, and sets non-default counters, hero state,
 * cooldowns, inventory and statistics. It flattens all of that into a string with Describe, then
 * runs Save, Reset and Load and compares the string again. The second test serializes a map with
 * ToXml and edits the boss and monster attributes in the XML. It then rebuilds the map with
 * Create<MapModel> and checks that the AI state survives. Each test runs inside _game.Run, which
 * hands back the lambda's result.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using VikingTales.Common.Model;
using VikingTales.Common.Model.Actions;
using VikingTales.Common.Model.Characters;
using VikingTales.Common.Model.Items;
using Xunit;
using static VikingTalesCommon.Tests.MapRulesTests;

namespace VikingTalesCommon.Tests
{
    /// <summary>
    /// Saving a game and continuing it: GameState.Save writes the map, heroes, inventory and
    /// statistics, and GameState.Load / Create&lt;MapModel&gt; bring them back.
    /// </summary>
    [Collection("Game")]
    public class SaveLoadTests
    {
        /// <summary>
        /// Fixture shared by every test in the "Game" collection, so xUnit runs these tests one
        /// after another rather than in parallel.
        /// </summary>
        private readonly GameFixture _game;

        public SaveLoadTests(GameFixture game)
        {
            _game = game;
        }

        // A Normal tile off the generated board, so every placed thing has a tile of its own.
        static TileModel FreeTile(MapModel map)
        {
            // X is 20 plus the count of tiles already on row 20, so calls land at (20,20),
            // (21,20), (22,20) and so on, one new tile per call.
            var tile = new TileModel(map) { X = 20 + map.Tiles.Count(x => x.Y == 20), Y = 20 };
            // Adding the tile makes the next call's count grow and puts the tile in the saved map.
            map.TilesAdd(tile);
            return tile;
        }

        static void Set(object target, string property, object value)
        {
            // Sets a property by name through reflection; it is used for Round, Kills, PlayerHit
            // and CoolDownRemains. A misspelt name makes GetProperty return null and throws here.
            target.GetType().GetProperty(property).SetValue(target, value);
        }

        static string At(ObjectOnTile o)
        {
            // Needs StandOnTile to be set, so every hero, monster and object that Describe prints
            // must stand on a tile.
            return o.StandOnTile.X + "," + o.StandOnTile.Y;
        }

        static string Describe(GameState s)
        {
            var m = s.MapModel;
            var st = s.GameStatistics;
            // Scalar values come first, then one line per tile, player info, hero, monster and
            // object in collection order. A value or an ordering that changes across save and load
            // therefore shows up as a string difference.
            return string.Join("\n", new object[]
                {
                    m.Level, m.Round, m.Kills, m.PlayerHit, m.TotalMonsters, m.RewardPending, m.IsBossLevel, m.TutorialStage, m.DeclinedPrayer,
                    s.Inventory.Capacity, string.Join(",", s.Inventory.Items.Select(x => x.Type)),
                    st.Kills, st.RoundBonus, st.Level, st.PrayerDeclines, st.UsedPortalEndOfGame
                }
                .Concat(m.Tiles.Select(t => $"tile {t.X},{t.Y} {t.Type} {t.State}"))
                .Concat(s.PlayerInfo.Players.Select(p => $"info {p.Type} {p.Lives}/{p.MaxLives} {p.Rage}/{p.MaxRage} "
                    + string.Join(",", p.Actions.Select(a => a.ActionType.Name + string.Join("", a.Values)))))
                .Concat(m.PlayerCharacters.Select(c => $"hero {c.Type} {At(c)} {c.Lives} {c.Rage} {c.HasAxe} {c.HasShield} {c.State} {c.SkipTurns} "
                    + string.Join(",", c.Actions.Cast<BaseAction>().Select(a => a.GetType().Name + ":" + a.CoolDownRemains))))
                .Concat(m.AICharacters.Select(c => $"monster {c.MonsterType} {At(c)} {c.Lives} {c.SkipTurns} {c.AI.GetType().Name}"))
                .Concat(m.Objects.Select(o => $"object {o.GetType().Name} {o.ObjectType} {(o as ItemObjectModel)?.ItemType} {o.CanBePickedUp} {At(o)}")));
        }

        [Fact]
        public void SaveThenLoad_LevelWithEveryKindOfObjectAndCharacter_ComesBackTheSame()
        {
            var result = _game.Run(() =>
            {
                var state = _game.Game.GameState;
                state.Reset();
                // A new map replaces whatever the fixture loaded, so only the things placed below
                // are compared.
                var map = state.MapModel = new MapModel(14);
                // Wolf and Spirit join alive.
                state.PlayerInfo.Players.ForEach(p => p.Lives = Math.Max(p.Lives, 1));
                // Adds a hero for each player type the map lacks, so every type the player info
                // holds appears as a character.
                foreach (var info in state.PlayerInfo.Players.Where(p => map.PlayerCharacters.All(c => c.Type != p.Type)))
                    map.PlayerCharacters.Add(new PlayerCharacterModel(map, info.Type) { StandOnTile = FreeTile(map) });
                foreach (MonsterType type in Enum.GetValues(typeof(MonsterType)))
                    Monster(FreeTile(map), type).SkipTurns = 2;
                map.AICharacters.First().Lives = 2;
                foreach (ObjectType type in Enum.GetValues(typeof(ObjectType)))
                    map.Objects.Add(new ObjectModel(map) { ObjectType = type, CanBePickedUp = type == ObjectType.Axe, StandOnTile = FreeTile(map) });
                foreach (var type in new[] { ItemType.RuneOfFire, ItemType.HealingPotion })
                {
                    // Created through ItemObjectModel so Describe prints an ItemType for these
                    // objects.
                    var item = ItemObjectModel.Create(map, type);
                    item.StandOnTile = FreeTile(map);
                    map.Objects.Add(item);
                }

                map.Tiles.First().State = TileState.Warning;
                map.Tiles.Last().Type = TileType.Wall;
                foreach (var (property, value) in new[] { ("Round", 4), ("Kills", 3), ("PlayerHit", 2) })
                    Set(map, property, value);
                map.TutorialStage = 5;
                map.DeclinedPrayer = true;
                map.RewardPending = false;

                var ragnar = map.PlayerCharacters.Single(x => x.Type == PlayerCharacterType.Ragnar);
                ragnar.Lives = 1;
                ragnar.Rage = 40;
                ragnar.HasAxe = false;
                ragnar.HasShield = false;
                ragnar.State = PlayerCharacterState.Stone;
                ragnar.SkipTurns = 1;
                // Actions[1] requires Ragnar to have at least two actions.
                Set(ragnar.Actions[1], "CoolDownRemains", 3);
                Set(map.PlayerCharacters.Single(x => x.Type == PlayerCharacterType.Rolana).Actions[0], "CoolDownRemains", 2);

                state.Inventory.Capacity = 6;
                state.Inventory.Add(ItemType.HealingPotion);
                state.Inventory.Add(ItemType.OrbOfRage);
                var stats = state.GameStatistics;
                stats.Kills = 3;
                stats.RoundBonus = 20;
                stats.Level = 14;
                stats.PrayerDeclines = 1;
                stats.UsedPortalEndOfGame = true;

                // The state is described before Save. Because Reset runs and MapModel is set to
                // null before Load, the second description only matches if Load rebuilt
                // everything.
                var before = Describe(state);
                state.Save();
                state.Reset();
                state.MapModel = null;
                state.Load();
                return (before, after: Describe(state));
            });

            Assert.Equal(result.before, result.after);
        }

        [Fact]
        public void Load_SaveWithBossesInEachAIState_RestoresTheirState()
        {
            var result = _game.Run(() =>
            {
                var state = _game.Game.GameState;
                state.Reset();
                var map = new MapModel(1);
                // Boss2 and BossFinal appear twice, so one copy of each keeps its serialized
                // values and the other is edited below.
                var types = new[] { MonsterType.Boss1, MonsterType.Boss2, MonsterType.Boss2, MonsterType.BossFinal, MonsterType.BossFinal,
                    MonsterType.Lich, MonsterType.Bomber, MonsterType.Golem };
                var monsters = types.Select(x => Monster(FreeTile(map), x)).ToArray();
                var meteors = new[] { FreeTile(map), FreeTile(map) };
                foreach (var tile in meteors)
                    tile.State = TileState.Warning;

                // The map is never attached to the game state; it only goes through XML.
                var xml = map.ToXml("map");
                xml.SetAttributeValue("tutorialStage", 11);
                // Finds a monster's character element by its X and Y attributes. This works
                // because FreeTile gives every monster its own tile; Single throws on no match or
                // on several.
                Func<AICharacterModel, XElement> node = m => xml.Element("aiChars").Elements("character")
                    .Single(x => x.Attribute("X").Value == m.StandOnTile.X.ToString() && x.Attribute("Y").Value == m.StandOnTile.Y.ToString());
                // Index 2 is the second Boss2; index 1 is left as serialized.
                node(monsters[2]).SetAttributeValue("isShielded", false);
                // Index 4 is the second BossFinal, which gets a spawn state, a meteor cooldown of
                // 3 and both warning tiles.
                node(monsters[4]).SetAttributeValue("spawnState", true);
                node(monsters[4]).SetAttributeValue("meteorCooldown", 3);
                node(monsters[4]).Element("tiles").Add(meteors.Select(x => x.ToXml("tile")));
                // Indexes 5, 6 and 7 are the Lich, Bomber and Golem, each given the attribute read
                // by its own AI.
                node(monsters[5]).SetAttributeValue("skipOne", true);
                node(monsters[6]).SetAttributeValue("skip", 2);
                node(monsters[7]).SetAttributeValue("isCharging", true);

                var loaded = xml.Create<MapModel>();
                // Comparing the edited XML with a fresh save of the loaded map proves that every
                // edited attribute is read back and written out again.
                return (saved: xml.Element("aiChars").ToString(), resaved: loaded.ToXml("map").Element("aiChars").ToString(),
                    shielded: loaded.AICharacters.Where(x => x.MonsterType == MonsterType.Boss2).Select(x => ((VikingTales.Common.Model.AI.Boss2AI)x.AI).IsShielded).ToArray(),
                    loaded.TutorialStage);
            });

            Assert.Equal(result.saved, result.resaved);
            // The unedited Boss2 comes back shielded and the edited one comes back unshielded, in
            // list order.
            Assert.Equal(new[] { true, false }, result.shielded);
            // A game saved at tutorial stage 11 resumes at stage 10.
            Assert.Equal(10, result.TutorialStage);
        }
    }
}
