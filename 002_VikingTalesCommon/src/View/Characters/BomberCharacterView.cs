/*
 * Shows a bomber skeleton as one of two looping sprites, armed or unarmed, chosen each frame from
 * its BomberAI's IsArmed flag, and names its one-shot death animation.
 */
using Microsoft.Xna.Framework;
using System;
using VikingTales.Common.Display;
using VikingTales.Common.Model.AI;
using VikingTales.Common.Model.Characters;

namespace VikingTales.Common.View.Characters
{
    class BomberCharacterView : CharacterView
    {
        protected AnimatedDisplayObject UnArmedAnimation { get; set; }
        protected AICharacterModel _aiCharModel;
        protected BomberAI _bomberAI;

        public BomberCharacterView(CharacterModel characterModel) : base(characterModel)
        {
            // Both casts throw unless the model is an AICharacterModel whose AI is a BomberAI;
            // CreateView builds this view only for MonsterType.Bomber.
            _aiCharModel = (AICharacterModel)characterModel;
            _bomberAI = (BomberAI)_aiCharModel.AI;
        
            AddAnimations(1000, "characters/skeleton_bomber_armed_001", "characters/skeleton_bomber_unarmed_001");
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);

            // base.Update returning early does not stop this override, so the check is repeated
            // here; without it the armed or unarmed sprite would reappear over a running death
            // animation.
            if (SuspendUpdate)
            {
                return;
            }

            Animations[0].Visible = _bomberAI.IsArmed;
            Animations[1].Visible = !_bomberAI.IsArmed;
        }

        protected override Tuple<string, float> DeathAnimation
        {
            get
            {
                return new Tuple<string, float>("characters/skeleton_bomber_death_00", 50);
            }
        }
    }
}
