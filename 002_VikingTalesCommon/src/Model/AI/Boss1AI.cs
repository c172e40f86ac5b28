/*
 * Drives the first boss, which walks toward a tile from which it can lob eggs beside a hero, then
 * throws up to two eggs and steps away. MakeMoveInternal uses _CanThrow to build throwing tiles
 * for each hero and lets GetTargetWithRouteToPosition pick a target and route. It returns map
 * events linked through NextArgs. When hit with a hero within two tiles, the boss teleports as far
 * from the heroes as it can.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VikingTales.Common.Model.Characters;

namespace VikingTales.Common.Model.AI
{
    internal class Boss1AI : BaseAI
    {
        /// <summary>
        /// A throw must land two or three tiles away on a clear Normal or StairsDown tile. For
        /// example, distance 1 or 4 fails, and a throw onto the boss's own tile fails early.
        /// </summary>
        bool _CanThrow(TileModel tileFrom, TileModel tileTo)
        {
            if (tileFrom == tileTo)
            {
                return false;
            }

            var distanceOk = MapModel.Distance(tileFrom, tileTo) > 1 && MapModel.Distance(tileFrom, tileTo) <= 3;

            var destinationOk = tileTo.IsClear && (tileTo.Type == TileType.Normal || tileTo.Type == TileType.StairsDown);

            return distanceOk && destinationOk;
        }

        protected override MapEventArgs OnHitInternal(ref bool skipDamage)
        {
            Game1.Instance.SoundManager.PlaySound(Game1.SOUND_DEATH_BOSS1);

            var target =
                MapModel.PlayerCharacters.FirstOrDefault(x => x.StandOnTile.DistanceTo(Self.StandOnTile) <= 2);

            if (target != null)
            {
                // Ranks each steppable tile by its distance to the nearest hero and keeps every
                // tile sharing the highest rank; Random then breaks ties.
                var farestTiles =
                    MapModel.Tiles.Where(x => Self.CanStepOnTile(x))
                            .WhereMaxRank(x => MapModel.PlayerCharacters.Min(c => c.StandOnTile.DistanceTo(x)));

                var nextTile = farestTiles.Random();

                return MapModel.EventArgsTeleportCharacter(Self, nextTile, null);
            }

            return null;
        }

        protected override MapEventArgs MakeMoveInternal(MapModel mapModel)
        {
            // Dystans do wszystkich targets
            var targetWithPosition =
                mapModel.PlayerCharacters.Select(x => new TargetsWithPositions
                                                      {
                                                          Target = x,
                                                          Positions =
                                                              mapModel
                                                                  .GetDiagonalTiles(x.StandOnTile, 1)
                                                                  .SelectMany(st => mapModel.GetNeighbors(st, 3).Where(t => _CanThrow (t, st) && Self.CanStepOnTile(t)))
                                                                  .Distinct()
                                                                  .ToArray()
                                                      })
                        .Where(x => x.Positions.Count() > 0).ToArray();

            // Scores 1 when any AI character stands next to the tile, else 0, so ordering by it
            // puts tiles with no such neighbour first.
            var allyNearRank = new Func<TileModel, int>(
                tile =>
                {
                    return mapModel.AICharacters.Any(x => MapModel.Distance(x.StandOnTile, tile) == 1) ? 1 : 0;
                });

            // Each hero's candidates are tiles within three of a GetDiagonalTiles tile (radius 1)
            // around the hero, from which the boss could throw onto that tile and on which it can
            // stand; heroes with no candidates are dropped before routing.
            var targetWithRoute = GetTargetWithRouteToPosition(targetWithPosition, mapModel);

            if (targetWithRoute == null)
            {
                return null;
            }

            var route = targetWithRoute.Route;

            var target = new { Target = targetWithRoute.Target };
            var targetWithPositionForTarget = targetWithPosition.Single(x => x.Target == target.Target);

            // Atak od pozycji z wyboru najmniej zajętych blisko celu

            if (route.Count == 0)
            {
                // An empty route means the boss already stands on a throwing tile, so it attacks
                // instead of walking. Each throw event gets the previous one as its last argument,
                // building the chain held in mainEventArgs.
                MapEventArgs mainEventArgs = null;

                // Bokes rzuca jajami
                var nextPositionsToShoot = mapModel.GetNeighbors(Self.StandOnTile, 3).Where(x => _CanThrow(Self.StandOnTile, x))
                        .Where(x => MapModel.Distance(x, target.Target.StandOnTile) == 1)
                        .Where(x => x.DistanceTo(Self.StandOnTile) > 1)
                        .OrderBy(x => allyNearRank(x)).Take(2).ToArray();

                Game1.Instance.SoundManager.PlaySound(Game1.SOUND_ATTACK_BOSS1);

                // Eggs join Objects before the move is chosen, so the step below already avoids
                // tiles next to them.
                foreach (var tile in nextPositionsToShoot)
                {
                    var egg = new ObjectModel(mapModel) {ObjectType = ObjectType.BossEgg, StandOnTile = tile};
                    mapModel.Objects.Add(egg);
                    mainEventArgs = mapModel.EventArgsThrowObject(Self, tile, egg, mainEventArgs);
                }

                // Boss się przesuwa
                var movePositions = mapModel.Tiles
                    .Where(x => x.DistanceTo(Self.StandOnTile) == 1 && Self.CanStepOnTile(x))
                    .Where(x => allyNearRank(x) == 0)
                    .Where(x => !mapModel.Objects.Any(o => o.StandOnTile.DistanceTo(x) == 1 && o.ObjectType == ObjectType.BossEgg));

                    // Takes the adjacent tile farthest from the nearest hero, or null when none
                    // qualifies.
                    var movePosition = movePositions.OrderByDescending(x => mapModel.PlayerCharacters.Min(c => c.StandOnTile.DistanceTo(x)))
                                                    .FirstOrDefault();

                // Goes to the end of the throw chain so the step plays after every throw.
                var lastArgs = mainEventArgs;
                while (lastArgs.NextArgs != null)
                {
                    lastArgs = lastArgs.NextArgs;
                }
                if (movePosition != null)
                {
                    lastArgs.NextArgs =
                    mapModel.EventArgsMove(Self, movePosition, null);
                }

                return mainEventArgs;
            }

            // Otherwise the boss takes only the first step of its route this turn.
            return mapModel.EventArgsMove(mapModel.ActiveCharacter, route[0], null);
        }

        public override IEnumerable<TileModel> GetAttackableTiles(MapModel mapModel)
        {
            // Every tile within three of the boss except its own.
            return mapModel.Tiles.Where(x => MapModel.Distance(Self.StandOnTile, x) <= 3 && x != Self.StandOnTile);
        }
    }
}
