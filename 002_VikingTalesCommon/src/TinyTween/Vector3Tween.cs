/*
 * A Tween of Vector3 values that interpolates with Vector3.Lerp.
 */
using Microsoft.Xna.Framework;

namespace TinyTween
{
    public partial class Vector3Tween : Tween<Vector3>
    {
        static readonly LerpFunc<Vector3> LerpFunc = Vector3.Lerp;

        public Vector3Tween()
            : base(LerpFunc)
        {
        }
    }
}
