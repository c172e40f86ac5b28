using Microsoft.Xna.Framework;

namespace TinyTween
{
    public partial class QuaternionTween : Tween<Quaternion>
    {
        /// <summary>
        /// LerpFunc supplies the interpolation between start and end values for this type.
        /// </summary>
        public QuaternionTween()
            : base(LerpFunc)
        {
        }
    }
}
