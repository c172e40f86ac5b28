/*
 * States a player character can be in: Normal or Stone.
 */
namespace VikingTales.Common.Model.Characters
{
    enum PlayerCharacterState
    {
        Normal,
        Stone
    }
}
