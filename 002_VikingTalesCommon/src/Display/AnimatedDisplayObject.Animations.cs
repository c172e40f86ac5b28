using System.Linq;
using TexturePackerLoader;

namespace VikingTales.Common.Display
{
    partial class AnimatedDisplayObject
    {
        /// <summary>
        /// Each name is the first frame of an animation in the main atlas; their frames play one
        /// after another at Speed milliseconds a frame.
        /// </summary>
        public void InitAnimations(string[] names)
        {
            var sheet = Game1.SpriteSheetAtlas1;
            AnimNames = names.SelectMany(x => AnimationManager.GetFrames(sheet, x)).ToArray();
            AnimationManager = new AnimationManager(sheet, AnimNames, Speed);
        }
    }
}
