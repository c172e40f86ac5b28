/*
 * Adds a one-shot appearing clip to a character view, addressed as Animations[1], and starts it
 * hidden and stopped. Appear hides Animations[0] while the clip plays, then restores it and calls
 * onDone. The death animation is replaced by a ghost-specific clip name and number.
 */
using System;
using VikingTales.Common.Model.Characters;

namespace VikingTales.Common.View.Characters
{
    class SpiritCharacterView : CharacterView
    {
        public SpiritCharacterView(CharacterModel characterModel)
            : base(characterModel)
        {
            AddAnimations(100, "characters/ghost_friendly_appearing_0");
            Animations[1].Visible = false;
            Animations[1].Loop = false;
            Animations[1].Stop();
        }

        protected override Tuple<string, float> DeathAnimation
        {
            get
            {
                return new Tuple<string, float>("characters/ghost_friendly_Death_0", 80);
            }
        }

        public void Appear(Action onDone)
        {
            Animations[0].Visible = false;
            Animations[1].Visible = true;
            Animations[1].Start(() =>
            {
                Animations[1].Visible = false;
                Animations[0].Visible = true;
                onDone();
            });
        }
    }
}
