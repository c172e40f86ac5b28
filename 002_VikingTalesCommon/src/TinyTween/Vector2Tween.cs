using Microsoft.Xna.Framework;

namespace TinyTween
{
  public partial class Vector2Tween : Tween<Vector2>
  {
    /// <summary>
    /// Passes LerpFunc to the base tween as the interpolation for Vector2 values.
    /// </summary>
    public Vector2Tween() : base(LerpFunc)
    {
    }
  }
}
