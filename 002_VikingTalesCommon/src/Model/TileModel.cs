/*
 * Represents one map cell with coordinates, type and state, and answers spatial queries by passing
 * them to its MapModel. Occupants are not stored on the tile. Instead the occupant properties
 * search the map's lists for an entry whose StandOnTile is this tile, locking the list in three of
 * the four cases. Equality compares coordinates only. Coordinates, type and state are saved and
 * loaded as XML attributes.
 */
using VikingTales.Common.Model.Characters;

using System.Linq;
using System.Xml.Linq;
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace VikingTales.Common.Model
{
  internal class TileModel : IXmlPersistent
  {
    public int X { get; set; }
    public int Y { get; set; }

    public TileType Type { get; set; }
    public TileState State { get; set; }

    public MapModel MapModel { get; private set; }

    public bool IsHighlighted { get; set; }

    public TileModel(MapModel mapModel)
    {
      MapModel = mapModel;
      Type = TileType.Normal;
      State = TileState.Normal;
    }

    public override bool Equals(object obj)
    {
      var tile = obj as TileModel;
      if (tile == null)
        return false;
      return X == tile.X && Y == tile.Y;
    }

    public Vector2 ToVector2()
    {
      return new Vector2(X, Y);
    }

    public List<TileModel> RouteTo(TileModel tileTo, Func<TileModel, bool> checkFunc = null)
    {
      return MapModel.GetRoute(this, tileTo, checkFunc);
    }

    /// <summary>
    /// Divides the offset by the map distance and rounds each axis to a whole step, then takes dist
    /// tiles, leaving out the start. If Distance gives 3 from (0,0) to (3,3), the step is (1,1),
    /// giving (1,1), (2,2) and (3,3). A distance of 0 gives an empty list.
    /// </summary>
    public List<TileModel> LineTo(TileModel tileTo)
    {
      var result = new List<TileModel>();
      var dist = MapModel.Distance(this, tileTo);
      var stepX = (int)Math.Round((tileTo.X - X) / (double)dist);
      var stepY = (int)Math.Round((tileTo.Y - Y) / (double)dist);
      for (int i = 1; i <= dist; ++i)
      {
        var t = MapModel.GetTile(X + stepX * i, Y + stepY * i);
        result.Add(t);
      }
      return result;
    }

    public bool IsClear
    {
      get
      {
        return Character == null
          && Object == null;
      }
    }

    public AICharacterModel AICharacter
    {
      get
      {
        lock (MapModel.AICharacters)
        {
          // SingleOrDefault throws if two AI characters stand on this tile.
          return MapModel.AICharacters.SingleOrDefault(x => x.StandOnTile == this);
        }
      }
    }

    public PlayerCharacterModel PlayerCharacter
    {
      get
      {
        lock (MapModel.PlayerCharacters)
        {
          return MapModel.PlayerCharacters.SingleOrDefault(x => x.StandOnTile == this);
        }
      }
    }

    public CharacterModel Character
    {
      get
      {
        // Unlike the other occupant lookups, this one takes no lock, and it throws if two
        // characters share the tile.
        return MapModel.Characters.SingleOrDefault(x => x.StandOnTile == this);
      }
    }

    public ObjectModel Object
    {
      get
      {
        lock (MapModel.Objects)
        {
          // FirstOrDefault returns the first match when several objects share the tile.
          return MapModel.Objects.FirstOrDefault(x => x.StandOnTile == this);
        }
      }
    }

    public IEnumerable<TileModel> InRadius(int distance)
    {
      // Tests every tile on the map, so the cost grows with map size.
      return MapModel.Tiles.Where(x => MapModel.Distance(this, x) == distance);
    }

    public IEnumerable<TileModel> InRadiusOrCloser(int distance)
    {
      return MapModel.Tiles.Where(x => MapModel.Distance(this, x) <= distance);
    }

    public int DistanceTo(TileModel tileTo)
    {
      return MapModel.Distance(this, tileTo);
    }

    public IEnumerable<TileModel> Neighbors
    {
      get
      {
        return MapModel.GetNeighbors(this, 1);
      }
    }

    public void LoadFromNode(XElement xml)
    {
      // X, Y and type are read directly with Attribute(...).Value, so a node without one of them
      // throws.
      X = xml.Attribute("X").Value.To<int>();
      Y = xml.Attribute("Y").Value.To<int>();
      Type = xml.Attribute("type").Value.To<TileType>();
      State = xml.GetAttributeValue<TileState>("state");
    }

    public void SaveToNode(XElement xml)
    {
      xml.Add(new XAttribute("X", X), new XAttribute("Y", Y), new XAttribute("type", Type), new XAttribute("state", State));
    }

    public bool IsDirty { get; set; }
  }
}
