/*
 * Names two kinds of character: an ordinary one and a boss.
 */
namespace VikingTales.Common.Model.Characters
{
    enum CharacterType
    {
        AICharacter,
        AIBossCharacter
    }
}
