/*
 * All item types are useable except the three orbs.
 */
namespace VikingTales.Common.Model.Items {
  internal static class ItemTypeExtension {
    public static bool IsUseable(this ItemType type) {
      return type != ItemType.OrbOfRage &&
             type != ItemType.OrbOfThunder &&
             type != ItemType.OrbOfSwiftness;
    }
  }
}
