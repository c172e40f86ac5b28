/*
 * Runs a bomber enemy's turn. In tutorial stage T3_4 it simply throws a bomb onto tile (0,1).
 * Otherwise candidate positions are tiles the bomber can step on that lie within 3 of a tile
 * diagonally next to a player and can throw onto that tile; BaseAI picks the target and route. On
 * arrival the bomber throws a bomb beside the target, or retreats one tile while reloading. _skip
 * tracks the reload, is counted down on later turns and is saved and loaded as the XML attribute
 * "skip".
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace VikingTales.Common.Model.AI {
internal class BomberAI : BaseAI {
    /// <summary>
    /// Turns left before the next throw; 0 means armed.
    /// </summary>
    private int _skip = 0;

    public bool IsArmed {
        get { return _skip == 0; }
    }

	private bool _CanThrow(TileModel tileFrom, TileModel tileTo) {
		if (tileFrom == tileTo)
			return false;
		// A throw reaches only distance 2 or 3 and needs a clear Normal or StairsDown tile.
		bool rozdileni = MapModel.Distance(tileFrom, tileTo) > 1 && MapModel.Distance(tileFrom, tileTo) <= 3;
		bool volnost = tileTo.IsClear && (tileTo.Type == TileType.Normal || tileTo.Type == TileType.StairsDown);

		return rozdileni && volnost;
	}

	protected override MapEventArgs MakeMoveInternal(MapModel mapModel) {
        // The tutorial stage bypasses targeting and reload entirely.
        if( mapModel.TutorialStage == (int) TutorialStages.T3_4) {
            var bombTile = mapModel.GetTile(x: 0, y: 1);
            var bomb = new ObjectModel( mapModel){ ObjectType = ObjectType.Bomb, StandOnTile = bombTile};
            mapModel.Objects.Add( bomb);
            return mapModel.EventArgsThrowObject( mapModel.ActiveCharacter, bombTile, bomb);
        }
        Game1.Instance.TraceStart();


        var targetWithPositions = mapModel.PlayerCharacters.Select(x => new TargetsWithPositions() {
			Target = x,
			Positions = mapModel.GetDiagonalTiles(x.StandOnTile, 1).SelectMany(st => mapModel.GetNeighbors(st, 3).Where(t => _CanThrow(t, st) && Self.CanStepOnTile(t))).Distinct().ToArray(),
		}).Where(x => x.Positions.Count() > 0).ToArray();
        Game1.Instance.TraceCheckpoint("b1");

		// Ranks 1 for tiles with any AI character at distance 1, else 0, so sorting ascending
		// prefers bomb spots away from allies.
		Func<TileModel, int> allyNearRank = (tile) => {
			bool allyNear = mapModel.AICharacters.Any(x => MapModel.Distance(x.StandOnTile, tile) == 1);
			if (!allyNear)
				return 0;
			return 1;
		};

		var targetWithRoute = GetTargetWithRouteToPosition(targetWithPositions, mapModel);
		if (targetWithRoute == null)
			return null;
		var routeToTarget = targetWithRoute.Route;


		var target = new { Target = targetWithRoute.Target };

		// Single is expected to match: the chosen target came from this list, which holds one
		// entry per player.
		var positionForTargetCharacters = targetWithPositions.Single(x => x.Target == target.Target);

		if (routeToTarget.Count == 0) {
            if ( _skip > 0)
            {
                _skip--;
                // While reloading at a position, the bomber steps to an adjacent candidate tile,
                // choosing the one farthest from the target; with none it does nothing.
                var possibleMoves = positionForTargetCharacters.Positions.Where(x => MapModel.Distance( Self.StandOnTile, x) == 1 && Self.CanStepOnTile( x));
                var moveTo = possibleMoves.OrderByDescending( x => MapModel.Distance( target.Target.StandOnTile, x)).FirstOrDefault();
                if (moveTo == null)
                    return null;
                Game1.Instance.TraceCheckpoint("b4");
                return mapModel.EventArgsMove( mapModel.ActiveCharacter, moveTo);
            }

			var neighbours = mapModel.GetNeighbors(Self.StandOnTile, 3);
            // The bomb tile must be throwable from Self and adjacent to the target.
            var tilesWithPosition = neighbours.Where(x => _CanThrow(Self.StandOnTile, x)).Where(x => MapModel.Distance(x, target.Target.StandOnTile) == 1);

			var bestToBomb = tilesWithPosition.OrderBy(x => allyNearRank(x)).FirstOrDefault();
            Game1.Instance.TraceCheckpoint("b5");
            if (bestToBomb == null)
            {
                return null;
            }

			// Trace: after a throw _skip is 2; the next turn drops it to 1, the one after to 0, so
			// two turns pass before the bomber throws again.
			_skip = 2;
			var bomb = new ObjectModel(mapModel) { ObjectType = ObjectType.Bomb, StandOnTile = bestToBomb };
			mapModel.Objects.Add(bomb);
			return mapModel.EventArgsThrowObject(mapModel.ActiveCharacter, bestToBomb, bomb);
		}

        // Walking along the route also counts the reload down.
        if( _skip > 0)
        {
            _skip--;
        }

		return mapModel.EventArgsMove(mapModel.ActiveCharacter, routeToTarget[0]);
	}

	public override IEnumerable<TileModel> GetAttackableTiles(MapModel mapModel) {
		return mapModel.Tiles.Where(x => _CanThrow(Self.StandOnTile, x));
	}

    public override void LoadFromNode( System.Xml.Linq.XElement xml)
    {
        // A missing attribute loads as 0, leaving the bomber armed.
        _skip = xml.GetAttributeValue( "skip", 0);
    }

    public override void SaveToNode( System.Xml.Linq.XElement xml)
    {
        xml.Add( new System.Xml.Linq.XAttribute( "skip", _skip));
    }
}
}
