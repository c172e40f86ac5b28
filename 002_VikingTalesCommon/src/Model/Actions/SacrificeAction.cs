/*
 * Trades one of the actor's lives to heal another wounded player character by LivesHeal. Init
 * reads LivesHeal from the action info, and LivesHeal also serves directly as the level, capped at
 * 2. While the actor has one life or fewer, the action is disabled and a localized reason is
 * given. This means the sacrifice can never take the actor to zero.
 */
using System.Collections.Generic;
using VikingTales.Common.Model.Characters;
using System.Linq;
using VikingTales.Common.Localization;
namespace VikingTales.Common.Model.Actions
{
    class SacrificeAction : BaseAction
    {
        public SacrificeAction()
            : base( 0, 0,true)
        { }


        public override void Init(ActionInfo actionInfo)
        {
            base.Init(actionInfo);

            // Defaults to 1 when the info has no "livesHeal" value, which starts the action at
            // level 1.
            LivesHeal = actionInfo.GetValue<int>("livesHeal", 1);
        }

        public int LivesHeal { get; private set; }

        public override void LevelUp()
        {
            LevelUp("livesHeal", LivesHeal);
        }

        public override int Level
        {
            // Level is LivesHeal itself, so each level-up that raises livesHeal raises the heal
            // amount by the same step.
            get { return LivesHeal; }
        }

        public override int MaxLevel
        {
            get { return 2; }
        }

        public override IEnumerable<TileModel> GetAttackableTiles(MapModel mapModel)
        {
            return
                mapModel.Tiles.Where(x => x.PlayerCharacter != null && x.PlayerCharacter != Self && x.PlayerCharacter.Lives < x.PlayerCharacter.PlayerCharInfo.MaxLives)
                    .ToArray();
        }

        public override bool IsTargetedAction
        {
            get { return true; }
        }

        protected override MapEventArgs PerformInternal(TileModel tileTarget)
        {
            // The life is taken before healing. IsEnabled guarantees Lives is above 1 here, so 2
            // lives, for example, becomes 1, never 0.
            Self.Lives -= 1;
            tileTarget.PlayerCharacter.Lives += LivesHeal;

            var animation = MapModel.EventArgsCharacterAnimation(Self, Model.MapEventType.RolanaCast);
            animation.AddChild(MapModel.EventArgsHeal(tileTarget.PlayerCharacter));
            
            return animation;
        }

        public override bool IsEnabled
        {
            get { return base.IsEnabled && Self.Lives > 1; }
        }

        protected override IEnumerable<string> UnAvaibalityReasons
        {
            get
            {
                // Mirrors the Lives > 1 condition in IsEnabled, so the reason shown matches why
                // the action is off.
                if (Self.Lives <= 1)
                {
                    yield return LocalResources.AbilityText_Only1Life;
                }
            }
        }
    }
}
