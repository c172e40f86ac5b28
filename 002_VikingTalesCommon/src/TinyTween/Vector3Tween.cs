using Microsoft.Xna.Framework;

namespace TinyTween
{
    public partial class Vector3Tween : Tween<Vector3>
    {
        /// <summary>
        /// LerpFunc supplies the interpolation between start and end values for this type.
        /// </summary>
        public Vector3Tween()
            : base(LerpFunc)
        {
        }
    }
}
