/*
 * Shows Rolana with an idle loop and a one-shot casting animation, which Heal plays before
 * switching back to idle; no death animation is added.
 */
using System;
using VikingTales.Common.Model.Characters;

namespace VikingTales.Common.View.Characters
{
    class RolanaCharacterView : CharacterView
    {
        public RolanaCharacterView(CharacterModel characterModel)
            : base(characterModel)
        {
            AddAnimations(1000, "characters/rolana_idle_0");
            AddAnimations(80, "characters/rolana_cast_00");
            Animations[1].Loop = false;
            Animations[1].Stop();
            Animations[1].Visible = false;
            Animations[1].AutoHide = false;
        }

        public void Heal(Action onDone)
        {
            Animations[0].Visible = false;
            Animations[1].Visible = true;
            Animations[1].Start(() =>
            {
                Animations[1].Visible = false;
                // Idle is shown again before onDone, so callers continue from the resting pose.
                Animations[0].Visible = true;
                onDone();
            });
        }
    }
}
