/*
 * Event data telling whether a map ended in victory and whether the game did.
 */
using System;

namespace VikingTales.Common.Model {
  internal class MapStateArgs : EventArgs {
    public bool IsVictory {
      get;
      set;
    }

    public bool IsGameVictory {
      get;
      set;
    }
  }
}
