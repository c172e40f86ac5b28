/*
 * Holds one score entry and converts it to and from XML attributes or JSON text. Score, level and
 * number are always written. Key, name and country are written only when they are not null, so a
 * saved node may lack them.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using System.Xml.Linq;
using VikingTales.Common.Model;

namespace VikingTales.Common
{
  internal class ScoreInfo : IXmlPersistent
  {
    public int Score { get; set; }
    public int Level { get; set; }
    public int Number { get; set; }
    public string Key { get; set; }
    public string Name { get; set; }
    public string Country { get; set; }

    public void LoadFromNode(XElement xml)
    {
      Score = xml.GetAttributeValue<int>("score");
      Level = xml.GetAttributeValue<int>("level");
      Number = xml.GetAttributeValue<int>("number");
      Key = xml.GetAttributeValue<string>("key");
      Name = xml.GetAttributeValue<string>("name");
      Country = xml.GetAttributeValue<string>("country");
    }

    public void SaveToNode(XElement xml)
    {
      xml.Add(new XAttribute("score", Score), new XAttribute("level", Level), new XAttribute("number", Number));
      if (Key != null) xml.Add(new XAttribute("key", Key));
      if (Name != null) xml.Add(new XAttribute("name", Name));
      if (Country != null) xml.Add(new XAttribute("country", Country));
    }

    public static ScoreInfo FromJson(string jsonString, bool useScoreNumber)
    {
      // Json.NET fills the settable properties whose names match the JSON fields.
      var ret =  JsonConvert.DeserializeObject<ScoreInfo>(jsonString);
      var obj = JObject.Parse(jsonString);
      return ret;
    }
  }
}
