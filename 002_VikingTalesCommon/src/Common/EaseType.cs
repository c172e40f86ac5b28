/*
 * Easing choices; SetEase in TweenerSystem treats every value but Linear as QuadraticEaseInOut.
 */
namespace VikingTales.Common.Common
{
    public enum EaseType
    {
        Linear,
        QuadraticEaseInOut
    }
}
