/*
 * Casts a line of fire from the caster toward a chosen tile. GetAttackableTiles offers non-hole
 * tiles from the map's diagonal set within 4. PerformInternall walks four tiles along that
 * direction, kills any AI character and takes a life from any non-stone player on them, and wraps
 * all of it in a rune-flash event.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using VikingTales.Common.Model.Characters;
using VikingTales.Common.Model.Items;
using System.Linq;

namespace VikingTales.Common.Model.Actions.ItemAction
{
    class FireAction : BaseItemAction
    {
        public FireAction()
            : base(ItemType.RuneOfFire, false)
        {
        }
        protected override MapEventArgs PerformInternall(TileModel tileTarget)
        {
            // The target is never SelfTile (GetAttackableTiles excludes it), so the distance that
            // step is divided by is never zero.
            var step = tileTarget.ToVector2() - SelfTile.ToVector2();
            // For example, from (2,2) to (4,4) the difference is (2,2); if Distance gives 2, step
            // becomes (1,1).
            step /= MapModel.Distance(SelfTile, tileTarget);

            var hitTiles = new List<TileModel>();
            // step is one tile along the target's line, so i = 1..4 visits the next four tiles in
            // line.
            for (int i = 1; i <= 4; i++)
            {
                var position = SelfTile.ToVector2() + step * i;
                var tileHit =
                    MapModel.GetTile((int)System.Math.Round(position.X), (int)System.Math.Round(position.Y));
                hitTiles.Add(tileHit);
            }

            // Null lookups are dropped here. A hole drops only itself, so tiles beyond it in line
            // still burn.
            hitTiles = hitTiles
                .Where(x => x != null && x.DistanceTo(SelfTile) <= 4 && x.Type != TileType.Hole)
                .ToList();
            // The event's target becomes the surviving tile with the highest i, not the tile that
            // was clicked.
            tileTarget = hitTiles.Last();

            var args = new MapEventArgs { SourceCharacter = Self, TargetTile = tileTarget, Type = MapEventType.MageFire };

            foreach (var tile in hitTiles)
            {

                // SingleOrDefault assumes at most one AI and one player per tile, and throws if
                // two share a tile.
                var ai = MapModel.AICharacters.SingleOrDefault(x => x.StandOnTile == tile);
                var player = MapModel.PlayerCharacters.SingleOrDefault(x => x.StandOnTile == tile);                

                if (ai != null)
                    args.AddChild(MapModel.EventArgsDeath(ai));

                if (player != null 
                    && player.State != PlayerCharacterState.Stone)
                {
                    // When this returns null, nothing is added for that player.
                    var playerDeath = MapModel.EventArgsDecreasePlayerLives(player);
                    if(playerDeath != null)
                        args.AddChild(playerDeath);
                }
            }

            return MapModel.EventArgsRuneFlash(ItemType.RuneOfFire, args);
        }

        public override IEnumerable<TileModel> GetAttackableTiles(MapModel mapModel)
        {
            return mapModel.GetDiagonalTiles(SelfTile, 4)
                .Where(x => x != SelfTile && x.Type != TileType.Hole);
        }

        public override bool IsTargetedAction
        {
            get { return true; }
        }
    }
}
