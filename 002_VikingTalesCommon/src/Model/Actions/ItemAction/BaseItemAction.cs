/*
 * Base for actions that spend an inventory item. The action's name is its ItemType. The sealed
 * PerformInternal shows a rune flash for item types whose name contains "Rune", then runs the
 * subclass's PerformInternall. It removes the item from the game state's inventory only when that
 * call returns an event.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using VikingTales.Common.Model;
using VikingTales.Common.Model.Items;
using Microsoft.Xna.Framework;

namespace VikingTales.Common.Model.Actions.ItemAction
{
    abstract class BaseItemAction : BaseAction
    {
        public ItemType ItemType { get; private set; }

        protected BaseItemAction(ItemType itemType, bool doNotAdvanceState = false)
            : base(0, 0, true, doNotAdvanceState)
        {
            ItemType = itemType;
        }

        public override string Name
        {
            get { return ItemType.ToString(); }
        }

        protected sealed override MapEventArgs PerformInternal(TileModel tileTarget)
        {
            if (ItemType.ToString().Contains("Rune"))
            {
                Game1.Instance.ScreenManager.ShowRuneFlash();
            }
            
            MapEventArgs eventArgs = PerformInternall(tileTarget);
            // A null result means the action did nothing, so the item is kept.
            if (eventArgs != null)
                Game1.Instance.GameState.Inventory.Remove(ItemType);
            return eventArgs;
        }


        protected abstract MapEventArgs PerformInternall(TileModel tileTarget);

    }
}
