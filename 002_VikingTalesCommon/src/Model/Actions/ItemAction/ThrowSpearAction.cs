using System;
using System.Linq;
using VikingTales.Common.Controls;
using VikingTales.Common.Localization;
using VikingTales.Common.Model.Characters;

namespace VikingTales.Common.Model.Actions.ItemAction
{
    /// <summary>
    /// Throw spear action.
    /// </summary>
    internal class ThrowSpearAction : BaseItemAction
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ThrowSpearAction"/> class.
        /// </summary>
        public ThrowSpearAction()
            : base(Items.ItemType.Spear, false)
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
            // The line is made into a list once because it is searched for every AI character and
            // again for barrels.
            var targetedLine = SelfTile.LineTo(tileTarget).ToList();
            // Every AI character whose tile is on the line is collected, so one throw can kill
            // several enemies.
            AICharacterModel[] enemiesOnLine = 
                MapModel.AICharacters.Where(x => targetedLine.Contains(x.StandOnTile)).ToArray();
            // The spear becomes an item lying on the target tile that can be picked up again,
            // unlike the dagger object.
            var item = new ItemObjectModel(MapModel)
            {
                ItemType = Items.ItemType.Spear,
                StandOnTile = tileTarget
            };
            MapEventArgs mapEvent = this.MapModel.EventArgsThrowObject(
                this.Self,
                tileTarget,
                item,
                null);
            foreach (AICharacterModel enemy in enemiesOnLine)
            {
                mapEvent.AddChild(this.MapModel.EventArgsDeath(enemy, null));
            }

            // Orb of thunder
            if (Game1.Instance.Inventory.HasItem(Items.ItemType.OrbOfThunder))
            {
                Notification.Show(LocalResources.OrbWorked);
                Game1.Instance.SoundManager.PlaySound(Game1.SOUND_ORB);
                Game1.Instance.ScreenManager.ShowItemFlash();
                // The stun is centred on the target tile only, not on each tile along the line.
                ActionsCommon.StunSurroundingsArgs(tileTarget).ForEach(x => mapEvent.AddChild(x));
            }

            // Damage barrels
            foreach (TileModel barrelOnLine in
                targetedLine.Where(
                    x =>
                        x.Object != null &&
                        (x.Object.ObjectType == ObjectType.BarrelClosed ||
                        (x.Object.ObjectType == ObjectType.BarrelOpen))).ToArray())
            {
                // Every barrel on the line breaks, not just one on the target tile; the array is
                // built first so the query is not run again while events are added.
                mapEvent.AddChild(this.MapModel.EventArgsObjectAnimation(
                    barrelOnLine.Object,
                    MapEventType.BarrelBreak,
                    this.MapModel.EventArgsRemoveObject(barrelOnLine.Object, null)));
            }

            // The spear is added to the map only after all events are built, so the barrel and
            // enemy queries above never see it.
            this.MapModel.Objects.Add(item);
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
            // Only diagonal tiles up to 4 away are candidates; the same limit is checked again as
            // a distance, and the target must be floor or stairs down.
            return
                mapModel.GetDiagonalTiles(this.SelfTile, 4).Where(x => x.DistanceTo(this.SelfTile) <= 4 &&
                    x != this.SelfTile &&
                    (x.Type == TileType.Normal || x.Type == TileType.StairsDown)).
                Where(x => ActionsCommon.CanShootTargetFromTile(this.Self, x, this.SelfTile, 1)); // 1 for shortening the line,
            // because tile on which target is cant be calculatd as going throgh.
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
