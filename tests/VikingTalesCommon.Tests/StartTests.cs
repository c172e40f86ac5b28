/*
 * Checks the program's start and its persisted settings. The first test reads what the fixture's
 * start produced: a main menu screen, a loaded map, music on and positive display sizes. The
 * second test saves a filled Persistent, loads a fresh instance and compares the settings, the two
 * top scores and the score lists.
 */
using System.Linq;
using VikingTales.Common;
using VikingTales.Common.Screens;
using Xunit;

namespace VikingTalesCommon.Tests
{
    /// <summary>
    /// The program's start, its saved settings and the purchase check.
    /// </summary>
    [Collection("Game")]
    public class StartTests
    {
        /// <summary>
        /// Shared "Game" fixture; its start screen and game are created before these tests run.
        /// </summary>
        private readonly GameFixture _game;

        public StartTests(GameFixture game)
        {
            _game = game;
        }

        [Fact]
        public void Start_ShowsTheMainMenuWithTheSavedGameLoaded()
        {
            Assert.IsType<MainMenuScreen>(_game.StartScreen);
            Assert.NotNull(_game.Run(() => _game.Game.GameState.MapModel));
            // Runs on the game's side through _game.Run, because it reads the live game's
            // Persistent and display values.
            Assert.True(_game.Run(() => _game.Game.Persistent.IsMusicEnabled && _game.Game.DisplayWidth > 0 && _game.Game.ScreenPoint > 0));
        }

        [Fact]
        public void Persistent_SaveThenLoad_KeepsSettingsRecordsAndScoreLists()
        {
            var saved = new Persistent
            {
                Name = "Olaf", CultureCode = "ru-RU", IsMusicEnabled = false, TutorialEnabled = true, FirstRun = false,
                TopScoreInfo = new ScoreInfo { Score = 120, Level = 4, Name = "Olaf" },
                TopLevelScoreInfo = new ScoreInfo { Score = 90, Level = 6 },
                HighscoresByScores = new[] { new ScoreInfo { Score = 500, Number = 1, Key = "a", Country = "NO" }, new ScoreInfo { Score = 120, Number = 2 } },
                LowscoresByLevel = new[] { new ScoreInfo { Level = 6, Number = 9 } }
            };
            // Loading into a new instance shows that the values come from what Save wrote, not
            // from the object already in memory.
            saved.Save();

            var loaded = new Persistent();
            loaded.Load();

            // UniqueKey is never set here, so this checks that whatever key Persistent holds
            // survives the round trip.
            Assert.Equal(new object[] { "Olaf", "ru-RU", false, true, false, saved.UniqueKey },
                new object[] { loaded.Name, loaded.CultureCode, loaded.IsMusicEnabled, loaded.TutorialEnabled, loaded.FirstRun, loaded.UniqueKey });
            Assert.Equal(120, loaded.TopScoreInfo.Score);
            Assert.Equal(6, loaded.TopLevelScoreInfo.Level);
            Assert.Equal(new[] { 500, 120 }, loaded.HighscoresByScores.Select(x => x.Score));
            Assert.Equal("NO", loaded.HighscoresByScores.First().Country);
            Assert.Equal(9, loaded.LowscoresByLevel.Single().Number);
            // HighscoresByLevel was never assigned, so it must load as null rather than as an
            // empty list.
            Assert.Null(loaded.HighscoresByLevel);
        }
    }
}
