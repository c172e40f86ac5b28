/*
 * A text block that becomes editable when tapped. A tap inside the control enters edit mode: it
 * shows the on-screen keyboard with this control as its receiver and draws a white border. A tap
 * outside while editing leaves edit mode, hiding the keyboard and removing the border.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input.Touch;
using VikingTales.Common.Dependency;
using VikingTales.Common.Display;

namespace VikingTales.Common.Common.Controls
{
    class TextEdit : TextBlock, ITextReciever
    {
        public bool IsInEdit { get; private set; }

        public TextEdit(float width = 0)
            : base(width)
        {
            
        }

        public TextEdit(float width, float height, TextVAlignment textVAlignment = TextVAlignment.Center)
            : base(width, height, textVAlignment)
        {

        }
        public void EnterEdit()
        {
            Registrar.Service.SetKeyboardVisible(true, this);
            IsInEdit = true;
            BorderColor = Color.White;
            
        }

        public void ExitEdit()
        {
            BorderColor = null;
            Registrar.Service.SetKeyboardVisible(false, this);
            IsInEdit = false;
            ClearTexture();
        }

        public override void OnGesture(TouchGestureArgs args)
        {
			if (args.Gesture.GestureType == GestureType.Tap)
			{
			    // A tap only changes state when it crosses the edit boundary, either outside while
			    // editing or inside while not. Other taps leave the state and IsHandled as they
			    // are, and the base handler runs for every gesture.
			    if (IsInEdit && !IsHit(args.Gesture.Position))
			    {
                    ExitEdit();
			        args.IsHandled = true;
			    }
			    else if (!IsInEdit && IsHit(args.Gesture.Position))
			    {
			        EnterEdit();
			        args.IsHandled = true;
			    }
			}
            base.OnGesture(args);
        }
    }
}
