/*
 * Records an object's tile. Dispose is an overridable no-op.
 */
namespace VikingTales.Common.Model {
	internal class ObjectOnTile {
		public TileModel StandOnTile { get; set; }

		public virtual void Dispose() {
		}
	}
}
