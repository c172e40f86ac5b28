/*
 * Chooses a mage enemy's turn. For each player character it collects tiles within range 5 of
 * GetDiagonalTiles from which a clear shot exists, drops players with no such tile, and passes the
 * rest to GetTargetWithRouteToPosition. If the mage already stands on a shooting position it
 * fires; otherwise it steps to the first tile of the route. GetAttackableTiles runs the same
 * shooting test the other way round, from the mage's own tile.
 */
using System;
using System.Collections.Generic;
using static System.Extensions;
using System.Linq;
using VikingTales.Common.Model.Characters;

namespace VikingTales.Common.Model.AI {
  internal class MageAI : BaseAI {
    /// <summary>
    /// A null tile lets a shot through. A tile stops the shot if a player character other than Self
    /// stands on it. Otherwise only Normal, StairsDown and Hole tiles let it pass.
    /// </summary>
    private bool _CanShootThroughTile(TileModel tile) {
      if (tile == null) return true;

      var blockedByPlayer = tile.MapModel.Characters
        .Any(c => c.StandOnTile == tile && c != Self && c is PlayerCharacterModel);

      return !blockedByPlayer && (tile.Type == TileType.Normal || tile.Type == TileType.StairsDown || tile.Type == TileType.Hole);
    }

    private bool _CanShootTargetFromTile(TileModel tileTarget, TileModel tileFrom) {
      // Distance 0 is excluded, so a shot from the target's own tile is refused.
      var farEnough = MapModel.Distance(tileFrom, tileTarget) >= 1;
      var line = tileFrom.LineTo(tileTarget);
      // Every tile that TakeBut(1) keeps from the line must let the shot through. The target tile
      // itself has a stricter rule below: a Hole is passable but cannot be a target.
      var everythingClear = line.TakeBut(1).All(_CanShootThroughTile);
      var isTargetCorrect = tileTarget.Type == TileType.Normal || tileTarget.Type == TileType.StairsDown;

      return farEnough && everythingClear && isTargetCorrect;
    }

    protected override MapEventArgs MakeMoveInternal(MapModel mapModel) {
      Game1.Instance.TraceStart();
      // The player's tile is the target and each candidate tile is the source, which is the
      // reverse of the call order in GetAttackableTiles.
      var targetsWithPositions = mapModel.PlayerCharacters
        .Select(x => new { Target = x, Positions = mapModel.GetDiagonalTiles(x.StandOnTile, 5).Where(y => _CanShootTargetFromTile(x.StandOnTile, y)) })
        .Where(x => x.Positions.Count() > 0)
        .Select(x => new TargetsWithPositions { Target = x.Target, Positions = x.Positions.ToArray() })
        .ToArray();
      Game1.Instance.TraceCheckpoint("mg1");
      var targetDescription = GetTargetWithRouteToPosition(targetsWithPositions, mapModel);

      // Null comes back when the route search finds no target it can reach.
      if (targetDescription == null) return null; // no moves available
      var route = targetDescription.Route;
      var target = targetDescription.Target;

      Game1.Instance.TraceCheckpoint("mg4");
      // An empty route means the mage is already on a shooting position, so it attacks instead of
      // moving.
      if (route.Count == 0) {
        var attack = mapModel.EventArgsDecreasePlayerLives(target);
        var aiCharactersInWay = Self.StandOnTile.LineTo(target.StandOnTile).Where(x => x.AICharacter != null).Select(x => x.AICharacter).ToArray();
        Game1.Instance.TraceCheckpoint("mg5");
        var res = new MapEventArgs {
          SourceCharacter  = mapModel.ActiveCharacter,
          TargetTile = target.StandOnTile,
          Type       = MapEventType.MageFire
        };
        res.AddChild(attack);
        // A death event is added for each AI character found on the line from the mage to the
        // target, in addition to the life lost by the target.
        aiCharactersInWay.Select(x => mapModel.EventArgsDeath(x)).ForEach(x => res.AddChild(x));
        Game1.Instance.TraceCheckpoint("mg6");
        return res;
      } else {
        // no attack, just move closer
        return mapModel.EventArgsMove(mapModel.ActiveCharacter, route[0]);
      }
    }

    public override IEnumerable<TileModel> GetAttackableTiles(MapModel mapModel) {
      // Each tile in range is treated as a target and the mage's current tile as the source.
      return mapModel.GetDiagonalTiles(Self.StandOnTile, 5).Where(x => _CanShootTargetFromTile(x, Self.StandOnTile)).ToArray();
    }
  }
}
