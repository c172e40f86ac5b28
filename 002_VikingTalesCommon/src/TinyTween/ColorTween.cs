/*
 * Tween over Color values that interpolates between endpoints using Color.Lerp.
 */
using Microsoft.Xna.Framework;

namespace TinyTween {
	public partial class ColorTween : Tween<Color> {
        static readonly LerpFunc<Color> LerpFunc = Color.Lerp;

        public ColorTween() : base(LerpFunc) { }
	}
}
