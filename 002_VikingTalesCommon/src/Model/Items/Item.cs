/*
 * An item identified only by its ItemType. The type is saved to and loaded from an XML "type"
 * attribute, and the display name and description are looked up in localized resources using that
 * type.
 */
using static System.Extensions;
using System.Xml.Linq;

namespace VikingTales.Common.Model.Items {
  internal class Item : IXmlPersistent {
    public ItemType Type {
      get;
      set;
    }

    public void SaveToNode(XElement xml) {
      xml.Add(new XAttribute("type", Type));
    }

    public void LoadFromNode(XElement xml) {
      // Throws if the "type" attribute is missing.
      Type = xml.Attribute("type").Value.To<ItemType>();
    }

    public string Name {
      get {
        var name = Localization.LocalResources.ResourceManager.GetString("ItemName_" + Type, Game1.Instance.CultureInfo);
        // Falls back to the enum name when no localized name exists.
        return name ?? Type.ToString();
      }
    }

    public string Description {
      get {
        // May be null when no localized description exists for the type.
        return Localization.LocalResources.ResourceManager.GetString("ItemDesc_" + Type, Game1.Instance.CultureInfo);
      }
    }
  }
}
