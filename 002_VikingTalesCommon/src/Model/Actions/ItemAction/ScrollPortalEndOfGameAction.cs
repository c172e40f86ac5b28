/*
 * Turns the map's single StarsUp tile into a normal tile and places an end-of-game portal object
 * on it. It needs no target, and it plays its flash and sound directly rather than through
 * EventArgsRuneFlash.
 */
using System.Collections.Generic;
using System.Linq;
using VikingTales.Common.Model.Items;

namespace VikingTales.Common.Model.Actions.ItemAction
{
    class ScrollPortalEndOfGameAction : BaseItemAction
    {
        public ScrollPortalEndOfGameAction()
            : base(ItemType.ScrollPortalEndOfGame, false)
        {
        }
        protected override MapEventArgs PerformInternall(TileModel tileTarget)
        {
            Game1.Instance.ScreenManager.ShowItemFlash();
            Game1.Instance.SoundManager.PlaySound(Game1.SOUND_RUNE, false);

            // Single throws unless exactly one StarsUp tile exists on the map.
            var exitTile = MapModel.Tiles.Single(x => x.Type == TileType.StarsUp);
            MapModel.ChangeTile(exitTile, TileType.Normal, 0);

            var portal = new ObjectModel(Self.MapModel);
            portal.ObjectType = ObjectType.PortalEndOfGame;
            portal.StandOnTile = exitTile;
            // The portal is added to the object list before the create event is returned, so the
            // model already holds it.
            Self.MapModel.Objects.Add(portal);

            return Self.MapModel.EventArgsCreateObject(portal);
        }

        public override IEnumerable<TileModel> GetAttackableTiles(MapModel mapModel)
        {
            return Enumerable.Empty<TileModel>();
        }

        public override bool IsTargetedAction
        {
            get { return false; }
        }
    }
}
