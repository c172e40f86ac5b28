/*
 * Names every kind of item as one internal enum: potions, orbs, runes, weapons, a scroll and a
 * cheat entry.
 */
namespace VikingTales.Common.Model.Items
{
    /// <summary>
    /// Values run from zero in declaration order (HealingPotion 0, Cheat 28), so inserting or
    /// reordering entries shifts them.
    /// </summary>
    enum ItemType
    {
        HealingPotion,
        Heart,
        TeleportRuneLesser,
        OrbOfRage,
        OrbOfThunder,
        Spear,
        Bomb,
        RuneOfRage,
        TeleportToAxeRune,
        Dagger,
        OrbOfSwiftness,
        RuneOfInstantRage,
        RuneOfTeleport,
        RuneOfAxeReturn,
        RuneOfCrushing,
        RuneOfDefence,
        RuneOfFire,
        ThunderStone,
        RuneOfFate,
        RuneOfSpirit,
        RuneOfDeath,
        RuneOfGravity,
        RuneOfPetrification,
        RuneOfHaste,
        RuneOfChange,
        RuneOfCreation,
        RuneOfDestruction,
        ScrollPortalEndOfGame,
        Cheat,
    }
}
