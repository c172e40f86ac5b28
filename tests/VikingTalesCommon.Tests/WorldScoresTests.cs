/*
 * Tests the game's world score and report calls against a local ScoreServer. Each test instance
 * binds a listener to port 0 to get a free loopback port and points the service's ScoreServerUrl
 * there. A ScoreServer is started on that port only inside tests that want one. Dispose clears the
 * pending-scores flag and the URL and deletes the temporary reports file, so later tests in the
 * "Game" collection see no server.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using VikingTales.Common;
using VikingTales.Stubs.ScoreServer;
using Xunit;

namespace VikingTalesCommon.Tests
{
    /// <summary>
    /// World high scores and error reports through the score server stand-in on a free loopback
    /// port.
    /// </summary>
    [Collection("Game")]
    public class WorldScoresTests : IDisposable
    {
        private readonly GameFixture _game;
        private readonly int _port;
        /// <summary>
        /// GetTempFileName creates an empty file, which the ScoreServer writes reports into and
        /// SendReport_TextReachesTheServersReports reads.
        /// </summary>
        private readonly string _reports = Path.GetTempFileName();

        public WorldScoresTests(GameFixture game)
        {
            _game = game;
            // Port 0 lets the system choose a free port; the listener is stopped right away so
            // that ScoreServer can bind the same port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            _port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            _game.Service.ScoreServerUrl = "http://127.0.0.1:" + _port + "/";
            // No background send of the game's own scores while a test's server is up.
            _game.Run(() => _game.Game.UpdateScoresPending = false);
        }

        public void Dispose()
        {
            _game.Run(() => _game.Game.UpdateScoresPending = false);
            _game.Service.ScoreServerUrl = null;
            File.Delete(_reports);
        }

        [Fact]
        public void UpdateTopScore_TwoPlayersSent_ListsHoldBothRanked()
        {
            using (new ScoreServer(_port, _reports))
            {
                Assert.True(_game.Service.IsNetworkAvaible);
                string ownKey = null;
                Assert.True(_game.Run(() =>
                {
                    var game = _game.Game;
                    var persistent = game.Persistent;
                    ownKey = persistent.UniqueKey;
                    // The first send goes out under the key "other" as a second player, then the
                    // real key is put back for the game's own send.
                    persistent.UniqueKey = "other";
                    persistent.Name = "Bjorn";
                    persistent.TopScoreInfo = new ScoreInfo { Score = 500, Level = 3 };
                    persistent.TopLevelScoreInfo = new ScoreInfo { Score = 300, Level = 4 };
                    var otherSent = game.UpdateTopScore();

                    persistent.UniqueKey = ownKey;
                    persistent.Name = "Olaf";
                    persistent.TopScoreInfo = new ScoreInfo { Score = 200, Level = 6 };
                    persistent.TopLevelScoreInfo = new ScoreInfo { Score = 200, Level = 6 };
                    // Set to true so the final check proves that a successful UpdateTopScore
                    // clears it.
                    game.UpdateScoresPending = true;
                    return otherSent && game.UpdateTopScore() && !game.UpdateScoresPending;
                }));

                // A fresh Persistent loads the lists that UpdateTopScore stored after the server
                // replied.
                var saved = new Persistent();
                saved.Load();
                Func<ScoreInfo, string> row = x => x.Number + " " + x.Key + " " + x.Score + " " + x.Level;
                Assert.Equal(new[] { "1 other 500 3", "2 " + ownKey + " 200 6" }, saved.HighscoresByScores.Select(row));
                // By level, Olaf's level 6 ranks above Bjorn's level 4, although Bjorn leads by
                // score.
                Assert.Equal(new[] { "1 " + ownKey + " 200 6", "2 other 300 4" }, saved.HighscoresByLevel.Select(row));
                Assert.Equal(new[] { "1 other 500 3", "2 " + ownKey + " 200 6" }, saved.LowscoresByScores.Select(row));
                Assert.Equal(2, saved.LowscoresByLevel.Count());
                // The country was never set by the test, so this checks the value that came back
                // in the server's list.
                Assert.Equal("Olaf US", saved.HighscoresByLevel.First().Name + " " + saved.HighscoresByLevel.First().Country);
            }
        }

        [Fact]
        public void UpdateTopScore_NoServer_ReturnsFalseAndKeepsTheLists()
        {
            Assert.False(_game.Service.IsNetworkAvaible);
            var old = new[] { new ScoreInfo { Score = 7, Number = 1 } };
            Assert.True(_game.Run(() =>
            {
                var persistent = _game.Game.Persistent;
                // All four lists share one array, and the reference check below shows that a
                // failed send leaves each list untouched and keeps the pending flag set.
                persistent.HighscoresByScores = persistent.HighscoresByLevel = persistent.LowscoresByScores = persistent.LowscoresByLevel = old;
                _game.Game.UpdateScoresPending = true;
                return !_game.Game.UpdateTopScore() && _game.Game.UpdateScoresPending
                    && new[] { persistent.HighscoresByScores, persistent.HighscoresByLevel, persistent.LowscoresByScores, persistent.LowscoresByLevel }.All(x => x == old);
            }));
        }

        [Fact]
        public void SendReport_TextReachesTheServersReports()
        {
            using (new ScoreServer(_port, _reports))
            {
                _game.Run(() => _game.Game.SendReport("boom at level 3"));
                // The report can arrive after SendReport returns, so the file is polled for up to
                // 5000 ms.
                Assert.True(SpinWait.SpinUntil(() => File.ReadAllText(_reports).Contains("boom at level 3"), 5000));
            }
        }
    }
}
