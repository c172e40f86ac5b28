// Stand-in for the game's world score server (none can be reached here): keeps the players' best
// scores and the error reports it receives, on loopback. Start: dotnet run --project stubs/ScoreServer -- PORT [REPORTS_FILE]
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading;
using System.Threading.Tasks;

namespace VikingTales.Stubs.ScoreServer
{
    /// <summary>
    /// Messages are JSON posted to http://127.0.0.1:PORT/. A score request
    /// {"Key","Name","Country","TopScore":{"Score","Level"},"TopLevel":{"Score","Level"}} is answered with
    /// {"HighscoresByScores","HighscoresByLevel","LowscoresByScores","LowscoresByLevel"}: lists of rows
    /// {"Score","Level","Number","Key","Name","Country"}, Number being the rank. A report {"Report",...}
    /// is added as a line to the reports file. A GET answers that the server is up.
    /// </summary>
    public class ScoreServer : IDisposable
    {
        private const int TopCount = 10;
        private const int AroundCount = 2;
        private readonly HttpListener _listener = new HttpListener();
        private readonly Dictionary<string, Player> _players = new Dictionary<string, Player>();
        private readonly string _reportsPath;

        public ScoreServer(int port, string reportsPath)
        {
            _reportsPath = reportsPath;
            _listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            _listener.Start();
            Task.Run(_Serve);
        }

        public static void Main(string[] args)
        {
            using (new ScoreServer(int.Parse(args[0]), args.Length > 1 ? args[1] : "reports.txt"))
            {
                Console.WriteLine("Score server stand-in on http://127.0.0.1:" + args[0] + "/");
                Thread.Sleep(Timeout.Infinite);
            }
        }

        /// <summary>
        /// One message at a time, so the players need no lock.
        /// </summary>
        private async Task _Serve()
        {
            while (_listener.IsListening)
            {
                var context = await _listener.GetContextAsync();
                var answer = "Score server stand-in";
                try
                {
                    if (context.Request.HttpMethod == "POST")
                        answer = _Answer(new StreamReader(context.Request.InputStream).ReadToEnd());
                }
                catch (Exception e)
                {
                    context.Response.StatusCode = 400;
                    answer = e.Message;
                }
                var bytes = Encoding.UTF8.GetBytes(answer);
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        private string _Answer(string body)
        {
            var message = JsonNode.Parse(body);
            if (message["Report"] != null)
            {
                File.AppendAllText(_reportsPath, message.ToJsonString() + Environment.NewLine);
                return "ok";
            }

            var key = (string)message["Key"];
            int score = (int)message["TopScore"]["Score"], level = (int)message["TopLevel"]["Level"];
            Player player;
            if (!_players.TryGetValue(key, out player) && (score > 0 || level > 0))
                _players[key] = player = new Player { Key = key };
            if (player != null)
            {
                player.Name = (string)message["Name"];
                player.Country = (string)message["Country"];
                if (score > player.Score)
                {
                    player.Score = score;
                    player.ScoreLevel = (int)message["TopScore"]["Level"];
                }
                if (level > player.Level)
                {
                    player.Level = level;
                    player.LevelScore = (int)message["TopLevel"]["Score"];
                }
            }

            var byScore = _Ranked(_players.Values.Select(x => x.Row(x.Score, x.ScoreLevel)), "Score", "Level");
            var byLevel = _Ranked(_players.Values.Select(x => x.Row(x.LevelScore, x.Level)), "Level", "Score");
            return JsonSerializer.Serialize(new
            {
                HighscoresByScores = byScore.Take(TopCount),
                HighscoresByLevel = byLevel.Take(TopCount),
                LowscoresByScores = _Around(byScore, key),
                LowscoresByLevel = _Around(byLevel, key)
            });
        }

        private static List<JsonObject> _Ranked(IEnumerable<JsonObject> rows, string first, string second)
        {
            var ranked = rows.OrderByDescending(x => (int)x[first]).ThenByDescending(x => (int)x[second]).ToList();
            for (var i = 0; i < ranked.Count; i++)
                ranked[i]["Number"] = i + 1;
            return ranked;
        }

        /// <summary>
        /// The sender's row with the rows just above and below it; none if the sender has no score.
        /// </summary>
        private static IEnumerable<JsonObject> _Around(List<JsonObject> ranked, string key)
        {
            var index = ranked.FindIndex(x => (string)x["Key"] == key);
            return index < 0 ? new List<JsonObject>() : ranked.Skip(Math.Max(0, index - AroundCount)).Take(2 * AroundCount + 1);
        }

        public void Dispose()
        {
            _listener.Close();
        }

        private class Player
        {
            public string Key, Name, Country;
            public int Score, ScoreLevel, Level, LevelScore;

            public JsonObject Row(int score, int level)
            {
                return new JsonObject { ["Score"] = score, ["Level"] = level, ["Key"] = Key, ["Name"] = Name, ["Country"] = Country };
            }
        }
    }
}
