/*
 * Shows the first boss as one of three state sprites chosen from its remaining lives, and adds a
 * screen flash once its death animation starts.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using VikingTales.Common.Display;
using VikingTales.Common.Model.Characters;

namespace VikingTales.Common.View.Characters
{
    class Boss1CharacterView : CharacterView, IUpdateState
    {
        public Boss1CharacterView(CharacterModel characterModel) : base(characterModel)
        {
            // Cleared first so the three states added next sit at indices 0, 1 and 2.
            Animations.Clear();

            AddAnimations(1000, "characters/boss1_state1_0", "characters/boss1_state2_0", "characters/boss1_state3_0");
            
            Animations.Skip(1).ForEach(x => x.Visible = false);
        }

        protected override Tuple<string, float> DeathAnimation
        {
            get { return new Tuple<string, float>("characters/boss1_death_00", 70); }
        }


        public void UpdateState()
        {
            var lives = ((AICharacterModel)Model).Lives;

            // Only lives of exactly 3, 2 or 1 show a state; at 0 all three are hidden.
            Animations[0].Visible = (lives == 3);
            Animations[1].Visible = (lives == 2);
            Animations[2].Visible = (lives == 1);
        }

        public override void Death(Action onDone)
        {
            base.Death(onDone);

            Game1.ScreenManager.ShowBossFlash();
        }
    }
}
