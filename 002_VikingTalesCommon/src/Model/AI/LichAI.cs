/*
 * Drives a lich that shoots heroes along lines from up to five tiles away. _CanShootTargetFromTile
 * yields the firing tiles for each hero, and GetTargetWithRouteToPosition picks a target and
 * route. In position, _skipOne alternates the lich between shooting, which makes the hero skip a
 * turn, and stepping aside. The flag is saved and loaded with the character.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using VikingTales.Common.Model.Characters;

namespace VikingTales.Common.Model.AI
{
    internal class LichAI : BaseAI
    {
        bool _skipOne;

        /// <summary>
        /// A missing tile does not block a shot, while a tile with a hero on it does. Otherwise
        /// Normal, StairsDown and Hole tiles let the shot pass.
        /// </summary>
        bool _CanShootThroughTile(TileModel tile)
        {
            if (tile == null)
            {
                return true;
            }

            var occupied = tile.MapModel.Characters.Any(x => x.StandOnTile == tile && x!= Self && x is PlayerCharacterModel);

            return !occupied && (tile.Type == TileType.Normal || tile.Type == TileType.StairsDown || tile.Type == TileType.Hole);

        }

        bool _CanShootTargetFromTile(TileModel tileTarget, TileModel tileFrom)
        {
            var distance = MapModel.Distance(tileFrom, tileTarget);

            var tiles = tileFrom.LineTo(tileTarget);

            // Every tile of the line kept by TakeBut(1) must let the shot pass.
            var tilesOk = tiles.TakeBut(1).All(_CanShootThroughTile); 

            // The target tile itself must be Normal or StairsDown, so a hero on a Hole tile cannot
            // be targeted.
            return distance >= 1 && tilesOk && (tileTarget.Type == TileType.Normal || tileTarget.Type == TileType.StairsDown);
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
                                            .GetDiagonalTiles(x.StandOnTile, 5)
                                            .Where(y => _CanShootTargetFromTile(x.StandOnTile, y))
                                            .ToArray()
                                })
                        .Where(x => x.Positions.Count() > 0).ToArray();

            var targetWithRoute = GetTargetWithRouteToPosition(targetWithPosition, mapModel);

            if (targetWithRoute == null)
            {
                return null;
            }

            var route = targetWithRoute.Route;

            var target = new { Target = targetWithRoute.Target };

            if (route.Count == 0)
            {
                // On the turn after a shot, the lich steps to an adjacent firing tile of any hero,
                // choosing the one farthest from its target. With no such tile it stays put.
                if (_skipOne)
                {
                    _skipOne = false;
                    var nextPosition =
                        targetWithPosition.SelectMany(x => x.Positions)
                            .Where(x => MapModel.Distance(Self.StandOnTile, x) == 1 && Self.CanStepOnTile(x))
                            .OrderByDescending(x => MapModel.Distance(target.Target.StandOnTile, x))
                            .FirstOrDefault();

                    if (nextPosition == null)
                    {
                        return null;
                    }
                    return mapModel.EventArgsMove(mapModel.ActiveCharacter, nextPosition, null);
                }
                else
                {
                    // Shooting makes the hero skip one turn and sets _skipOne, so the next
                    // in-position turn repositions: shoot, step, shoot.
                    target.Target.SkipTurns = 1;

                    var attackArgs = mapModel.EventArgsTremble(target.Target, null);

                    _skipOne = true;

                    Game1.Instance.SoundManager.PlaySound(Game1.SOUND_ATTACK_LICH);

                    // The projectile is not added to the map's objects. The returned throw event
                    // is followed by its removal and then the tremble on the target.
                    var projectile = new ObjectModel(mapModel) {ObjectType = ObjectType.LichProjectile, StandOnTile = Self.StandOnTile};
                    var removeArgs = mapModel.EventArgsRemoveObject(projectile, null);
                    removeArgs.NextArgs = attackArgs;

                    return new MapEventArgs()
                    {
                        SourceCharacter = mapModel.ActiveCharacter,
                        TargetCharacter = target.Target,
                        Type = MapEventType.ThrowObject,
                        Object = projectile,
                        TargetTile = target.Target.StandOnTile,
                        NextArgs = removeArgs
                    };

                }
            }

            // Walking clears the flag, so the first turn back in position always shoots.
            _skipOne = false;
            return mapModel.EventArgsMove(mapModel.ActiveCharacter, route[0], null);

        }

        public override IEnumerable<TileModel> GetAttackableTiles(MapModel mapModel)
        {
            // Tiles from GetDiagonalTiles within five of the lich that pass the same shot test
            // used for positioning.
            return mapModel
                .GetDiagonalTiles(Self.StandOnTile, 5)
                .Where(x => _CanShootTargetFromTile(x, Self.StandOnTile))
                .ToArray();
        }

        public override void LoadFromNode(XElement xml)
        {
            base.LoadFromNode(xml);
            _skipOne = xml.GetAttributeValue<bool>("skipOne");
        }

        public override void SaveToNode(XElement xml)
        {
            base.SaveToNode(xml);
            xml.Add(new XAttribute("skipOne", _skipOne));
        }
    }
}
