using System;
using System.Collections.Generic;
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

        /// <summary>
        /// Writes the whole settings tree as UTF-8 XML under the file key "persistent", replacing
        /// what was stored before. SaveToNode fills the root element.
        /// </summary>
        public void Save()
        {
            var xDoc = new XDocument();
            var mainNode = new XElement("persistent");
            xDoc.Add(mainNode);
            SaveToNode(mainNode);
            var bin = Encoding.UTF8.GetBytes(xDoc.ToString());
            Registrar.Service.SaveFile("persistent", bin);
        }

        public void SaveToNode(XElement xml)
        {
            throw new NotImplementedException();
        }

        public void LoadFromNode(XElement xml)
        {
            throw new NotImplementedException();
        }

        public void Load()
        {
            var bin = Registrar.Service.LoadFile("persistent");
            // A missing or empty file leaves every property at its current value, so a first run
            // keeps the defaults.
            if (bin == null || bin.Length == 0)
            {
                return;
            }
            // Decodes with UTF-8 to match the encoding Save uses.
            var xml = Encoding.UTF8.GetString(bin, 0, bin.Length);
            var xDoc = XDocument.Parse(xml);
            var mainNode = xDoc.Element("persistent");

            LoadFromNode(mainNode);
        }
    }
}
