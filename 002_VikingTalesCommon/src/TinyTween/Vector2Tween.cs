/*
 * Tween of Vector2 values that interpolates between them with Vector2.Lerp.
 */
using Microsoft.Xna.Framework;

namespace TinyTween
{
  public partial class Vector2Tween : Tween<Vector2>
  {
    static readonly LerpFunc<Vector2> LerpFunc = Vector2.Lerp;

    public Vector2Tween() : base(LerpFunc)
    {
    }
  }
}
