/*
 * A targeted strike at an adjacent walkable tile. An AI character there gets a melee kill event
 * retyped as RolanBash. Otherwise, an object there is pushed one tile by
 * ShieldPushAction.PushCharOrObj while the actor advances onto the tile. An empty tile yields
 * null, yet the random attack sound still plays.
 */
using System; using System.Collections.Generic;
using System.Linq;
using VikingTales.Common.Model.Characters;
using VikingTales.Common.Localization;

namespace VikingTales.Common.Model.Actions
{
    class ShieldBashAction : BaseRageCostUpgradeableAction
    {
        public ShieldBashAction()
            : base(40, 0, true, false, 10, 20)
        { }

        public override IEnumerable<TileModel> GetAttackableTiles(MapModel mapModel)
        {
            // Only tiles at distance 1 of type Normal or StairsDown qualify, and the actor's own
            // tile is excluded explicitly.
            return mapModel.Tiles.Where(x => MapModel.Distance(x, SelfTile) == 1 && x != SelfTile && (x.Type == TileType.Normal || x.Type == TileType.StairsDown));
        }

        public override bool IsTargetedAction
        {
            get { return true; }
        }

        protected override MapEventArgs PerformInternal(TileModel tileTo)
        {
            // SingleOrDefault throws if more than one AI character, or more than one object,
            // shares the tile.
            var target = MapModel.AICharacters.SingleOrDefault(x => x.StandOnTile == tileTo);
            var targetObject = MapModel.Objects.SingleOrDefault(x => x.StandOnTile == tileTo);
            Game1.Instance.SoundManager.PlayRandom(new string[] {Game1.SOUND_ROLAN_ATTACK1, Game1.SOUND_ROLAN_ATTACK2, Game1.SOUND_ROLAN_ATTACK3 });

            if (target != null)
            {
                // Characters take precedence over objects when both are on the tile.
                var result = MapModel.EventArgsMeleeKill(target);
                result.Type = MapEventType.RolanBash;

                return result;
            }
            if (targetObject != null)
            {
                // The default arguments apply here: one object pushed a distance of one tile.
                var result = MapModel.EventArgsAdvanceOnTile(Self, tileTo, ShieldPushAction.PushCharOrObj(Self, targetObject,MapModel));
                
            return result;
            }

            return null;
        }
    }
}
