using System;
using System.Linq;

namespace VikingTales.Common.Model.Actions.ItemAction
{
    /// <summary>
    /// Throw thunderstone to the map.
    /// </summary>
    internal class ThunderStoneAction : BaseItemAction
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ThunderStoneAction"/> class.
        /// </summary>
        public ThunderStoneAction()
            : base(Items.ItemType.ThunderStone, true)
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
            // Looks through all characters, the thrower too, so a stone aimed at a tile with a
            // character hits whoever stands there; SingleOrDefault throws if two characters share
            // the tile.
            var character = this.MapModel.Characters.SingleOrDefault(
                    x => x.StandOnTile == tileTarget);
            var objectModel = new ObjectModel(this.MapModel)
            {
                ObjectType = ObjectType.Thunderstone,
                StandOnTile = tileTarget
            };
            // Unlike the dagger, the stone is added to the map before the throw, and the chained
            // removal takes it off once the throw ends.
            this.MapModel.Objects.Add(objectModel);
            MapEventArgs mapEvent = this.MapModel.EventArgsThrowObject(
                this.Self,
                tileTarget,
                objectModel,
                this.MapModel.EventArgsRemoveObject(objectModel, null));
            if (character != null)
            {
                mapEvent.AddChild(
                    this.MapModel.EventArgsTremble(character, null));
                // A direct hit changes the model at once by skipping one more turn, while the
                // tremble is only a visual event that plays later.
                character.SkipTurns++;
            }

            // The true flag changes how the surrounding stun is built; stun events whose source is
            // the thrower are dropped, so the thrower is never stunned by their own stone.
            ActionsCommon.StunSurroundingsArgs(tileTarget, true).
                Where(x => x.SourceCharacter != this.Self).ForEach(x => mapEvent.AddChild(x));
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
            // No line-of-sight check: any tile within 4 that is not a wall, a hole, or your own
            // tile can be targeted, so the stone can go over obstacles.
            return
                mapModel.Tiles.Where(x => x.DistanceTo(this.SelfTile) <= 4 &&
                    x != this.SelfTile &&
                    x.Type != TileType.Wall &&
                    x.Type != TileType.Hole);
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
