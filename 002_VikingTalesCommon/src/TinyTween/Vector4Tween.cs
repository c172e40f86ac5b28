/*
 * A Tween of Vector4 values that interpolates with Vector4.Lerp.
 */
using Microsoft.Xna.Framework;

namespace TinyTween
{
    public partial class Vector4Tween : Tween<Vector4>
    {
        static readonly LerpFunc<Vector4> LerpFunc = Vector4.Lerp;

        public Vector4Tween()
            : base(LerpFunc)
        {
        }
    }
}
