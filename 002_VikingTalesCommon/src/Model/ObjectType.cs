/*
 * Kinds of map object, such as bombs, open and closed barrels, weapons, projectiles, cages, the
 * boss egg and the end-of-game portal.
 */
namespace VikingTales.Common.Model
{
    enum ObjectType
    {
        Bomb,
        BarrelOpen,
        BarrelClosed,
        Axe,
        Item,
        Shield,
        Chest,
        Dagger,
        Thunderstone,
        LichProjectile,
        RolanaCage,
        BrokenCage,
        BossEgg,
        Boss2Projectile,
        PortalEndOfGame
    }
}
