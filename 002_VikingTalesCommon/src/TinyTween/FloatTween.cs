/*
 * A tween over floats that uses linear interpolation: start 2, end 10 and progress 0.25 give 2 + 8
 * × 0.25 = 4.
 */
namespace TinyTween
{
    public partial class FloatTween : Tween<float>
    {
        static readonly LerpFunc<float> LerpFunc = LerpFloat;

        public FloatTween()
            : base(LerpFunc)
        { }

        static float LerpFloat(float start, float end, float progress)
        {
            return start + (end - start) * progress;
        }
    }
}
