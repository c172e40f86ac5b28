/*
 * Summons a wolf onto a clear neighbouring tile the actor can step on, with maximum lives set from
 * WolfLives. Init reads WolfLives with a default of 2, and LevelUp raises it; the level is
 * WolfLives minus one, capped at 3. Only one living wolf is allowed. If the wolf entry in the
 * game-state player list still has lives, a notification is shown and null is returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VikingTales.Common.Model.Characters;

namespace VikingTales.Common.Model.Actions
{
    class SummonWolfAction : BaseAction
    {
        public SummonWolfAction()
            : base(100, 0, false)
        { }

        public override void Init(ActionInfo actionInfo)
        {
            base.Init(actionInfo);
            WolfLives = actionInfo.GetValue<int>("wolfLives", 2);
        }

        public int WolfLives { get; private set; }

        public override void LevelUp()
        {
            LevelUp("wolfLives", WolfLives);
        }

        public override int Level
        {
            // The default of 2 lives gives level 1, and 4 lives gives the maximum level of 3.
            get { return WolfLives-1; }
        }

        public override int MaxLevel
        {
            get { return 3; }
        }

        public override IEnumerable<TileModel> GetAttackableTiles(MapModel mapModel)
        {
            
            return
                SelfTile.Neighbors.Where(x => x.IsClear && Self.CanStepOnTile(x)).ToArray();
        }

        public override bool IsTargetedAction
        {
            get { return true; }
        }

        protected override MapEventArgs PerformInternal(TileModel tileTarget)
        {
            // Single throws unless the game-state player list holds exactly one wolf entry.
            var wolf = Game1.Instance.GameState.PlayerInfo.Players.Single(x => x.Type == PlayerCharacterType.Wolf);
            if (wolf.Lives > 0)
            {
                Controls.Notification.Show(Localization.LocalResources.Message_WolfExists);
                return null;
            }
            // The check above reads the game-state entry, while this new model is the one added to
            // the map's PlayerCharacters.
            var newWolf = new PlayerCharacterModel(MapModel, PlayerCharacterType.Wolf) ;
            newWolf.StandOnTile = tileTarget;
            newWolf.PlayerCharInfo.MaxLives = WolfLives;
            // The wolf starts at full health, equal to WolfLives.
            newWolf.Lives = newWolf.PlayerCharInfo.MaxLives;
            MapModel.PlayerCharacters.Add(newWolf);
            

            return MapModel.EventArgsCreateCharacter(newWolf, MapModel.EventArgsCharacterAnimation(newWolf, MapEventType.WolfAppear));
        }
    }
}
