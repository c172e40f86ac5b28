/*
 * Accumulates a run's statistics from each finished map and turns them into a score: BaseScore is
 * 10 per level plus kills plus round bonus, multiplied by the prayer and victory bonuses.
 * GetTotalScore also sets the two record flags by comparing the score against the saved personal
 * bests and the highscore lists. UpdateLocalScore stores new bests under the player's name and
 * saves them. Only the five counters are written to and read from XML; the record flags are not.
 */
using System;
using System.Linq;
using System.Xml.Linq;

namespace VikingTales.Common.Model
{
	partial class GameStatistics : IXmlPersistent
	{
		public int Kills { get; set; }

		public int RoundBonus { get; set; }

		public int Level { get; set; }

		public int PrayerDeclines { get; set; }

		public bool UsedPortalEndOfGame { get; set; }

		public bool IsNewPersonalRecord { get; private set; }

		public bool IsNewGlobalRecord { get; private set; }

		public void Update(MapModel mapModel)
		{
			// Level is overwritten with the latest map while the other counters accumulate. The
			// round bonus never goes negative: 10 monsters in round 12 adds 8, while round 25 adds
			// 0.
			Level = mapModel.Level;
			Kills += mapModel.Kills;
			RoundBonus += Math.Max(2 * mapModel.TotalMonsters - mapModel.Round, 0);
			if (mapModel.DeclinedPrayer)
			{
				PrayerDeclines ++;
			}
		}

		public int GetTotalScore()
		{
			// The product is truncated toward zero. For example, level 5, 40 kills and a round
			// bonus of 8 give a base of 98; two declines give 1.06, so 103.88 becomes 103, or 135
			// with the 1.3 portal bonus.
			var score = (int)(BaseScore * PrayerBonus * (UsedPortalEndOfGame ? VictoryBonus : 1));

			IsNewPersonalRecord = false;
            if (score > Game1.Instance.Persistent.TopScoreInfo.Score) IsNewPersonalRecord = true;
            if (Level > Game1.Instance.Persistent.TopLevelScoreInfo.Level) IsNewPersonalRecord = true;

		    IsNewGlobalRecord = false;
            // A global record is assumed when a list is missing or empty; otherwise only the first
            // entry of each list is compared.
            if (Game1.Instance.Persistent.HighscoresByScores == null || Game1.Instance.Persistent.HighscoresByScores.Count() == 0 || score > Game1.Instance.Persistent.HighscoresByScores.First().Score) IsNewGlobalRecord = true;
            if (Game1.Instance.Persistent.HighscoresByLevel == null || Game1.Instance.Persistent.HighscoresByLevel.Count() == 0 || Level > Game1.Instance.Persistent.HighscoresByLevel.First().Level) IsNewGlobalRecord = true;

            return score;
		}

		public int BaseScore
		{
			get
			{
				return 10*Level + Kills + RoundBonus;
			}
		}

		public float PrayerBonus
		{
			get
			{
				return 1 + 0.03f*PrayerDeclines;
			}
		}

		public float VictoryBonus
		{
			get
			{
				if (!UsedPortalEndOfGame)
					return 1;

				return 1.30f;
			}
		}

		public void UpdateLocalScore(string name)
		{
			Game1.Instance.Persistent.Name = name;
			// The score is computed before the bests are updated, so the record flags reflect the
			// previous bests. Score and level bests are checked separately, and only a strictly
			// higher value replaces them.
			var totalScore = GetTotalScore();
		    if (Game1.Instance.Persistent.TopScoreInfo.Score < totalScore)
		    {
		        Game1.Instance.Persistent.TopScoreInfo.Score = totalScore;
                Game1.Instance.Persistent.TopScoreInfo.Level = Level;
                Game1.Instance.Persistent.TopScoreInfo.Name = Game1.Instance.Persistent.Name;
		    }

            if (Game1.Instance.Persistent.TopLevelScoreInfo.Level < Level)
		    {
                Game1.Instance.Persistent.TopLevelScoreInfo.Score = totalScore;
                Game1.Instance.Persistent.TopLevelScoreInfo.Level = Level;
                Game1.Instance.Persistent.TopLevelScoreInfo.Name = Game1.Instance.Persistent.Name;
		    }
            Game1.Instance.Persistent.Save();
		    Game1.Instance.UpdateScoresPending = true;
		}

		public void LoadFromNode(XElement xml)
		{
			Kills = xml.GetAttributeValue<int>("kills");
			RoundBonus = xml.GetAttributeValue<int>("roundBonus");
			Level = xml.GetAttributeValue<int>("level");
			PrayerDeclines = xml.GetAttributeValue<int>("prayerDeclines");
			UsedPortalEndOfGame = xml.GetAttributeValue<bool>("usedPortalEndOfGame");
		}

		public void SaveToNode(XElement xml)
		{
			xml.Add(new XAttribute("kills", Kills), new XAttribute("roundBonus", RoundBonus), new XAttribute("level", Level),
				new XAttribute("prayerDeclines", PrayerDeclines), new XAttribute("usedPortalEndOfGame", UsedPortalEndOfGame));
		}
	}
}
