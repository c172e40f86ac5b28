/*
 * A map object, such as a bomb, tied to the MapModel it was created with and stored as X, Y, type
 * and canBePickedUp attributes. LoadFromNode reads these and places the object by looking its
 * coordinates up on that map. SaveToNode writes the same four attributes, while SkipTurn is not
 * written by either method.
 */
using System;
using System.Xml.Linq;
using static System.Extensions;

namespace VikingTales.Common.Model
{
    class ObjectModel : ObjectOnTile, IXmlPersistent
    {
        public ObjectType ObjectType { get; set; }
        public MapModel MapModel { get; private set; }
        public bool CanBePickedUp { get; set; }
        public int SkipTurn { get; set; }

        public ObjectModel(MapModel mapModel)
        {
            this.MapModel = mapModel;
        }

        public virtual void LoadFromNode(XElement xml)
        {
            // Each of the four attributes is required; a missing one throws because Value is read
            // directly.
            int x = xml.Attribute("X").Value.To<int>();
            int y = xml.Attribute("Y").Value.To<int>();
            ObjectType = xml.Attribute("type").Value.To<ObjectType>();

            CanBePickedUp = xml.Attribute("canBePickedUp").Value.To<bool>();

            // Placement uses the map given at construction, so the object must be created with the
            // map it is being loaded into.
            StandOnTile = MapModel.GetTile(x, y); 
        }

        public virtual void SaveToNode(XElement xml)
        {
            xml.Add(new XAttribute("X", StandOnTile.X), new XAttribute("Y", StandOnTile.Y),
                new XAttribute("type", ObjectType), new XAttribute("canBePickedUp", CanBePickedUp));
        }
    }
}
