/*
 * Phases of a map: whose turn it is, or how play on it has ended.
 */
namespace VikingTales.Common.Model
{
    enum MapState
    {
        PlayerTurn,
        AITurn,
        ObjectsTurn,
        Victory,
        Defeat,
        StateTurn,
        GameVictory
    }
}
