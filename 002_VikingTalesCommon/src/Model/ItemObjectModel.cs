using System;
using System.Xml.Linq;
using VikingTales.Common.Model.Items;

namespace VikingTales.Common.Model
{
    /// <summary>
    /// Class for item objects on the battlemap.
    /// </summary>
    internal class ItemObjectModel : ObjectModel
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ItemObjectModel"/> class.
        /// </summary>
        /// <param name="mapModel">Actual map.</param>
        public ItemObjectModel(MapModel mapModel)
            : base(mapModel)
        {
            // Every item object on the map can be picked up, and its ObjectType is fixed to Item
            // so the base class handles it as an item.
            this.CanBePickedUp = true;
            this.ObjectType = ObjectType.Item;
        }
        #endregion

        #region Public properties

        /// <summary>
        /// Gets or sets the type of item.
        /// </summary>
        /// <value>
        /// The type of item.
        /// </value>
        public ItemType ItemType { get; set; }
        #endregion

        #region Public methods

        /// <summary>
        /// Saves to node.
        /// </summary>
        /// <param name="xml">The XML.</param>
        public override void SaveToNode(XElement xml)
        {
            base.SaveToNode(xml);
            // The item type is written as its enum name next to the base object attributes, and
            // LoadFromNode reads it back by the same name.
            xml.Add(new XAttribute("itemType", this.ItemType));
        }

        /// <summary>
        /// Loads from node.
        /// </summary>
        /// <param name="xml">The XML.</param>
        public override void LoadFromNode(XElement xml)
        {
            base.LoadFromNode(xml);
            // The base attributes must load first; a node with no itemType attribute throws here
            // because Attribute returns null.
            this.ItemType = xml.Attribute("itemType").Value.To<ItemType>();
        }

        /// <summary>
        /// Creates an item object of the given type.
        /// </summary>
        /// <param name="mapModel">The map model.</param>
        /// <param name="itemType">The type of item.</param>
        /// <returns>Created object.</returns>
        public static ItemObjectModel Create(MapModel mapModel, ItemType itemType)
        {
            // Creates an item with no tile set; the caller must set StandOnTile.
            return new ItemObjectModel(mapModel)
            {
                ItemType = itemType
            };
        }
        #endregion
    }
}
