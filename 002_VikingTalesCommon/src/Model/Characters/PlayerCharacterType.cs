/*
 * Kinds of player-side character, one value per named character.
 */
using VikingTales.Common.Localization;

namespace VikingTales.Common.Model.Characters
{
    enum PlayerCharacterType
    {
        Ragnar,
        Rolan,
        Spirit,
        Wolf,
        Rolana
    }
}
