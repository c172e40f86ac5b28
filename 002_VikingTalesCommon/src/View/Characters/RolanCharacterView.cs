/*
 * Shows Rolan armed or axeless, and handles turning to stone and back with one-shot animations.
 * The _stoning flag hides the normal sprites while the stone sprite is shown. Stone sets it, or
 * Update sets it when the model is already in the Stone state. It is cleared when the destoning
 * animation ends.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using VikingTales.Common.Display;
using VikingTales.Common.Model.Characters;

namespace VikingTales.Common.View.Characters
{
    class RolanCharacterView : CharacterView
    {
        /// <summary>
        /// True from the start of stoning until the destoning animation finishes.
        /// </summary>
        private bool _stoning;

        public RolanCharacterView(CharacterModel characterModel) : base(characterModel)
        {
            AddAnimations(1000, "characters/rolan_Armed_0", "characters/rolan_Axeless_0");
            AddAnimations(40, "characters/rolan_Stoning_0");
            AddAnimations(80, "characters/rolan_Destoning_0");

            Animations[2].Loop = false;
            Animations[2].Stop();
            Animations[2].Visible = false;
            Animations[2].AutoHide = false;

            Animations[3].Loop = false;
            Animations[3].Stop();
            Animations[3].Visible = false;
            Animations[3].AutoHide = false;
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);

            if (SuspendUpdate)
            {
                return;
            }

            var pcm = (PlayerCharacterModel)CharacterModel;

            Animations[0].Visible = pcm.HasAxe && !_stoning;
            Animations[1].Visible = !pcm.HasAxe && !_stoning;

            // Starts stoning with no callback when the model has reached the Stone state without
            // Stone being called; the flag keeps it from restarting every frame.
            if (pcm.State == PlayerCharacterState.Stone && !_stoning)
            {
                _stoning = true;
                
                Animations[2].Visible = true;
                Animations[2].Start(null);
            }
        }

        public void Stone(Action onDone)
        {
            _stoning = true;
            
            Animations[2].Visible = true;
            // The stone sprite is never hidden here, so it stays on screen until Destone.
            Animations[2].Start(onDone);
        }

        public void Destone(Action onDone)
        {
            Animations[2].Visible = false;
            Animations[3].Visible = true;
            Animations[3].Start(() =>
            {
                Animations[3].Visible = false;
                _stoning = false;
                onDone();
            });
        }

        protected override Tuple<string, float> DeathAnimation
        {
            get
            {
                return new Tuple<string, float>("characters/rolan_Death_0", 70);
            }
        }

        protected override IEnumerable<AnimatedDisplayObject> NormalStateAnimations
        {
            // Leaves out the stoning and destoning sprites so that ending a stun does not replay
            // them.
            get { return Animations.Where(x => x.Visible && x != Animations[3] && x != Animations[2]); }
        }
    }
}
