/*
 * Game-over popup. Show fades a black rectangle in over the screen manager, then stops all sounds,
 * plays the lose sound, adds the DeathPopup and fades it in before removing the rectangle. Content
 * names the fallen hero and shows the score breakdown and name field from AddScore. OnGesture
 * opens the name field when a gesture lands near it; otherwise a tap saves the score under the
 * entered name, closes the popup and runs the onDone callback given to Show. The static IsVisible
 * is set just before the popup is created and cleared in Close.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input.Touch;
using VikingTales.Common.Common.Controls;
using VikingTales.Common.Common.Display;
using VikingTales.Common.Display;
using VikingTales.Common.Localization;
using VikingTales.Common.Model.Characters;

namespace VikingTales.Common.Controls
{
	class DeathPopup : BasePopup
	{
		private Action _onDone;
		private DeathPopup.Content _content;

		public DeathPopup() : base(0)
		{
			Scale = Game1.Scale;
			Priority = 2;
			// Clears StopTouchPropagation on the first child, which already exists before Content
			// is added here.
			Children.First().StopTouchPropagation = false;
			_content = new DeathPopup.Content {Priority = 1};
			AddChild(_content);
		}

	    public static bool IsVisible { get; private set; }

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
			
			// The first tween (duration 100) fades the backdrop to opaque, and the popup is built
			// only in its completion, so IsVisible and the sound change wait for the fade. The
			// second tween (duration 500) fades the popup in, and only then is the backdrop
			// removed.
			parent.TweenFloat(0, 1, 100, c => rect.Alpha = c, () =>
			{
			    IsVisible = true;
			    Game1.Instance.SoundManager.StopAll();
			    Game1.Instance.SoundManager.PlaySound(Game1.SOUND_LOSE, true);
				// Priority 21 is one above the backdrop's 20.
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

                // The hit box around the name field uses its global position, with width and
                // height scaled by GlobalScale, widened by 50 on every side. For example, x 100
                // and a scaled width of 200 accept gestures with X between 50 and 350.
                var pos = args.Gesture.Position;

		    var x = _content.NameEdit.GlobalX;
		    var y = _content.NameEdit.GlobalY;
		    var w = _content.NameEdit.Width * _content.NameEdit.GlobalScale;
		    var h = _content.NameEdit.Height * _content.NameEdit.GlobalScale;

		    var offset = 50;
		    if (pos.X > x - offset && pos.X < x + w + offset &&
		        pos.Y > y - offset && pos.Y < y + h + offset && !_content.NameEdit.IsInEdit)
		    {
		        _content.NameEdit.EnterEdit();
		    }

		    // This runs after the hit test, so if EnterEdit put the field into edit mode, IsInEdit
		    // is now true and the gesture does not end the popup. The score is stored under the
		    // field's text before Close, and _onDone runs last.
		    if (args.Gesture.GestureType == GestureType.Tap && !_content.NameEdit.IsInEdit)
		    {
                args.IsHandled = true;
                Game1.Instance.GameState.GameStatistics.UpdateLocalScore(_content.NameEdit.Text);
                Close();
                _onDone();
		    }
            else
		    {
		        // Gestures that do not finish the popup are marked handled as well.
		        args.IsHandled = true;
		    }
		}

	    public override void Close()
	    {
	        // Reset before the base close, so IsVisible reads false from here on.
	        IsVisible = false;
            base.Close();
	    }

		/// <summary>
		/// The title, GameStatistics' score lines (label on the left, value on the right; the victory
		/// bonus only after the portal) with the record flags, and the name field with its hint.
		/// addText(text, height, isRight) adds a line at height points. EndGamePopup shares it.
		/// </summary>
		internal static TextEdit AddScore(DisplayObjectContainer content, Func<string, float, bool, TextBlock> addText, string title)
		{
			// GetTotalScore is called before any line is built because it also sets
			// IsNewPersonalRecord and IsNewGlobalRecord, which the record lines below read.
			var game = Game1.Instance;
			var stats = game.GameState.GameStatistics;
			var score = stats.GetTotalScore();
			var titleText = addText(title, 30, false);
			titleText.FontSize = 32 * game.ScreenPoint;
			titleText.TextHAlignment = TextHAlignment.Center;

			var lines = new List<Tuple<string, string>>
			{
				Tuple.Create(LocalResources.Popup_Level, stats.Level.ToString()),
				Tuple.Create(LocalResources.Popup_BaseScore, stats.BaseScore.ToString()),
				Tuple.Create(LocalResources.Popup_PrayerBonus, "x" + stats.PrayerBonus.ToString("0.00"))
			};
			// The victory bonus line appears only for a run that ended through the portal,
			// matching the factor used in the score.
			if (stats.UsedPortalEndOfGame)
				lines.Add(Tuple.Create(LocalResources.Popup_VictoryBonus, "x" + stats.VictoryBonus.ToString("0.00")));
			lines.Add(Tuple.Create(LocalResources.Popup_TotalScore, score.ToString()));
			if (stats.IsNewPersonalRecord)
				lines.Add(Tuple.Create(LocalResources.Popup_NewPersonalRecord, ""));
			if (stats.IsNewGlobalRecord)
				lines.Add(Tuple.Create(LocalResources.Popup_NewGlobalRecord, ""));

			// Lines start at 120 points and step 30. With no portal and no records, the four lines
			// land at 120 to 210 and y ends at 240, so the hint sits at 260, the name field at 290
			// and the tap hint at 350.
			var y = 120f;
			foreach (var line in lines)
			{
				addText(line.Item1, y, false);
				addText(line.Item2, y, true);
				y += 30;
			}

			addText(LocalResources.Popup_EnterYourName, y + 20, false).TextHAlignment = TextHAlignment.Center;
			// The field's y is multiplied by ScreenPoint here because content.AddChild takes final
			// coordinates, unlike addText heights. An x of 20% of the width centres the 60%-wide
			// field.
			var x = game.ScaledDisplayWidth * 0.2f;
			var nameEdit = new TextEdit(game.ScaledDisplayWidth * 0.6f, 30 * game.ScreenPoint)
			{
				Text = game.Persistent.Name,
				TextColor = Colors.Yellow1,
				TextHAlignment = TextHAlignment.Center,
				FontSize = 18 * game.ScreenPoint
			};
			// A gray rectangle of the same size is added first, at the same position, as the
			// field's background.
			content.AddChild(new RectangleShape(nameEdit.Width, nameEdit.Height, Color.Gray), x, (y + 50) * game.ScreenPoint);
			content.AddChild(nameEdit, x, (y + 50) * game.ScreenPoint);
			addText(LocalResources.Popup_TapToContinue, y + 110, false).TextHAlignment = TextHAlignment.Center;
			return nameEdit;
		}

	    public override void OnTouch(TouchGestureArgs state)
		{
			// Every raw touch is marked handled.
			state.IsHandled = true;
		}

		private partial class Content : DisplayObjectContainer
		{
		    public TextEdit NameEdit { get; private set; }

		    public Content()
		    {
		        // The hero whose death ended the game.
		        var fallen = Game1.Instance.GameState.PlayerInfo.ActivePlayers.FirstOrDefault(x => x.Lives <= 0);
		        // Only the first active player with no lives left is named. If there is none, the
		        // line is skipped and the score lines keep their fixed heights.
		        if (fallen != null)
		            _AddText(fallen.Type.ToName() + " " + LocalResources.Popup_HasFallen, 80, false, null, false, 0.8f, true);
		        // AddScore's addText maps to _AddText with width 0.8 and isFullWidth false,
		        // passing isRight through so values align right within the same column as their
		        // labels.
		        NameEdit = AddScore(this, (text, height, isRight) => _AddText(text, height, false, null, isRight), LocalResources.DeathPopup_DEFEAT);
		    }

		    private TextBlock _AddText(string text, float height, bool isFullWidth = false, Color? color = null,
				bool isRight = false, float width = 0.8f, bool center = false)
			{
				// The offset centres a block of the given width fraction: width 0.8 gives 0.1, so
				// the block spans 10% to 90% of the display. Alignment takes isRight first, then
				// isFullWidth for centre, else left, and center overrides all three. Full-width
				// blocks start at x 0.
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
