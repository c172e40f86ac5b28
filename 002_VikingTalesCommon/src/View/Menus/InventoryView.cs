/*
 * Builds the scrollable inventory menu from an InventoryModel. Each item gets a row with its
 * image, a use action, its description and a throw-away action. Empty rows follow up to the
 * model's capacity, then Locked rows. Throwing an item away asks for confirmation, removes that
 * item type from the model and rebuilds every row. Using an item raises ItemUsed; the end-of-game
 * portal scroll first asks for confirmation. GetImageName maps each item type to its inventory
 * texture and is public and static.
 */
using System;
using VikingTales.Common.Common.Controls;
using VikingTales.Common.Model.Items;
using VikingTales.Common.Localization;

namespace VikingTales.Common.View.Menus
{
    class InventoryView : BaseScrollableMenuView
    {
        /// <summary>
        /// Raised with the chosen item; this view does not apply the item itself, which is left to
        /// subscribers.
        /// </summary>
        public event EventHandler<ItemEventArgs> ItemUsed;

        /// <summary>
        /// The margins go to the scrollable base view. The title is given as a function, so the
        /// localized string is read each time the base calls it rather than fixed here.
        /// </summary>
        public InventoryView(InventoryModel inventory, float topMargin, float bottomMargin)
            : base(topMargin, bottomMargin, () => LocalResources.Interface_INVENTORY)
        {
            _Init(inventory);
        }

        /// <summary>
        /// Rebuilds all rows from scratch. ClearItems drops the old rows and the drag container's Y
        /// is reset to 0, so the method can run again after the model changes, as the throw-away
        /// callback does.
        /// </summary>
        private void _Init(InventoryModel inventory)
        {
            ClearItems();
            ItemDragContainer.Y = 0f;

            foreach (var item in inventory.Items)
            {
                var imageName = GetImageName(item.Type);
                // The argument after the description is null. The next one is the throw-away
                // action, which opens a yes/no popup naming the item.
                AddItem(item.Name, imageName, () => _OnItemUse(item), item.Description, null, () =>
                {
                    PopupYesNo.Show(string.Format(LocalResources.PopupYesNo_ThrowAway, item.Name), () =>
                    {
                        // Removal goes through the model by item type. The view is then rebuilt
                        // from the updated model, not patched row by row.
                        inventory.Remove(item.Type);
                        _Init(inventory);
                    }, null, null);
                }, null);
            }

            // count tracks how many rows exist so far. Only the Empty-row loop raises it.
            var count = inventory.Items.Count;
            // Pads with Empty rows until count reaches the capacity. For example, 2 items and
            // capacity 4 add two Empty rows and leave count at 4. If there are as many items as
            // the capacity or more, nothing is added.
            for (var i = count; i < inventory.Capacity; i++)
            {
                AddItem(LocalResources.Menu_EMPTY, null, null, null, null, null, null);
                count++;
            }

            // Together with the check below, the list always ends with at least one Locked row.
            // Below five rows it is padded to exactly five; at five or more, one Locked row is
            // appended. Capacity 3 gives 3 rows plus 2 Locked, and capacity 6 gives 6 rows plus 1
            // Locked. count is not raised here, so the check below still sees the count after the
            // Empty rows.
            for (var i = count; i < 5; i++)
                AddItem(LocalResources.Menu_LOCKED, "interface/locked", null, null, null, null, null).TextBlock.TextColor = "a59785".ToColor();

            if (count >= 5)
                AddItem(LocalResources.Menu_LOCKED, "interface/locked", null, null, null, null, null).TextBlock.TextColor = "a59785".ToColor();
        }

        /// <summary>
        /// The portal scroll is the only type that needs confirmation. ItemUsed is raised from the
        /// popup's confirm callback, and the popup gets null for its other callbacks.
        /// </summary>
        private void _OnItemUse(Item item)
        {
            if (item.Type == ItemType.ScrollPortalEndOfGame)
            {
                PopupYesNo.Show(LocalResources.Message_UsingScrollOfPortal, () =>
                {
                    if (ItemUsed != null)
                        ItemUsed(this, new ItemEventArgs(item));
                }, null, null);
                return;
            }

            // The null check skips raising when no handler is subscribed.
            if (ItemUsed != null)
                ItemUsed(this, new ItemEventArgs(item));
        }

