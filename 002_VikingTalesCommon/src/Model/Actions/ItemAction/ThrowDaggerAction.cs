using System;
using System.Linq;
using VikingTales.Common.Controls;
using VikingTales.Common.Localization;
using VikingTales.Common.Model.Characters;

namespace VikingTales.Common.Model.Actions.ItemAction
{
    /// <summary>
    /// Throw red dagger.
    /// </summary>
    internal class ThrowDaggerAction : BaseItemAction
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ThrowDaggerAction"/> class.
        /// </summary>
        public ThrowDaggerAction()
            : base(Items.ItemType.Dagger, true)
        {
        }

        #endregion

        #region Protected methods

        /// <summary>
        /// Check if this character can throw on target tile and generates event to process.
        /// </summary>
        /// <param name="tileTarget">Tile.</param>
        /// <returns>Consumedd/unsucessful map event args.</returns>
        protected override MapEventArgs PerformInternall(TileModel tileTarget)
        {
            // SingleOrDefault throws if two AI characters stand on the target tile, so at most one
            // enemy per tile is assumed; a null result means the dagger hits nothing.
            AICharacterModel enemyOnTarget = MapModel.AICharacters.SingleOrDefault(x => x.StandOnTile == tileTarget);
            // The dagger object is built only to drive the throw animation and is never added to
            // MapModel.Objects, so nothing is left lying on the map afterwards.
            var objectModel = new ObjectModel(this.MapModel)
            {
                ObjectType = ObjectType.Dagger,
                StandOnTile = tileTarget
            };
            MapEventArgs mapEvent = this.MapModel.EventArgsThrowObject(
                this.Self,
                tileTarget,
                objectModel,
                null);
            // Removing the dagger object is chained right after the throw, so it disappears once
            // it lands and before any death event runs.
            mapEvent.NextArgs = this.MapModel.EventArgsRemoveObject(objectModel, null);

            if (enemyOnTarget != null)
            {
                // The death is chained after the removal rather than added as a child, so only the
                // enemy on the target tile dies; enemies on tiles the dagger passes over are
                // untouched.
                mapEvent.NextArgs.NextArgs = this.MapModel.EventArgsDeath(enemyOnTarget, null);
            }

            // Orb of thunder
            if (Game1.Instance.Inventory.HasItem(Items.ItemType.OrbOfThunder))
            {
                // The orb is a passive item: it only has to be in the inventory, and it adds a
                // stun to every dagger throw.
                Notification.Show(LocalResources.OrbWorked);
                Game1.Instance.SoundManager.PlaySound(Game1.SOUND_ORB);
                Game1.Instance.ScreenManager.ShowItemFlash();
                // The stun events are children of the throw event, so they go with the throw
                // rather than waiting for the death chain.
                ActionsCommon.StunSurroundingsArgs(tileTarget).ForEach(x => mapEvent.AddChild(x));
            }

            // Barrels
            if (tileTarget.Object != null)
            {
                // Only open or closed barrels on the target tile break; any other object there is
                // left as it is.
                if ((tileTarget.Object.ObjectType == ObjectType.BarrelClosed) ||
                    (tileTarget.Object.ObjectType == ObjectType.BarrelOpen))
                {
                    mapEvent.AddChild(this.MapModel.EventArgsObjectAnimation(
                        tileTarget.Object,
                        MapEventType.BarrelBreak,
                        this.MapModel.EventArgsRemoveObject(tileTarget.Object, null)));
                }
            }

            return mapEvent;
        }
        #endregion

        #region Public methods

        /// <summary>
        /// Get enumerable list of tiles on which we can target.
        /// </summary>
        /// <param name="mapModel">Actual map.</param>
        /// <returns>Enumerable list of tiles on which you can hit target.</returns>
        public override System.Collections.Generic.IEnumerable<TileModel> GetAttackableTiles(
            MapModel mapModel)
        {
            // The target must be within distance 3, not your own tile, a floor or stairs-down
            // tile, and reachable by a clear shot; shortening 0 means the target tile itself
            // counts when checking the line.
            return
                mapModel.Tiles.Where(x => x.DistanceTo(this.SelfTile) <= 3 && 
                    x != this.SelfTile && 
                    (x.Type == TileType.Normal || x.Type == TileType.StairsDown)).
                Where(x => ActionsCommon.CanShootTargetFromTile(this.Self, x, this.SelfTile, 0));
        }
        #endregion

        #region Public properties

        /// <summary>
        /// Gets a value indicating whether this instance is targeted action.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is targeted action; otherwise, <c>false</c>.
        /// </value>
        public override bool IsTargetedAction
        {
            get
            {
                return true;
            }
        }
        #endregion
    }
}
