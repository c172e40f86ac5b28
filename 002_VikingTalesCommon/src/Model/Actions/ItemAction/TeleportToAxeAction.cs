/*
 * Teleports the caster onto the tile of the first axe object on the map, with no target chosen. If
 * there is no axe, or a character stands on its tile, it shows a notification and returns null
 * instead of an event.
 */
using System.Collections.Generic;
using System.Linq;
using VikingTales.Common.Controls;
using VikingTales.Common.Localization;
using VikingTales.Common.Model.Items;

namespace VikingTales.Common.Model.Actions.ItemAction
{
    class TeleportToAxeAction : BaseItemAction
    {

        public TeleportToAxeAction()
            : base(ItemType.TeleportToAxeRune, false)
        {
        }

        protected override MapEventArgs PerformInternall(TileModel tileTarget)
        {
            var axeObject = MapModel.Objects.FirstOrDefault(x => x.ObjectType == ObjectType.Axe);
            if (axeObject == null)
            {
                Notification.Show(LocalResources.Message_TeleportToAxe_NOAXE);
                // Callers receive null here and must treat it as no event.
                return null;
            }

            // Only a character blocks the move; other objects on the axe tile are not checked.
            var characterOnTile = axeObject.StandOnTile.Character;
            if (characterOnTile != null)
            {
                Notification.Show(LocalResources.Message_TeleportToAxe_TileOccupied);
                return null;
            }

            return MapModel.EventArgsRuneFlash(ItemType.TeleportToAxeRune,
                MapModel.EventArgsTeleportCharacter(Self, axeObject.StandOnTile));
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
