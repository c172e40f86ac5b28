/*
 * Shows the final boss as five state sprites, each with its own speed, with one shown per
 * remaining life, and always reports a custom death that comes with a screen flash.
 */
using System;
using System.Linq;
using VikingTales.Common.Display;
using VikingTales.Common.Model.Characters;

namespace VikingTales.Common.View.Characters
{
    class BossFinalCharacterView : CharacterView, IUpdateState
    {
        public BossFinalCharacterView(CharacterModel characterModel) : base(characterModel)
        {
            AddAnimations(1500, "characters/boss2_state1_0");
            AddAnimations(1350, "characters/boss2_state2_0");
            AddAnimations(1200, "characters/boss2_state3_0");
            AddAnimations(1100, "characters/boss2_state4_0");
            // The states are added one call at a time because each has a different speed; their
            // order fixes the index that UpdateState picks.
            AddAnimations(250, "characters/boss2_state5_0");

            Animations.Skip(1).ForEach(x => x.Visible = false);
        }

        public override void Death(Action onDone)
        {
            base.Death(onDone);

            Game1.ScreenManager.ShowBossFlash();
        }

        protected override Tuple<string, float> DeathAnimation
        {
            get { return new Tuple<string, float>("characters/boss2_death_00", 40); }
        }

        public override bool IsCustomDeath
        {
            get
            {
                return true;
            }
        }

        public void UpdateState()
        {
            var lives = ((AICharacterModel)Model).Lives;

            Animations.ForEach(x => x.Visible = false);

            // The index is 5 - lives: 5 lives shows the first state and 1 life the fifth.
            Animations[5-lives].Visible = true;
        }
    }
}
