/*
 * A Tween of Quaternion values that interpolates between its endpoints with Quaternion.Lerp.
 */
using Microsoft.Xna.Framework;

namespace TinyTween
{
    public partial class QuaternionTween : Tween<Quaternion>
    {
        static readonly LerpFunc<Quaternion> LerpFunc = Quaternion.Lerp;

        public QuaternionTween()
            : base(LerpFunc)
        {
        }
    }
}
