/*
 * Pushes a non-boss AI character, or a bomb, barrel or boss egg, away from the active character.
 * Distance and Force come from the action info and are raised in turn as the action levels up.
 * PerformInternal finds the pushable thing on an adjacent tile and wraps the events from
 * PushCharOrObj in an advance event for the actor. PushCharOrObj is public static so
 * ShieldBashAction can reuse it. Each pushed thing slides onto a clear tile, falls into a hole or
 * off the map, or stays put and reacts through a bump handler.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VikingTales.Common.Model.Characters;
using Microsoft.Xna.Framework;

namespace VikingTales.Common.Model.Actions
{
    class ShieldPushAction : BaseAction
    {
        public ShieldPushAction()
            : base( 20, 0, true) { }

        /// <summary>
        /// Distance is the farthest any pushed thing travels; Force becomes charCount, the number
        /// of consecutive tiles along the push line whose contents are pushed.
        /// </summary>
        public int Distance { get; private set; }
        public int Force { get; private set; }

        public override void Init(ActionInfo actionInfo)
        {
            base.Init(actionInfo);

            Distance = actionInfo.GetValue<int>("distance", 1);
            Force = actionInfo.GetValue<int>("force", 1);
        }

        public override int Level
        {
            // Both values start at 1, giving level 1. Level-ups go D2/F1 (level 2), then D2/F2
            // (level 3, the maximum).
            get { return Distance + Force - 1; }
        }

        public override int MaxLevel
        {
            get { return 3; }
        }

        /// <summary>
        /// Distance and force go up in turn, distance first.
        /// </summary>
        public override void LevelUp()
        {
            if (Distance <= Force)
                LevelUp("distance", Distance);
            else
                LevelUp("force", Force);
        }

        public override IEnumerable<TileModel> GetAttackableTiles(MapModel mapModel)
        {
            return mapModel.Tiles.Where(x => MapModel.Distance(x, SelfTile) == 1 && x != SelfTile && (x.Type == TileType.Normal || x.Type == TileType.StairsDown));
        }

        public override bool IsTargetedAction
        {
            get { return true; }
        }

        protected override MapEventArgs PerformInternal(TileModel tileTo)
        {
            var target = _GetObjectOnTile(tileTo);
            if (target != null)
            {

                Game1.Instance.SoundManager.PlayRandom(new string[] {Game1.SOUND_RAGNAR_ATTACK1, Game1.SOUND_RAGNAR_ATTACK2, Game1.SOUND_RAGNAR_ATTACK3 });
                // Force and Distance are passed positionally as charCount and distance.
                var result = MapModel.EventArgsAdvanceOnTile(Self, tileTo, PushCharOrObj(Self, target, this.MapModel, Force, Distance));
                return result;
            }

            return null;
        }

        private static ObjectOnTile _GetObjectOnTile(TileModel tile)
        {
            // Bosses and any other object types are left out, so they are never pushed.
            // SingleOrDefault throws if two pushable things share the tile.
            return tile.MapModel.AICharacters.Where(x=>!x.IsBoss).Cast<ObjectOnTile>().Union(
                tile.MapModel.Objects.Where(x=>x.ObjectType==ObjectType.Bomb || x.ObjectType==ObjectType.BarrelClosed || x.ObjectType==ObjectType.BarrelOpen || x.ObjectType==ObjectType.BossEgg).Cast<ObjectOnTile>()).SingleOrDefault(x => x.StandOnTile == tile);
        }

        /// <summary>
        /// Returns an Empty event whose children are one event per pushed thing. self is used only
        /// for the throw-into-hole event, while the direction comes from the active character.
        /// </summary>
        public static MapEventArgs PushCharOrObj(CharacterModel self, ObjectOnTile obj, MapModel mapModel, int charCount = 1, int distance = 1)
        {
            var resultArgs = new MapEventArgs { Type = MapEventType.Empty };

            var startTile = obj.StandOnTile;
            
            // The push direction is taken from the active character's tile, not from self.
            // Rounding the normalized vector snaps it to a unit step, so a diagonal (1,1) becomes
            // (0.707,0.707) and then (1,1).
            var pushDirection = (startTile.ToVector2() - mapModel.ActiveCharacter.StandOnTile.ToVector2());
            pushDirection.Normalize();
            pushDirection = new Vector2((float)Math.Round(pushDirection.X), (float)Math.Round(pushDirection.Y));


            var maxPushedDistance = distance;
            // Handles the farthest tile first. With Force 2, i = 1 is the tile one step beyond
            // obj, and i = 0 is obj's own tile.
            for (int i = charCount - 1; i >= 0 ; i--)
            {
                // distance can be shortened below when something falls into a hole, so it is reset
                // for every object.
                distance = maxPushedDistance;

                var startTileForThisObject = startTile.ToVector2() + pushDirection * i;

                var startTileForThisObjectModel = mapModel.GetTile(startTileForThisObject);
                
                // Off-map tiles and tiles with nothing pushable are skipped, so a gap in the line
                // does not stop the things behind it.
                if (startTileForThisObjectModel == null)
                {
                    continue;
                }

                
                var targetObj = _GetObjectOnTile(startTileForThisObjectModel);

               
                if(targetObj == null)
                    continue;

                // This initial resultTile survives only if distance is below 1, because the scan
                // always reassigns it on step 1.
                var tileTo = targetObj.StandOnTile.ToVector2() + pushDirection * distance;
                var resultTile = mapModel.GetTile(tileTo);

                var realDistance = 1;
                var isBlocked = false;
                // Walks outward one step at a time. A clear walkable tile becomes the landing tile
                // and the scan goes on. A hole or off-map tile ends the scan at that step, with
                // distance cut to that step. A blocked tile ends it with isBlocked set, and the
                // landing tile stays the last one reached. For example, Distance 3 with a wall at
                // step 2 lands on step 1, blocked.
                for (; realDistance <= distance; realDistance++)
                {

                    tileTo = targetObj.StandOnTile.ToVector2() + pushDirection * realDistance;
                    var checkingTileModel = mapModel.GetTile(tileTo);

                    if (_CanPushOnTile(checkingTileModel))
                    {
                        resultTile = checkingTileModel;
                    }
                    else
                    {
                        if (realDistance == 1)
                        {
                            resultTile = checkingTileModel;
                        }

                        isBlocked = true;
                        break;
                    }


                    if (resultTile != null && resultTile.Type != TileType.Hole)
                    {
                        continue;
                    }
                    distance = realDistance;
                    break;

                }

                // Non-boss characters are stunned for one turn, bombs and BossEgg detonate, and
                // closed or open barrels break and are removed. Anything else gets no event.
                Func<MapEventArgs, MapEventArgs> bump = arg =>
                {
                    var animatedTarget = targetObj as AICharacterModel;
                    if (animatedTarget != null)
                    {
                        if (!animatedTarget.IsBoss)
                        {
                            animatedTarget.SkipTurns = 1;
                            return mapModel.EventArgsTremble(animatedTarget, arg);
                        }
                    }

                    var pushedObject = targetObj as ObjectModel;
                    if (pushedObject != null)
                    {
                        if (pushedObject.ObjectType == ObjectType.Bomb || pushedObject.ObjectType == ObjectType.BossEgg)
                        {
                            return mapModel.EventArgsTriggerBomb(pushedObject, arg);
                        }
                    }

                    if (pushedObject != null)
                    {
                        if (pushedObject.ObjectType == ObjectType.BarrelClosed || pushedObject.ObjectType == ObjectType.BarrelOpen)
                        {
                            return mapModel.EventArgsObjectAnimation(pushedObject, MapEventType.BarrelBreak, mapModel.EventArgsRemoveObject(pushedObject));
                        }
                    }

                    return null;
                };
                

                // An off-map or hole landing throws the thing in and removes it from its tile,
                // passing distance - i as the throw length.
                if (resultTile == null || resultTile.Type == TileType.Hole)
                {

                    var tempEvent = mapModel.EventArgsThrowIntoHole(self, targetObj, distance - i,
                                                    mapModel.EventArgsRemoveObjectOnTile(targetObj));

                    resultArgs.AddChild(
                        tempEvent
                        );
                }
                else if (resultTile != null && resultTile.Type != TileType.Hole)
                {
                    if (resultTile.Type == TileType.Normal || resultTile.Type == TileType.StairsDown)
                    {
                        if (resultTile.IsClear)
                        {
                            MapEventArgs moveArgs = null;
                            
                            moveArgs = mapModel.EventArgsMoveObject(targetObj, resultTile, moveArgs);

                            if (isBlocked)
                            {
                                // A blocked slide still moves the thing, and the bump reaction is
                                // attached as a child of the move.
                                moveArgs.AddChild(bump(null));
                            }

                            resultArgs.AddChild(moveArgs);
                            
                            continue;
                        }
                    }

                    
                    // Reached when blocked on the first step: resultTile is then the blocking
                    // tile, which fails the checks above, so the thing stays and only bumps.
                    resultArgs.AddChild(bump(null));
                }
            }
            return resultArgs;
        }

        /// <summary>
        /// True for off-map (null) tiles, holes, and clear Normal or StairsDown tiles; anything
        /// else stops a push.
        /// </summary>
        private static bool _CanPushOnTile(TileModel tile)
        {
            return tile == null || tile.Type == TileType.Hole || (((tile.Type == TileType.Normal || tile.Type == TileType.StairsDown) && tile.IsClear));
        }
}

}
