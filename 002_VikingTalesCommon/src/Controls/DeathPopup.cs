using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input.Touch;
using VikingTales.Common.Common.Controls;
using VikingTales.Common.Common.Display;
using VikingTales.Common.Display;
using VikingTales.Common.Model.Characters;

namespace VikingTales.Common.Controls
{
	/// <summary>
	/// Game-over popup where the player enters a name; a tap outside the name field saves the score
	/// and runs the completion callback.
	/// </summary>
	class DeathPopup : BasePopup
	{
		private Action _onDone;
		private DeathPopup.Content _content;

		public DeathPopup() : base(0)
		{
			Scale = Game1.Scale;
			Priority = 2;
			// Lets touches pass through the first child so they reach the content and the gesture
			// handling below.
			Children.First().StopTouchPropagation = false;
			_content = new DeathPopup.Content {Priority = 1};
			AddChild(_content);
		}

	    /// <summary>
	    /// True from the moment the fade-in finishes until Close, so other code can tell the
	    /// game-over popup is up.
	    /// </summary>
	    public static bool IsVisible { get; private set; }

		/// <summary>
		/// Fades a black rectangle in over 100 ms, then switches to the lose music and fades the
		/// popup in over 500 ms; the rectangle is removed only after the popup is fully visible.
		/// </summary>
		public static void Show(Action onDone)
		{
		    var parent = Game1.Instance.ScreenManager;
			var rect = new RectangleShape(Game1.Instance.ScaledDisplayWidth, Game1.Instance.ScaledDisplayHeight, Color.Black)
			{
				IsFilled = true,
				Priority = 20,
				Alpha = 0
			};
			parent.AddChild(rect);// add blackening rectangle
			
			parent.TweenFloat(0, 1, 100, c => rect.Alpha = c, () =>
			{
			    IsVisible = true;
			    Game1.Instance.SoundManager.StopAll();
			    Game1.Instance.SoundManager.PlaySound("Sounds/lose_loop", true);
				var popup = new DeathPopup
				{
					_onDone = onDone,
					Alpha = 0,
					Priority = 21
				};
				Game1.Instance.ScreenManager.AddChild(popup);
				parent.TweenFloat(0, 1, 500, c => popup.Alpha = c, () => parent.RemoveChild(rect));
			});
		}

	    public override void OnGesture(TouchGestureArgs args)
		{
			base.OnGesture(args);
			if (args.IsHandled)
				return;

                var pos = args.Gesture.Position;

		    var x = _content.NameEdit.GlobalX;
		    var y = _content.NameEdit.GlobalY;
		    var w = _content.NameEdit.Width * _content.NameEdit.GlobalScale;
		    var h = _content.NameEdit.Height * _content.NameEdit.GlobalScale;

		    // Widens the name field's hit area by 50 units on each side so it is easier to hit on
		    // touch screens.
		    var offset = 50;
		    if (pos.X > x - offset && pos.X < x + w + offset &&
		        pos.Y > y - offset && pos.Y < y + h + offset && !_content.NameEdit.IsInEdit)
		    {
		        _content.NameEdit.EnterEdit();
		    }

		    // A tap only counts as "done" when the field is not in edit mode, so a tap that opened
		    // the editor does not also save and close.
		    if (args.Gesture.GestureType == GestureType.Tap && !_content.NameEdit.IsInEdit)
		    {
                args.IsHandled = true;
                Game1.Instance.GameState.GameStatistics.UpdateLocalScore(_content.NameEdit.Text);
                Close();
                _onDone();
		    }
            else
		    {
		        // Every other gesture is swallowed so nothing under the popup reacts.
		        args.IsHandled = true;
		    }
		}

	    public override void Close()
	    {
	        IsVisible = false;
            base.Close();
	    }

	    public override void OnTouch(TouchGestureArgs state)
		{
			state.IsHandled = true;
		}

		private partial class Content : DisplayObjectContainer
		{
		    public TextEdit NameEdit { get; private set; }

		    /// <summary>
		    /// width is a fraction of the screen width and the block is centred horizontally; e.g.
		    /// width 0.8 leaves offset 0.1 on each side. height is in ScreenPoint units.
		    /// </summary>
		    private TextBlock _AddText(string text, float height, bool isFullWidth = false, Color? color = null,
				bool isRight = false, float width = 0.8f, bool center = false)
			{
				var offset = (1f - width) / 2;
				var txt = new TextBlock(isFullWidth ? Game1.Instance.ScaledDisplayWidth : Game1.Instance.ScaledDisplayWidth * width)
				{
					TextColor = color ?? Color.White,
					Text = text,
					TextHAlignment = isRight ? TextHAlignment.Right : isFullWidth ? TextHAlignment.Center : TextHAlignment.Left,
					FontSize = 16 * Game1.Instance.ScreenPoint
				};
				if (center)
				{
					txt.TextHAlignment = TextHAlignment.Center;
				}
				AddChild(txt, isFullWidth ? 0 : Game1.Instance.ScaledDisplayWidth * offset, Game1.Instance.ScreenPoint * height);
				return txt;
			}
		}
	}
}
