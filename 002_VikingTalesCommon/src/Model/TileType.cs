/*
 * Kinds of map tile; TileView draws no ground for Hole and draws Wall and StarsUp again in the
 * front layer.
 */
namespace VikingTales.Common.Model
{
    enum TileType
    {
        Normal,
        Wall,
        StarsUp,
        StairsDown,
        Hole
    }
}
