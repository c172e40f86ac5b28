/*
 * Shared palette: two opaque yellow tints as XNA colours, plus hex colour strings for upgradeable
 * and upgraded actions.
 */
namespace VikingTales.Common
{
    using Microsoft.Xna.Framework;

    static class Colors
    {
        public static Color Yellow1 = Color.FromNonPremultiplied(255, 232, 139, 255);
        public static Color Yellow2 = Color.FromNonPremultiplied(254, 255, 234, 255);
        public static string ActionUpgradeable = "00ffff";
        public static string ActionUpgraded = "00ff00";
    }
}
