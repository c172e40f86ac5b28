using System;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Xna.Framework;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using static VikingTales.Common.Dependency.Registrar;

namespace VikingTales.Common
{
    public partial class Game1
    {
        private TimeSpan _nextNetworkCheck;
        private TimeSpan _nextScoreCheck;

        /// <summary>
        /// Every _networkCheckInterval the network is checked off the game's thread; while it is
        /// up, pending scores go to the score server, at most once per _updateScoreCheckInterval.
        /// </summary>
        private void _CheckScores(GameTime gameTime)
        {
            var now = gameTime.TotalGameTime;
            if (now >= _nextNetworkCheck)
            {
                _nextNetworkCheck = now + _networkCheckInterval;
                Task.Run(() => _isNetworkConnected = Service.IsNetworkAvaible);
            }
            if (UpdateScoresPending && _isNetworkConnected && now >= _nextScoreCheck)
            {
                _nextScoreCheck = now + _updateScoreCheckInterval;
                UpdateTopScoreAsync();
            }
        }

        /// <summary>
        /// Sends the player's best score and best level to the score server and keeps the world
        /// lists it answers with. Request: {"Key","Name","Country","TopScore","TopLevel"}; answer:
        /// {"HighscoresByScores","HighscoresByLevel","LowscoresByScores","LowscoresByLevel"}, each a
        /// list of score rows. Without an answer the old lists stay and false is returned.
        /// </summary>
        public bool UpdateTopScore()
        {
            try
            {
                var request = JsonConvert.SerializeObject(new
                {
                    Key = Persistent.UniqueKey,
                    Name = Persistent.Name,
                    Country = new RegionInfo(CultureInfo.Name).TwoLetterISORegionName,
                    TopScore = Persistent.TopScoreInfo,
                    TopLevel = Persistent.TopLevelScoreInfo
                });
                var answer = JObject.Parse(Service.SendRequestAsync(request).Result);
                Func<string, bool, ScoreInfo[]> rows = (name, byScore) =>
                    answer[name].Select(x => ScoreInfo.FromJson(x.ToString(), byScore)).ToArray();
                var highscoresByScores = rows("HighscoresByScores", true);
                var highscoresByLevel = rows("HighscoresByLevel", false);
                var lowscoresByScores = rows("LowscoresByScores", true);
                var lowscoresByLevel = rows("LowscoresByLevel", false);

                Persistent.HighscoresByScores = highscoresByScores;
                Persistent.HighscoresByLevel = highscoresByLevel;
                Persistent.LowscoresByScores = lowscoresByScores;
                Persistent.LowscoresByLevel = lowscoresByLevel;
                Persistent.Save();
                UpdateScoresPending = false;
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Sends an error report, with the saved games, to the score server; nothing waits for it.
        /// </summary>
        public void SendReport(string text)
        {
            Service.SendStringAsync(JsonConvert.SerializeObject(new { Report = text, Saves = _CreateSaveReport() }));
        }
    }
}
