/*
 * Shows a ghost that can vanish and reappear: an idle loop plus one-shot disappearing and
 * appearing sprites, each with its own sound, with the shadow hidden while the ghost is gone.
 */
using System;
using VikingTales.Common.Model.Characters;

namespace VikingTales.Common.View.Characters
{
    class GhostCharacterView : CharacterView
    {
        public GhostCharacterView(CharacterModel characterModel) : base(characterModel)
        {
            AddAnimations(200, "characters/ghost_idle_0");
            AddAnimations(100, "characters/ghost_disappearing_0", "characters/ghost_appearing_0");
            // Indices 1 and 2 are the disappearing and appearing sprites; both start stopped and
            // hidden, so only the idle loop shows.
            Animations[1].Visible = false;
            Animations[1].Loop = false;
            Animations[1].Stop();
            Animations[2].Visible = false;
            Animations[2].Loop = false;
            Animations[2].Stop();
        }

        public void Appear(Action onDone)
        {
            Animations[0].Visible = false;
            Animations[2].Visible = true;
            
            Game1.SoundManager.PlaySound(Game1.SOUND_APPEARING_GHOST, false);
            
            Animations[2].Start(() =>
            {
                Animations[2].Visible = false;
                Animations[0].Visible = true;
                // The shadow returns only once the appearing animation has ended.
                IsShadowVisible = true;
                onDone();
            });
        }

        public void Disappear(Action onDone)
        {
            Game1.SoundManager.PlaySound(Game1.SOUND_DISAPPEARING_GHOST, false);

            Animations[0].Visible = false;
            Animations[1].Visible = true;
            IsShadowVisible = false;
            Animations[1].Start(() =>
            {
                // After vanishing, no sprite stays visible and the shadow stays hidden until
                // Appear is called.
                Animations[1].Visible = false;
                onDone();
            });
        }

        protected override Tuple<string, float> DeathAnimation
        {
            get
            {
                return new Tuple<string, float>("characters/ghost_Death_0", 40);
            }
        }
    }
}
