/*
 * Shows Ragnar as one of four looping sprites, chosen each frame by whether the player model has
 * its axe and its shield; no death animation is added.
 */
using Microsoft.Xna.Framework;
using VikingTales.Common.Model.Characters;

namespace VikingTales.Common.View.Characters
{
    class RagnarCharacterView : CharacterView
    {
        public RagnarCharacterView(CharacterModel characterModel) : base(characterModel)
        {
            AddAnimations(1000, "characters/ragnar_Armed_0", "characters/ragnar_Shieldless_0", "characters/ragnar_Axeless_0", "characters/ragnar_Axeless_Shieldless_0");
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);

            var pcm = (PlayerCharacterModel) CharacterModel;

            // The four conditions exclude one another, so exactly one sprite is visible.
            Animations[0].Visible = pcm.HasAxe && pcm.HasShield;
            Animations[1].Visible = pcm.HasAxe && !pcm.HasShield;
            Animations[2].Visible = !pcm.HasAxe && pcm.HasShield;
            Animations[3].Visible = !pcm.HasAxe && !pcm.HasShield;
        }
    }
}
