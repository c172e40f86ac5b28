/*
 * Shows a golem with an idle loop and a one-shot attack animation, which Attack plays before
 * returning to idle.
 */
using System;
using VikingTales.Common.Display;
using VikingTales.Common.Model.Characters;

namespace VikingTales.Common.View.Characters
{
    class GolemCharacterView : CharacterView
    {
        public GolemCharacterView(CharacterModel characterModel) : base(characterModel)
        {
            AddAnimations(1000, "characters/golem_idle_0");
            AddAnimations(80, "characters/golem_attack_0");
            Animations[1].Loop = false;
            Animations[1].Stop();
            Animations[1].Visible = false;
            // The attack sprite stays stopped and hidden until Attack shows it and starts it.
            Animations[1].AutoHide = false;
        }

        public void Attack(Action onDone)
        {
            Animations[0].Visible = false;
            Animations[1].Visible = true;
            Animations[1].Start(() =>
            {
                // Idle is restored before onDone, so the caller sees the golem back in its resting
                // pose.
                Animations[1].Visible = false;
                Animations[0].Visible = true;
                onDone();
            });
        }

        protected override Tuple<string, float> DeathAnimation
        {
            get
            {
                return new Tuple<string, float>("characters/golem_death_00", 50);
            }
        }
    }
}
