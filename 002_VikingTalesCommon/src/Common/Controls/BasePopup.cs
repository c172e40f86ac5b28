/*
 * When AutoClose is set, a tap that nothing else handled closes the popup. base.OnGesture runs
 * first, so children can mark the gesture handled and keep the popup open.
 */
using VikingTales.Common.Display;

namespace VikingTales.Common.Common.Controls
{
    partial class BasePopup
    {
        public bool AutoClose { get; set; }

        public override void OnGesture(TouchGestureArgs args)
        {
            base.OnGesture(args);

            if (!AutoClose || args.IsHandled)
                return;

            if (args.Gesture.GestureType == Microsoft.Xna.Framework.Input.Touch.GestureType.Tap)
            {
                Close();
            }
        }
    }
}
