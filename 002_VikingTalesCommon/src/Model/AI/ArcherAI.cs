/*
 * Runs an archer enemy's turn. For each player character it collects tiles within diagonal reach 5
 * from which a shot at that character is possible. BaseAI.GetTargetWithRouteToPosition then picks
 * the target with the shortest route to one of those tiles. If the archer already stands on such a
 * tile it shoots, producing a ThrowAttack event chained to a lives decrease; otherwise it takes
 * one step along the route.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace VikingTales.Common.Model.AI {
internal class ArcherAI : BaseAI {
	/// <summary>
	/// A null tile counts as passable; a real tile blocks the shot if another character stands on
	/// it or its type is not Normal, StairsDown or Hole.
	/// </summary>
	private bool _CanShootThroughTile(TileModel tile) {
		if (tile == null)
			return true;

		var occupiedTileByOtherCharacter = tile.MapModel.Characters.Any(x => x.StandOnTile == tile && x != Self);
		return !occupiedTileByOtherCharacter && (tile.Type == TileType.Normal || tile.Type == TileType.StairsDown || tile.Type == TileType.Hole);
	}

	private bool _CanShootTargetFromTile(TileModel tileTarget, TileModel tileFrom) {
		// Adjacent tiles (distance 1) are never valid shooting positions, so the archer keeps at
		// range.
		bool rozdileni = MapModel.Distance(tileFrom, tileTarget) > 1;
		var line = tileFrom.LineTo(tileTarget);
		// Only the part of the line that TakeBut(1) leaves is checked for blockers; the target
		// tile itself is judged by type below.
		bool volnost = line.TakeBut(1).All(_CanShootThroughTile);

		return rozdileni && volnost && (tileTarget.Type == TileType.Normal || tileTarget.Type == TileType.StairsDown);
	}



	protected override MapEventArgs MakeMoveInternal(MapModel mapModel) {
        Game1.Instance.TraceStart();
		var targetWithPositions = mapModel.PlayerCharacters.Select(x => new TargetsWithPositions() {
			Target = x,
			Positions = mapModel.GetDiagonalTiles(x.StandOnTile, 5).Where(y => _CanShootTargetFromTile(x.StandOnTile, y)).ToArray(),
		}).Where(x => x.Positions.Count() > 0).ToArray();

        Game1.Instance.TraceCheckpoint("a1");
		var targetWithRoute = GetTargetWithRouteToPosition(targetWithPositions, mapModel);
		if (targetWithRoute == null)
			return null;
		var routeToTarget = targetWithRoute.Route;

		var targetCharacter = new { Target = targetWithRoute.Target };

		// An empty route is what the route search returns when Self already stands on a candidate
		// tile, so the archer fires instead of moving.
		if (routeToTarget.Count == 0) {
			var ev = mapModel.EventArgsDecreasePlayerLives(targetCharacter.Target);
			Game1.Instance.SoundManager.PlaySound(Game1.SOUND_ATTACK_ARCHER, false);
			return new MapEventArgs() {
				SourceCharacter = mapModel.ActiveCharacter,
				TargetCharacter = targetCharacter.Target,
				Type = MapEventType.ThrowAttack,
				NextArgs = ev,
			};
		}
		// Only the first step is taken; the route is planned again on the next turn.
		return mapModel.EventArgsMove(mapModel.ActiveCharacter, routeToTarget[0]);
	}

	public override IEnumerable<TileModel> GetAttackableTiles(MapModel mapModel) {
		return mapModel.GetDiagonalTiles(this.Self.StandOnTile, 5).Where(x => this._CanShootTargetFromTile(x, this.Self.StandOnTile)).ToArray();
	}
}
}
