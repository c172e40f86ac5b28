/*
 * Kinds of map event. They cover movement, melee and thrown attacks, deaths, object throws,
 * explosions and removal, pushes and teleports, character creation and removal, ghost, wolf and
 * spirit appearances, healing and rage restore, and visual effects such as world shakes, rune
 * flashes, text popups and boss shields. The Objects region holds only RemoveObject.
 */
using VikingTales.Common.Model.AI;
using VikingTales.Common.Model.Actions;
using VikingTales.Common.Model.Characters;
using VikingTales.Common.Model.Items;

namespace VikingTales.Common.Model
{
    enum MapEventType
    {
        Empty,
        Move,
        MeleeAttack,
        Death,
        ThrowAttack,
        ThrowObject,
        ObjectExplode,
        RemoveCharacter,
        PushCharacter,
        TrembleCharacter,
        #region Objects
        RemoveObject,
        #endregion
        TeleportCharacter,
        ThrowIntoHole,
        Touch,
        ObjectLeapAppearFromTile,
        RolanStone,
        RolanDestone,
        BarrelBreak,
        CreateCharacter,
        GhostAppear,
        GhostDisappear,
        RolanaCast,
        GolemAttack,

        Heal,
        RestoreRage,

        Delay,
        MageFire,
        MeteorFall,
        WorldShake,
        WorldShakeAfterBomb,
        Hit,
        AdvanceOnTile,
        WolfAppear,
        SpiritAppear,
        CreateObject,
        TextPopup,
        RuneFlash,
        Boss2ShieldAppear,
        Boss2ShieldDisappear,
        RolanBash
    }
}
