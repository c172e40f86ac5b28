/*
 * Holds the saved settings and score records and stores them as XML in a file named "persistent"
 * through Registrar.Service. Save creates a persistent root element, fills it with SaveToNode and
 * writes the text as UTF-8 bytes. Load reads those bytes and returns without changes if the file
 * is missing or empty. Otherwise it parses the text and applies it with LoadFromNode. A null name
 * or score list is left out when saving, and a missing attribute or element leaves the current
 * value on loading.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using Microsoft.Xna.Framework;
using VikingTales.Common.Dependency;
using VikingTales.Common.Model;

namespace VikingTales.Common
{
    partial class Persistent : IXmlPersistent
    {
        #region Game

        public ScoreInfo TopScoreInfo { get; set; }

        public ScoreInfo TopLevelScoreInfo { get; set; }

        public IEnumerable<ScoreInfo> HighscoresByScores { get; set; }

        public IEnumerable<ScoreInfo> HighscoresByLevel { get; set; }

        public IEnumerable<ScoreInfo> LowscoresByScores { get; set; }

        public IEnumerable<ScoreInfo> LowscoresByLevel { get; set; }

        #endregion

        #region CorePersistent

        public string Name { get; set; }
        public string CultureCode { get; set; }
        public bool IsMusicEnabled { get; set; }
        public String UniqueKey { get; set; }
        public bool TutorialEnabled { get; set; }

        public bool FirstRun { get; set; }

        public bool IsBought { get; set; }

        #endregion

        public void Save()
        {
            var xDoc = new XDocument();
            var mainNode = new XElement("persistent");
            xDoc.Add(mainNode);
            SaveToNode(mainNode);
            // XDocument.ToString writes the XML text without a declaration; Load reads it back
            // with UTF-8.
            var bin = Encoding.UTF8.GetBytes(xDoc.ToString());
            Registrar.Service.SaveFile("persistent", bin);
        }

        /// <summary>
        /// First-run settings: music on, a new player key and empty score records.
        /// </summary>
        public Persistent()
        {
            CultureCode = "en-US";
            IsMusicEnabled = true;
            // The "N" format gives 32 hex digits with no hyphens.
            UniqueKey = Guid.NewGuid().ToString("N");
            FirstRun = true;
            TopScoreInfo = new ScoreInfo();
            TopLevelScoreInfo = new ScoreInfo();
        }

        public void SaveToNode(XElement xml)
        {
            // A null list yields a null element, which XElement.Add skips, so no element is
            // written for it.
            Func<string, IEnumerable<ScoreInfo>, XElement> scores = (name, list) =>
                list == null ? null : new XElement(name, list.Select(x => x.ToXml("score")));
            // TopScoreInfo and TopLevelScoreInfo are always written, so they must be non-null; the
            // constructor sets both.
            xml.Add(Name == null ? null : new XAttribute("name", Name),
                new XAttribute("cultureCode", CultureCode), new XAttribute("isMusicEnabled", IsMusicEnabled),
                new XAttribute("uniqueKey", UniqueKey), new XAttribute("tutorialEnabled", TutorialEnabled),
                new XAttribute("firstRun", FirstRun), new XAttribute("isBought", IsBought),
                TopScoreInfo.ToXml("topScore"), TopLevelScoreInfo.ToXml("topLevelScore"),
                scores("highscoresByScores", HighscoresByScores), scores("highscoresByLevel", HighscoresByLevel),
                scores("lowscoresByScores", LowscoresByScores), scores("lowscoresByLevel", LowscoresByLevel));
        }

        /// <summary>
        /// What the node does not hold keeps its current value.
        /// </summary>
        public void LoadFromNode(XElement xml)
        {
            // If the element is present, the list is replaced by a new array, which is empty when
            // the element has no score children.
            Func<string, IEnumerable<ScoreInfo>, IEnumerable<ScoreInfo>> scores = (name, list) =>
                xml.Element(name) == null ? list : xml.Element(name).Elements("score").Select(x => new ScoreInfo().Load(x)).ToArray();
            Name = xml.GetAttributeValue("name", Name);
            CultureCode = xml.GetAttributeValue("cultureCode", CultureCode);
            IsMusicEnabled = xml.GetAttributeValue("isMusicEnabled", IsMusicEnabled);
            UniqueKey = xml.GetAttributeValue("uniqueKey", UniqueKey);
            TutorialEnabled = xml.GetAttributeValue("tutorialEnabled", TutorialEnabled);
            FirstRun = xml.GetAttributeValue("firstRun", FirstRun);
            IsBought = xml.GetAttributeValue("isBought", IsBought);
            // A missing element keeps the current record, so the constructor's empty ScoreInfo
            // survives a file that never stored one.
            TopScoreInfo = xml.Element("topScore") == null ? TopScoreInfo : new ScoreInfo().Load(xml.Element("topScore"));
            TopLevelScoreInfo = xml.Element("topLevelScore") == null ? TopLevelScoreInfo : new ScoreInfo().Load(xml.Element("topLevelScore"));
            HighscoresByScores = scores("highscoresByScores", HighscoresByScores);
            HighscoresByLevel = scores("highscoresByLevel", HighscoresByLevel);
            LowscoresByScores = scores("lowscoresByScores", LowscoresByScores);
            LowscoresByLevel = scores("lowscoresByLevel", LowscoresByLevel);
        }

        public void Load()
        {
            var bin = Registrar.Service.LoadFile("persistent");
            // With no saved data, the constructor's first-run defaults stay in effect.
            if (bin == null || bin.Length == 0)
            {
                return;
            }
            var xml = Encoding.UTF8.GetString(bin, 0, bin.Length);
            var xDoc = XDocument.Parse(xml);
            var mainNode = xDoc.Element("persistent");

            LoadFromNode(mainNode);
        }
    }
}
