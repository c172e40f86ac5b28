/*
 * Abstract base for a character standing on a map tile: it keeps its map, whether it is alive and
 * how many turns it must skip. It saves and loads its tile coordinates and skip count as XML
 * attributes. Subclasses decide which tiles are walkable and may override the turn update.
 */
using System;
using System.Xml.Linq;

namespace VikingTales.Common.Model.Characters
{
  internal abstract class CharacterModel : ObjectOnTile, IXmlPersistent
  {
    public abstract bool CanStepOnTile(TileModel tile);

    public bool IsAlive { get; set; }

    public MapModel MapModel { get; private set; }

    public int SkipTurns { get; set; }

    public CharacterModel(MapModel mapModel)
    {
      MapModel = mapModel;
      IsAlive = true;
    }

    /// <summary>
    /// By default a turn produces no map event and returns null.
    /// </summary>
    public virtual MapEventArgs UpdateState()
    {
      return null;
    }

    public virtual void LoadFromNode(XElement xml)
    {
      var x = xml.Attribute("X").Value.To<int>();
      var y = xml.Attribute("Y").Value.To<int>();
      // The tile is looked up in the map passed to the constructor, so the map's tiles are needed
      // before this runs.
      StandOnTile = MapModel.GetTile(x, y);
      SkipTurns = xml.GetAttributeValue<int>("skipTurns");
    }

    public virtual void SaveToNode(XElement xml)
    {
      xml.Add(new XAttribute("X", StandOnTile.X), new XAttribute("Y", StandOnTile.Y), new XAttribute("skipTurns", SkipTurns));
    }

    public virtual bool CanAct
    {
      get
      {
        return true;
      }
    }
  }
}
