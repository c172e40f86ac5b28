/*
 * Drives a ghost that melee-attacks an adjacent hero, costing a life, and otherwise alternates
 * between teleporting up to four tiles and walking toward the nearest hero. The _canJump flag
 * carries that alternation across turns: a jump clears it, while an attack or a walk sets it
 * again.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace VikingTales.Common.Model.AI
{
    internal class GhostAI : BaseAI
    {
        private bool _canJump = true;

        protected override MapEventArgs MakeMoveInternal(MapModel mapModel)
        {

           // Najpierw atak na najbliższego wroga w zasięgu 1
            var enemyToHit =
                mapModel.PlayerCharacters.Where(x => x.StandOnTile.DistanceTo(Self.StandOnTile) == 1).FirstOrDefault();

            if (enemyToHit != null)
            {
                _canJump = true;
                return mapModel.EventArgsMeleeAttack(enemyToHit, mapModel.EventArgsDecreasePlayerLives(enemyToHit, null));
            }

            enemyToHit = mapModel.PlayerCharacters.Where(x => x.StandOnTile.DistanceTo(Self.StandOnTile) == 2).FirstOrDefault();

            // A hero exactly two tiles away makes the ghost walk instead. A jump also blocks the
            // next turn's jump, giving jump, walk, jump.
            if (_canJump && enemyToHit == null)
            {
                _canJump = false;

                // A tile next to a hero is allowed only when that hero has SkipTurns above zero.
                var neighbours = mapModel.GetNeighbors(Self.StandOnTile, 4).Where(x => Self.CanStepOnTile(x) && x.IsClear).
                                Where(x => mapModel.PlayerCharacters.All(p => p.StandOnTile.DistanceTo(x) > 1 || p.SkipTurns > 0))
                                .ToArray();

                // Picks the allowed tile closest to its nearest hero.
                var destination = neighbours.OrderBy(
                    x => mapModel.PlayerCharacters.Min(p => p.StandOnTile.DistanceTo(x))).FirstOrDefault();
                // With no such tile the ghost stays where it is this turn.
                if (destination == null)
                    return null;

                // The disappear animation, the teleport and the appear animation are nested as
                // follow-up events.
                var eventArgs = mapModel.EventArgsCharacterAnimation(Self, MapEventType.GhostDisappear,
                    mapModel.EventArgsTeleportCharacter(Self, destination,
                    mapModel.EventArgsCharacterAnimation(Self, MapEventType.GhostAppear, null)));

                return eventArgs;
            }

            _canJump = true;

            var nextTarget =
                mapModel
                    .PlayerCharacters.OrderBy(x => MapModel.Distance(mapModel.ActiveCharacter.StandOnTile, x.StandOnTile)).First();

            // Only the first step of the route is taken each turn.
            var route = mapModel.GetRoute(mapModel.ActiveCharacter.StandOnTile, nextTarget.StandOnTile, t => Self.CanStepOnTile(t));

            if (route == null)
            {
                return null;
            }

            return mapModel.EventArgsMove(mapModel.ActiveCharacter, route[0], null);

        }

        public override IEnumerable<TileModel> GetAttackableTiles(MapModel mapModel)
        {
            return mapModel.Tiles
                .Where(x => x.DistanceTo(Self.StandOnTile) <= 4 && x != Self.StandOnTile && Self.CanStepOnTile(x)).ToArray();
        }
    }
}
