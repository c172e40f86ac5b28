using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using VikingTales.Common.Common.Controls;
using VikingTales.Common.Display;

namespace VikingTales.Common.View.Menus
{
    /// <summary>
    /// One settings row; it can also react to a long press.
    /// </summary>
    class SettingsItemView : DisplayObjectContainer
    {
        public Button Button { get; private set; }
        public TextBlock TextBlock { get; private set; }

        public Action OnHold { get; set; }

        public SettingsItemView(string text, Action action)
        {
            throw new NotImplementedException();
        }

        //Для задержки
        public override void OnGesture(TouchGestureArgs args)
        {
            // The base handler runs first; a hold then calls OnHold and marks the gesture handled.
            base.OnGesture(args);
            if (args.Gesture.GestureType == GestureType.Hold)
                if (OnHold != null)
                {
                    OnHold();
                    args.IsHandled = true;
                }
        }
    }
}
