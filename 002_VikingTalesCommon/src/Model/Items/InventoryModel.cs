/*
 * Holds the items the player carries, limited by Capacity, and saves them as a "capacity"
 * attribute plus an "items" list. UseItem applies an item for the active player character. Items
 * with an immediate effect are applied and, when they succeed, removed here. Items that need a
 * target instead return a new IAction with Self set and stay in the list. The out flag advance
 * starts true and is cleared by the cases listed below.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using VikingTales.Common.Common;
using VikingTales.Common.Controls;
using VikingTales.Common.Localization;
using VikingTales.Common.Model.Actions;
using VikingTales.Common.Model.Characters;
using VikingTales.Common.Model.Actions.ItemAction;

namespace VikingTales.Common.Model.Items
{
    class InventoryModel : IXmlPersistent
    {
        public InventoryModel()
        {
            Items = new List<Item>();
            Capacity = 3;
        }

        public List<Item> Items { get; private set; }

        public bool Add(ItemType itemType, bool ignoreCapacity = false)
        {
            // A Capacity of zero or less means no limit, and ignoreCapacity bypasses the check:
            // with Capacity 3 and three items, a plain Add returns false and sets ErrorMessage.
            if (!ignoreCapacity && (Items.Count >= Capacity && Capacity > 0))
            {
                ErrorMessage = LocalResources.Inventory_InventoryIsFull;
                return false;
            }
            Items.Add(new Item { Type = itemType });
            return true;
        }

        public void Remove(ItemType itemType)
        {
            // Removes just one item of that type even when several are held; First throws
            // InvalidOperationException when none matches.
            Items.Remove(Items.First(x => x.Type == itemType));
        }

        public void LoadFromNode(XElement xml)
        {
            // Replaces the list rather than adding to it.
            Items = xml.Element("items").Elements("item").Select(x => new Item().Load(x)).ToList();
            // A save without the attribute loads with capacity 4, while a new inventory starts at
            // 3.
            Capacity = xml.GetAttributeValue("capacity", 4);
        }

        public void SaveToNode(XElement xml)
        {
            xml.Add(new XAttribute("capacity", Capacity), new XElement("items", Items.Select(x => x.ToXml("item"))));
        }

        public int Capacity { get; set; }
        public String ErrorMessage { get; private set; }

        public IAction UseItem(Item item, out bool advance)
        {
            advance = true;

            // When the active character is not a player character, nothing happens: null is
            // returned and advance stays true.
            PlayerCharacterModel playerChar = Game1.Instance.GameState.MapModel.ActiveCharacter as PlayerCharacterModel;
            if (playerChar == null)
            {
                return null;
            }

            switch (item.Type)
            {
                case ItemType.HealingPotion:
                    {
                        // Using the potion at full lives is refused with a notice and advance
                        // false; the potion is left in the list.
                        if (playerChar.PlayerCharInfo.MaxLives == playerChar.Lives)
                        {
                            advance = false;
                            Notification.Show(LocalResources.Text_LivesAreAtMaximum);
                            return null;
                        }
                        playerChar.Lives += 1;
                        Game1.Instance.GameState.MapModel.InterfaceUpdatePending = true;
                        // Like every case that returns an action, this returns before the removal
                        // at the end of the method.
                        return new SelfHealAction(ItemType.HealingPotion, playerChar);
                    }
                case ItemType.RuneOfRage:
                    {
                        // At full rage the rune is refused and kept; otherwise it adds 100 rage
                        // and keeps advance true.
                        if (playerChar.PlayerCharInfo.Rage == playerChar.PlayerCharInfo.MaxRage)
                        {
                            advance = false;
                            Notification.Show(LocalResources.Text_RageIsAtMaximum);
                            return null;
                        }
                        playerChar.PlayerCharInfo.Rage += 100;
                        RuneEffectSplash.Start(null, item.Type);
                    }
                    break;
                case ItemType.RuneOfInstantRage:
                    {
                        // Unlike RuneOfRage, advance is false even when the rune works, and it
                        // adds 50 rage.
                        advance = false;
                        if (playerChar.PlayerCharInfo.Rage == playerChar.PlayerCharInfo.MaxRage)
                        {
                            Notification.Show(LocalResources.Text_RageIsAtMaximum);
                            return null;
                        }
                        playerChar.PlayerCharInfo.Rage += 50;
                        Game1.Instance.GameState.MapModel.InterfaceUpdatePending = true;
                        RuneEffectSplash.Start(null, item.Type);
                    }
                    break;
                case ItemType.RuneOfDefence:
                    // Applied with no check, so this rune is always used up.
                    playerChar.State = PlayerCharacterState.Stone;
                    RuneEffectSplash.Start(null, item.Type);
                    break;
                case ItemType.RuneOfFate:
                    {
                        advance = false;
                        // Generate is not raised here but handed to RuneEffectSplash.Start as its
                        // callback.
                        RuneEffectSplash.Start(() =>
                            {
                                Game1.Instance.RaiseGameEvent(GameEventType.Generate);
                            }, item.Type);
                    }
                    break;
                case ItemType.RuneOfHaste:
                    {
                        advance = false;
                        // Sets the extra turns to exactly 1 rather than adding to any already
                        // pending.
                        Game1.Instance.GameState.MapModel.PlayerAdditionalTurns = 1;
                        RuneEffectSplash.Start(null, item.Type);
                    }
                    break;
                case ItemType.RuneOfChange:
                    {
                        // When the map refuses the swap, the rune is kept and advance is false.
                        if (!Game1.Instance.GameState.MapModel.InterchangeEntryExit())
                        {
                            advance = false;
                            return null;
                        }
                        RuneEffectSplash.Start(null, item.Type);
                    }
                    break;
                // From here on each case returns a fresh action for the player to aim, and the
                // item stays in the list.
                case ItemType.TeleportRuneLesser:
                    return new TeleportLesserAction { Self = playerChar };
                case ItemType.TeleportToAxeRune:
                    return new TeleportToAxeAction { Self = playerChar };
                case ItemType.Dagger:
                    return new ThrowDaggerAction { Self = playerChar };
                case ItemType.Spear:
                    return new ThrowSpearAction { Self = playerChar };
                case ItemType.Bomb:
                    return new ThrowBombAction { Self = playerChar };
                case ItemType.RuneOfTeleport:
                    return new TeleportAction { Self = playerChar };
                case ItemType.RuneOfAxeReturn:
                    return new AxeReturnAction { Self = playerChar };
                case ItemType.RuneOfCrushing:
                    return new CrushingLeapAction { Self = playerChar };
                case ItemType.RuneOfFire:
                    return new FireAction { Self = playerChar };
                case ItemType.ThunderStone:
                    return new ThunderStoneAction { Self = playerChar };
                case ItemType.RuneOfSpirit:
                    return new CreateSpiritAction { Self = playerChar };
                case ItemType.RuneOfDeath:
                    return new KillAction { Self = playerChar };
                case ItemType.RuneOfPetrification:
                    return new PetrificationAction { Self = playerChar };
                case ItemType.RuneOfGravity:
                    return new GravityAction { Self = playerChar };
                case ItemType.RuneOfCreation:
                    return new CreateTileAction { Self = playerChar };
                case ItemType.RuneOfDestruction:
                    return new DestroyTileAction { Self = playerChar };
                case ItemType.Cheat:
                    return new CheatAction { Self = playerChar };
                case ItemType.ScrollPortalEndOfGame:
                    return new ScrollPortalEndOfGameAction { Self = playerChar };
                default:
                    // Any ItemType without a case throws.
                    throw new ArgumentException("item.Type");
            }
            // Reached only by the rune cases that break out of the switch after taking effect.
            Remove(item.Type);

            return null;
        }

        public bool HasItem(ItemType itemType)
        {
            return Items.Any(x => x.Type == itemType);
        }
    }
}
