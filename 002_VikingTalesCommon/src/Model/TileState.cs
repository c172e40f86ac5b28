/*
 * Tile states; TileView shows the attack highlight on a front-layer tile in the Warning state.
 */
namespace VikingTales.Common.Model
{
    enum TileState
    {
        Normal,
        Warning
    }
}
