/*
 * Pairs an item, exposed as Tile, with a priority; both are set once and then only read.
 */
namespace VikingTales.Common.Model
{
    class PriorityItem<TPriority, TItem>
    {
        public PriorityItem(TPriority priority, TItem tile)
        {
            Priority = priority;
            Tile = tile;
        }

        public TPriority Priority { get; private set; }
        public TItem Tile { get; private set; }
    }
}
