/*
 * An untargeted action that changes no state and returns an event of type Empty;
 * GetAttackableTiles throws because no tile is ever chosen.
 */
using System;
using System.Collections.Generic;

namespace VikingTales.Common.Model.Actions
{
    class PatienceAction : BaseAction
    {
        public PatienceAction()
            : base(5, 2, true) { }

        public override IEnumerable<TileModel> GetAttackableTiles(MapModel mapModel)
        {
            throw new NotSupportedException();
        }

        public override bool IsTargetedAction
        {
            get { return false; }
        }

        protected override MapEventArgs PerformInternal(TileModel tileTarget)
        {
            return new MapEventArgs
                {
                    Type = MapEventType.Empty
                };
        }}
}
