/*
 * Chooses a melee enemy's turn. It routes toward the nearest player character over tiles Self can
 * step on. If the first step lands on that player's tile, it attacks; otherwise it moves one step
 * along the route.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace VikingTales.Common.Model.AI {
  internal class MeleeAI : BaseAI {
    protected override MapEventArgs MakeMoveInternal(MapModel mapModel) {
      // First() throws if there are no player characters.
      var closestTarget = mapModel.PlayerCharacters.OrderBy(
          x => MapModel.Distance(mapModel.ActiveCharacter.StandOnTile, x.StandOnTile)).First();
      var route = mapModel.GetRoute(mapModel.ActiveCharacter.StandOnTile, closestTarget.StandOnTile, t => Self.CanStepOnTile(t));
      if (route == null) return null;
      // When the first step is the target's own tile the two are adjacent, so this is an attack
      // rather than a move.
      if (route[0] == closestTarget.StandOnTile) {
        var attack = mapModel.EventArgsDecreasePlayerLives(closestTarget);
        return mapModel.EventArgsMeleeAttack(closestTarget, attack);
      } else {
        // no attack, just move closer
        return mapModel.EventArgsMove(mapModel.ActiveCharacter, route[0]);
      }
    }

    public override IEnumerable<TileModel> GetAttackableTiles(MapModel mapModel) {
      // Only Normal tiles at distance 1 are counted; stairs and other tile types are not.
      return mapModel.Tiles.Where(x => MapModel.Distance(Self.StandOnTile, x) == 1 && x.Type == TileType.Normal);
    }
  }
}
