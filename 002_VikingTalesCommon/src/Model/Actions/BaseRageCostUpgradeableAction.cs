/*
 * An action whose rage cost falls by a fixed step at each upgrade level, down to a floor. The
 * stored level counts from zero. Init reads that level from the saved ActionInfo and recomputes
 * RageCost from the starting cost.
 */
using VikingTales.Common.Model.Characters;

namespace VikingTales.Common.Model.Actions {
	internal abstract class BaseRageCostUpgradeableAction : BaseAction {
		private readonly int _rageCostStep;
		private readonly int _minRageCost;
		private readonly int _maxLevel;
		private readonly int _startRageCost;
		private int _level;

		protected BaseRageCostUpgradeableAction(int rageCost, int coolDown, bool avaibleAtStart = true,
			bool doNotAdvanceState = false, int rageCostStep = 0, int minRageCost = 0)
			: base(rageCost, coolDown, avaibleAtStart, doNotAdvanceState) {
			this._startRageCost = rageCost;
			this._rageCostStep = rageCostStep;
			this._minRageCost = minRageCost;
			// Example: rageCost 5, minRageCost 1, step 2 gives (5-1)/2+1 = 3 levels, costing 5, 3
			// and 1. With step 0 the cost never changes, so there is a single level.
			this._maxLevel = rageCostStep != 0 ? (rageCost - minRageCost) / rageCostStep + 1 : 1;
		}

		public override int Level {
			get {
				return this._level + 1;
			}
		}

		public override int MaxLevel {
			get {
				return this._maxLevel;
			}
		}

		public override bool RageUpgradeable {
			get {
				return true;
			}
		}

		public override int RageCostUpgraded {
			get {
				// The cost one level up would have, computed from the current RageCost, not from
				// the start cost.
				return this.RageCost - this._rageCostStep;
			}
		}

		public override void LevelUp() {
			this.LevelUp("level", this._level);
		}

		public override void Init(ActionInfo actionInfo) {
			base.Init(actionInfo);
			this._level = actionInfo.GetValue("level", 0); // Rolana ma zerowy poziom na starcie dlatego 0
			// Example: start cost 5, step 2, saved level 2 gives 5 - 4 = 1.
			this.RageCost = this._startRageCost - this._level * this._rageCostStep;
		}
	}
}
