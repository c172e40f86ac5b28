/*
 * Shared base for enemy AI. MakeMove spends any skipped turns, delegates to the subclass's
 * MakeMoveInternal and turns the returned event into a MapUpdateResult. OnHit passes a ref flag
 * through OnHitInternal and returns it with the event as a tuple. GetTargetWithRouteToPosition is
 * the common planner that subclasses feed with candidate positions per target. Self and MapModel
 * are assigned from outside and read by subclasses.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Newtonsoft.Json;

using VikingTales.Common.Model.Characters;

namespace VikingTales.Common.Model.AI {
internal abstract class BaseAI : IAI, IXmlPersistent {
	protected abstract MapEventArgs MakeMoveInternal(MapModel mapModel);
	public abstract IEnumerable<TileModel> GetAttackableTiles(MapModel mapModel);

	public AICharacterModel Self { get; set; }
	public MapModel MapModel { get; set; }
	public virtual Tuple<MapEventArgs, bool> OnHit() {
		bool skipDamage = false;
		var ev = OnHitInternal(ref skipDamage);
		return new Tuple<MapEventArgs, bool>(ev, skipDamage);
	}

	protected virtual MapEventArgs OnHitInternal(ref bool skipDamage) {
		return null;
	}

	public virtual void Init() { }

	public MapUpdateResult MakeMove(MapModel mapModel) {
		// Each pending skipped turn uses up a whole turn: with SkipTurns at 2, two calls return
		// Advance before the AI acts again.
		if (Self.SkipTurns > 0) {
			Self.SkipTurns--;
			return MapUpdateResult.Advance;
		}

		var moveEvent = this.MakeMoveInternal(mapModel);
		if (moveEvent != null) {
			return moveEvent.ToMapUpdateResult();
		}
		// A null event (no target or no route) still advances play.
		return MapUpdateResult.Advance;
	}

	public virtual void SaveToNode(System.Xml.Linq.XElement xml) { }
	public virtual void LoadFromNode(System.Xml.Linq.XElement xml) { }

	/// <summary>
	/// Per target, candidates are tried nearest to Self first, ties going to the one farther from
	/// the target. A route whose length equals that straight distance is accepted at once; longer
	/// routes are kept as fallbacks and the shortest fallback is used if none match. Among targets
	/// the shortest route wins; null if none has any route.
	/// </summary>
	public TargetWithRoute GetTargetWithRouteToPosition(IEnumerable<TargetsWithPositions> targetPos, MapModel mapModel) {
		var routes = new List<TargetWithRoute>();

		foreach (var targetPositions in targetPos) {
			var candidates = targetPositions.Positions.Select(x => new { Pos = x, Distance = x.DistanceTo(Self.StandOnTile), Rank = x.DistanceTo(targetPositions.Target.StandOnTile) }).ToList();
			List<TileModel> route = null;
			var badRoutes = new List<List<TileModel>>();

			while (true) {
				var first = candidates.OrderBy(x => x.Distance).ThenByDescending(x => x.Rank).FirstOrDefault();
				if (first == null)
					break;

				// Distance 0 means Self is already on a candidate tile, giving an empty route.
				if(first.Distance == 0){
					route = new List<TileModel>();
					break;
				}

				candidates.Remove(first);
				var position = first.Pos;
				var candidateRoute = mapModel.GetRoute(Self.StandOnTile, position, Self.CanStepOnTile);

				if (candidateRoute != null) {
					// Example: a candidate 3 tiles away with a 3-step route is taken; one needing
					// 5 steps goes to badRoutes and the search continues.
					if (candidateRoute.Count == first.Distance) {
						route = candidateRoute;
						break;
					} else {
						badRoutes.Add(candidateRoute);
					}
				}
			}

			if (route == null)
				route = badRoutes.OrderBy(x => x.Count).FirstOrDefault();

			if (route != null) {
				routes.Add(new TargetWithRoute() { Target = targetPositions.Target, Route = route });
			}

		}


		// On equal route lengths the target listed first is kept, since OrderBy is stable.
		var selected = routes.OrderBy(x => x.Route.Count).FirstOrDefault();
		return selected;
	}

	public virtual MapEventArgs OnDeath() {
		return null;
	}

	public virtual void Dispose() {

	}
}

internal class TargetsWithPositions {
	public PlayerCharacterModel Target { get; set; }
	public IEnumerable<TileModel> Positions { get; set; }
}

internal class TargetWithRoute {
	public PlayerCharacterModel Target { get; set; }
	public List<TileModel> Route { get; set; }
}

}
