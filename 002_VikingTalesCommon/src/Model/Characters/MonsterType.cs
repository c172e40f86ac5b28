/*
 * Kinds of monster, including three boss values and the golem.
 */
namespace VikingTales.Common.Model.Characters
{
    enum MonsterType
    {
        Melee,
        Archer,
        Bomber,
        Mage,
        Lich,
        Ghost,
        Boss1,
        Golem,
        BossFinal,
        Boss2      
    }
}
