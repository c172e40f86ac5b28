/*
 * Works out hint tiles for the active player's axe moves and decides when the map view should show
 * them. Set builds candidate tiles, each paired with one direction code. It compares them by Key
 * with the tiles shown last, stores them in AssistTiles, and then draws at once, clears, or draws
 * after a delay once a timer fires. Clear and every call to Set first drop any pending timer, so
 * only the latest hints get drawn.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VikingTales.Common.Common;
using VikingTales.Common.Model.Actions;
using VikingTales.Common.Model.Characters;

namespace VikingTales.Common.Model {
  internal class BattleAssist {
    /// <summary>
    /// Pending delayed draw; it is non-null only between Timer.Start and its callback or
    /// _ClearTimer.
    /// </summary>
    private Timer _timer;

    public MapModel MapModel {
      get;
      private set;
    }

    public IEnumerable<AssistTile> AssistTiles {
      get;
      private set;
    }

    public bool ShouldClear {
      get;
      set;
    }

    public bool Immediate {
      get;
      set;
    }

    public BattleAssist(MapModel mapModel) {
      MapModel = mapModel;
    }

    public void Set(bool immediate = false) {
      // Captured before _ClearTimer, so an unchanged set of hints still restarts a delayed draw
      // that this call just cancelled.
      var wasPending = _timer != null;
      _ClearTimer();
      if (Game1.Instance.ScreenManager == null) return;

      var player = MapModel.ActiveCharacter as PlayerCharacterModel;

      // No hints when the active character is not a player or must skip turns.
      if (player == null || player.SkipTurns > 0) {
        AssistTiles = null;
        Game1.Instance.ScreenManager.MapScreen.MapView.ClearAssist();
        return;
      }

      var candidates = new List<AssistTile>();
      Action<TileModel, int> addCandidate = (tile, d) => {
        candidates.Add(new AssistTile(tile, d));
      };

      // The axe hints only apply when no action is active.
      if (player.HasAxe && MapModel.ActiveAction == null) {
        var targets = MapModel.GetDiagonalTiles(player.StandOnTile, 2)
          .Where(x => x.AICharacter != null && x.DistanceTo(player.StandOnTile) == 2).ToArray();

        foreach (var target in targets) {
          // The first tile on the line toward an enemy two steps away is the step to suggest. Its
          // direction comes from the offset between the player and that tile.
          var candidate = player.StandOnTile.LineTo(target)[0];
          if (candidate.Type == TileType.Normal || candidate.Type == TileType.StairsDown) {
            var delta = candidate.ToVector2() - player.StandOnTile.ToVector2();
            addCandidate(candidate, _DeltaToDirection(delta));
          }
        }

        // For each adjacent enemy, the hint tiles are the enemy's clear, walkable neighbours that
        // are also next to the player. Each one's direction points from that tile toward the
        // enemy.
        var axeTargets = player.StandOnTile.Neighbors.Where(x => x.AICharacter != null).ToArray();
        foreach (var target in axeTargets) {
          var tilesToPut = target.Neighbors.Where(x => x.DistanceTo(player.StandOnTile) == 1 &&
                                                       (x.Type == TileType.Normal || x.Type == TileType.StairsDown) &&
                                                       x != target && x.IsClear).ToArray();
          foreach (var t in tilesToPut) {
            var delta = target.ToVector2() - t.ToVector2();
            addCandidate(t, _DeltaToDirection(delta));
          }
        }
      }

      // During a leap, hint only at landing tiles that have an enemy next to them.
      if (MapModel.ActiveAction is LeapAction && player.HasAxe) {
        var leapAction = (LeapAction)MapModel.ActiveAction;
        var tilesFromWhichToCast = leapAction.GetAttackableTiles(MapModel).Where(x => x.Neighbors.Any(y => y.AICharacter != null)).ToArray();
        foreach (var t in tilesFromWhichToCast) {
          var delta = t.ToVector2() - MapModel.ActiveCharacter.StandOnTile.ToVector2();
          // Normalizing and then rounding turns the offset into a unit step. For example, (3,0)
          // becomes (1,0), and (2,2) becomes about (0.707,0.707), which rounds to (1,1).
          delta.Normalize();
          var dx = (int)Math.Round(delta.X);
          var dy = (int)Math.Round(delta.Y);
          var tile1 = MapModel.GetTile(t.X + dx, t.Y + dy);
          // With an axe, the tile one step back is checked as well as the one ahead.
          var tile2 = ((PlayerCharacterModel)MapModel.ActiveCharacter).HasAxe ? MapModel.GetTile(t.X - dx, t.Y - dy) : null;
          var variants = new[] { tile1, tile2 }.Where(x => x != null && x.AICharacter != null);
          foreach (var tile in variants) {
            var delta2 = tile.ToVector2() - t.ToVector2();
            // A tile gets a hint only if it also lies within LeapDistance of the player.
            if (MapModel.GetDiagonalTiles(player.StandOnTile, leapAction.LeapDistance).Contains(t)) {
              addCandidate(t, _DeltaToDirection(delta2));
            }
          }
        }
      }

      // When nothing is shown and nothing is found, there is nothing to redraw.
      if (AssistTiles == null && candidates.Count == 0) return;
      // Hints are compared by Key; when they are unchanged, no redraw and no new timer are
      // started, unless the pending timer was just dropped.
      if (AssistTiles != null && AssistTiles.Count() == candidates.Count) {
        // With equal counts, the hints count as changed only if some old Key is missing from the
        // new candidates.
        var changed = false;
        foreach (var assistTile in AssistTiles) {
          var match = candidates.FirstOrDefault(x => x.Key == assistTile.Key);
          if (match == null) { // new one found
            changed = true;
            break;
          }
        }
        if (!changed && !wasPending) return; // no changes
      }
      AssistTiles = candidates.Count > 0 ? candidates : null;

      // In these tutorial stages only tiles with more than one direction remain. The result is an
      // array, possibly empty, not null, so the view draws instead of clearing.
      if (MapModel.TutorialStage == (int) TutorialStages.T1_4 || MapModel.TutorialStage == (int) TutorialStages.T1_6) {
        AssistTiles = candidates.Where(x=>x.Directions.Count > 1).ToArray();
      }
      if (AssistTiles == null) {
        Game1.Instance.ScreenManager.MapScreen.MapView.ClearAssist();
      } else if (immediate) {
        Game1.Instance.ScreenManager.MapScreen.MapView.DrawBattleAssist();
      } else {
        // The callback clears _timer first, then draws only if the map screen is still active.
        _timer = Timer.Start(3000, () => {
          _timer = null;
          if (Game1.Instance.ScreenManager.ActiveScreen is Screens.MapScreen) {
            Game1.Instance.ScreenManager.MapScreen.MapView.DrawBattleAssist();
          }
        }, true);
      }
      // The Immediate property is reset here and is separate from the immediate parameter.
      Immediate = false;
    }

    public void Clear() {
      _ClearTimer();
      AssistTiles = null;
      Game1.Instance.ScreenManager.MapScreen.MapView.ClearAssist();
    }

    private void _ClearTimer() {
      // Setting IsStarted to false cancels the pending callback before the reference is dropped.
      if (_timer == null) return;

      _timer.IsStarted = false;
      _timer = null;
    }

    /// <summary>
    /// The code is chosen from the signs of the delta's components. For example, (1,0) gives 3 and
    /// (0,-1) gives 8. Zero, (+,+) and (−,−) deltas throw.
    /// </summary>
    private static int _DeltaToDirection(Microsoft.Xna.Framework.Vector2 delta) {
      var x = delta.X;
      var y = delta.Y;
      if (y > 0) {
        if (x == 0) return 2;
        if (x < 0) return 1;
      } else if (y < 0) {
        if (x == 0) return 8;
        if (x > 0) return 9;
      } else if (y == 0) {
        if (x > 0) return 3;
        if (x < 0) return 7;
      }
      throw new Exception("unknown delta for direction");
    }
  }

  /// <summary>
  /// One hint tile together with the direction codes attached to it.
  /// </summary>
  internal class AssistTile {
    public TileModel Tile {
      get;
      private set;
    }

    public List<int> Directions {
      get;
      private set;
    }

    public AssistTile(TileModel tile, params int[] directions) {
      Directions = new List<int>(directions);
      Tile = tile;
    }

    public string Key {
      get {
        // Directions are sorted, so {9,3} and {3,9} produce the same key text.
        return string.Format("{0},{1}", Tile, string.Join(",", Directions.OrderBy(y => y)));
      }
    }
  }
}
