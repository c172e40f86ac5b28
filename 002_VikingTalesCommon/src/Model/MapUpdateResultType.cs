/*
 * Outcomes of a map update: play goes on, or it ends in victory, defeat or game victory.
 */
namespace VikingTales.Common.Model
{
    enum MapUpdateResultType
    {
        Normal,
        Victory,
        Defeat,
        GameVictory
    }
}