        /// <summary>
        /// Maps an item type to its inventory texture name. Types without a case keep the default
        /// red potion sprite, so ItemType.Bomb gives inventory/bomb_inventory while any unlisted
        /// type gives objects/potion_red2.
        /// </summary>
        public static string GetImageName(ItemType itemType)
        {
            // The fallback for every ItemType value not listed in the switch below.
            var name = "objects/potion_red2";
            switch (itemType)
            {
                case ItemType.OrbOfThunder:
                    name = "inventory/orb_of_thunder_inventory";
                    break;
                case ItemType.OrbOfRage:
                    name = "inventory/orb_of_rage_inventory";
                    break;
                case ItemType.Spear:
                    name = "inventory/spear_inventory";
                    break;
                case ItemType.TeleportRuneLesser:
                    name = "inventory/instant_teleportation_rune_inventory";
                    break;
                case ItemType.Bomb:
                    name = "inventory/bomb_inventory";
                    break;
                case ItemType.RuneOfRage:
                    name = "inventory/rune_of_rage";
                    break;
                case ItemType.TeleportToAxeRune:
                    name = "inventory/rune_of_teleport_to_axe";
                    break;
                case ItemType.Dagger:
                    name = "inventory/dagger_inventory";
                    break;
                case ItemType.HealingPotion:
                    name = "inventory/potion_red_inventory";
                    break;
                case ItemType.RuneOfAxeReturn:
                    name = "inventory/rune_of_axe_return_inventory";
                    break;
                case ItemType.RuneOfTeleport:
                    name = "inventory/rune_of_big_teleport_inventory";
                    break;
                case ItemType.RuneOfChange:
                    name = "inventory/rune_of_change_inventory";
                    break;
                case ItemType.RuneOfCreation:
                    name = "inventory/rune_of_construction_inventory";
                    break;
                case ItemType.RuneOfCrushing:
                    name = "inventory/rune_of_crushing_inventory";
                    break;
                case ItemType.RuneOfDeath:
                    name = "inventory/rune_of_death_inventory";
                    break;
                // Texture names do not always follow the enum names, for example RuneOfGravity
                // uses rune_of_fall and RuneOfPetrification uses rune_of_stunning. Several names
                // also lack the _inventory suffix, so a texture rename must be matched here.
                case ItemType.RuneOfGravity:
                    name = "inventory/rune_of_fall_inventory";
                    break;
                case ItemType.RuneOfFate:
                    name = "inventory/rune_of_fate_inventory";
                    break;
                case ItemType.RuneOfFire:
                    name = "inventory/rune_of_fire_inventory";
                    break;
                case ItemType.RuneOfDestruction:
                    name = "inventory/rune_of_fracture_inventory";
                    break;
                case ItemType.RuneOfSpirit:
                    name = "inventory/rune_of_ghost_inventory";
                    break;
                case ItemType.RuneOfHaste:
                    name = "inventory/rune_of_haste_inventory";
                    break;
                case ItemType.RuneOfInstantRage:
                    name = "inventory/rune_of_instant_rage_inventory";
                    break;
                case ItemType.RuneOfDefence:
                    name = "inventory/rune_of_protection_inventory";
                    break;
                case ItemType.RuneOfPetrification:
                    name = "inventory/rune_of_stunning_inventory";
                    break;
                case ItemType.ThunderStone:
                    name = "inventory/thunder_stone_inventory";
                    break;
                case ItemType.OrbOfSwiftness:
                    name = "inventory/orb_of_swiftness_inventory";
                    break;
                case ItemType.ScrollPortalEndOfGame:
                    name = "inventory/scroll_of_portal";
                    break;
            }
            return name;
        }
    }

    /// <summary>
    /// Carries the item passed with ItemUsed. The item is set only in the constructor, and outside
    /// code can read it but not change it.
    /// </summary>
    class ItemEventArgs : System.EventArgs
    {
        public ItemEventArgs(Item item)
        {
            Item = item;
        }

        public Item Item { get; private set; }
    }
}
