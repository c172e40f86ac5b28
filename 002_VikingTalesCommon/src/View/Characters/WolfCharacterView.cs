/*
 * Gives a wolf character an appearing clip on top of the base character view. The clip is
 * addressed as Animations[1] and kept hidden, stopped and non-looping until Appear runs. Appear
 * hides Animations[0], plays the clip once, then shows Animations[0] again and calls onDone. The
 * death animation is swapped for a wolf clip.
 */
using System;
using VikingTales.Common.Model.Characters;

namespace VikingTales.Common.View.Characters
{
    class WolfCharacterView : CharacterView
    {
        public WolfCharacterView(CharacterModel characterModel)
            : base(characterModel) 
        {
            AddAnimations(45, "characters/wolf_appearing_0");
            Animations[1].Visible = false;
            Animations[1].Stop();
            Animations[1].Loop = false;
        }

        protected override Tuple<string, float> DeathAnimation
        {
            get
            {
                return new Tuple<string, float>("characters/wolf_death_00", 80);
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
