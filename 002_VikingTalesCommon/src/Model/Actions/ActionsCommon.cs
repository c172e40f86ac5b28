/*
 * Static helpers for action code: a line-of-fire check between two tiles, and a stun that adds one
 * skipped turn to every character next to a tile. The stun returns one tremble event per stunned
 * character.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VikingTales.Common.Model.Characters;

namespace VikingTales.Common.Model.Actions {
	internal static class ActionsCommon {
		public static bool CanShootThroughTile(CharacterModel self, TileModel tile, bool pierce = false) {
			return true;
		}

		public static bool CanShootTargetFromTile(CharacterModel self, TileModel tileTarget, TileModel tileFrom, int pierce = 0) {
			var tilesBetween = tileFrom.LineTo(tileTarget);
			// The pierce flag is post-decremented inside the lambda, so only the first `pierce`
			// tiles checked get true. For example, with pierce = 2 the first two tiles get true
			// and the rest get false. All() stops at the first blocked tile.
			return
				tilesBetween
				.TakeBut(1)
				.All(x => CanShootThroughTile(self, x, pierce-- > 0));
		}

		public static IEnumerable<MapEventArgs> StunSurroundingsArgs(TileModel targetTile, bool includePlayers = false) {
			var targetCharacters = targetTile.MapModel.Characters
				.Where(x => x.StandOnTile.DistanceTo(targetTile) == 1 && (x is AICharacterModel || includePlayers)).ToArray();

			targetCharacters.ForEach(x => x.SkipTurns += 1);

			return targetCharacters.Select(x => targetTile.MapModel.EventArgsTremble(x)).ToArray();
		}
	}
}
