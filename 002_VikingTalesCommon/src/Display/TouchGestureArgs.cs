/*
 * Carries either a raw touch or a recognised gesture to handlers; each constructor sets only one
 * of them, so the other keeps its default value.
 */
using Microsoft.Xna.Framework.Input.Touch;

namespace VikingTales.Common.Display
{
    class TouchGestureArgs
    {
        public TouchLocation Touch { get; private set; }
        public GestureSample Gesture { get; private set; }
        public bool IsHandled { get; set; }

        public TouchGestureArgs(TouchLocation touch)
        {
            Touch = touch;
        }

        public TouchGestureArgs(GestureSample gesture)
        {
            Gesture = gesture;
        }
    }
}
