/*
 * Shows a full-screen offer to unlock the full game. Show creates the popup, adds it to the active
 * screen and hooks the Android back press; a back press closes the popup and marks the press as
 * cancelled. The nested Content builds everything visible: a black backdrop, four text blocks and
 * two buttons. The purchase button calls Game1.BuyFullVersion, then closes the popup on success or
 * shows a notification on failure. The back button switches to the main menu screen.
 */
using Microsoft.Xna.Framework;
using VikingTales.Common.Common.Controls;
using VikingTales.Common.Common.Display;
using VikingTales.Common.Display;

namespace VikingTales.Common.Controls
{
	class ConfirmPurchasePopup : BasePopup
	{
		public ConfirmPurchasePopup() : base(0)
		{
			AddChild(new Content(this));

			Priority = 2;
		}

		public static void Show()
		{
		    var popup = new ConfirmPurchasePopup();

            Game1.Instance.ScreenManager.ActiveScreen.AddChild(popup);
            // The handler is attached only after the popup is on screen, and Close is where the
            // matching removal happens.
            Game1.Instance.AndroidPressBack += popup._AndroidClose;
		}

		void _AndroidClose(object sender, System.ComponentModel.CancelEventArgs e)
		{
			Close();
			// Close runs first. Setting Cancel then tells whatever raised the back-press event
			// that the press was consumed here.
			e.Cancel = true;
		}

		public override void Close()
		{
			base.Close();
			Game1.AndroidPressBack -= _AndroidClose;
		}

		#region IYesNoPopup Like implementation

		class Content : DisplayObjectContainer
		{
			public Content(ConfirmPurchasePopup parent)
			{
				// The backdrop covers the whole scaled display and is the first child of Content,
				// ahead of the text and buttons.
				var rect = new RectangleShape(Game1.ScaledDisplayWidth, Game1.ScaledDisplayHeight, Color.Black) { IsFilled = true };
				AddChild(rect);// add blackening rectangle

				// Each text block is 80% of the display width and placed at x = 10% of it, which
				// centres the column. For example, a width of 800 gives x 80 and a 640-wide block.
				// Heights are given in points and multiplied by ScreenPoint.
				TextBlock text = new TextBlock(Game1.ScaledDisplayWidth*0.8f)
				{
					Text = Localization.LocalResources.ConfirmPurchasePopup_UNLOCKFULLGAME,
					TextColor = Colors.Yellow2,
					FontSize = 16*Game1.ScreenPoint,
					TextHAlignment = TextHAlignment.Center
				};
				AddChild(text, Game1.ScaledDisplayWidth * 0.1f, 18 * Game1.ScreenPoint);

				text = new TextBlock(Game1.ScaledDisplayWidth * 0.8f)
				{
					Text = Localization.LocalResources.ConfirmPurchasePopup_ThisVersionOfTheGameContain,
					TextColor = Colors.Yellow2,
					FontSize = 16*Game1.ScreenPoint,
					TextHAlignment = TextHAlignment.Left
				};
				AddChild(text, Game1.ScaledDisplayWidth * 0.1f, 57 * Game1.ScreenPoint);

				text = new TextBlock(Game1.ScaledDisplayWidth * 0.8f)
				{
					Text = Localization.LocalResources.ConfirmPurchasePopup_RidiculouslyStupidText,
					TextColor = Colors.Yellow2,
					FontSize = 16 * Game1.ScreenPoint,
					TextHAlignment = TextHAlignment.Left
				};
				AddChild(text, Game1.ScaledDisplayWidth * 0.1f, 250 * Game1.ScreenPoint);

				text = new TextBlock(Game1.ScaledDisplayWidth * 0.8f)
				{
					Text = Localization.LocalResources.FullVersionPopup_Discount,
					TextColor = "d69c41".ToColor(),
					FontSize = 16 * Game1.ScreenPoint,
					TextHAlignment = TextHAlignment.Left
				};
				AddChild(text, Game1.ScaledDisplayWidth * 0.1f, 326*Game1.ScreenPoint);

				var triangle = new SpriteDisplayObject("interface/yes_no_triangle");
				// The label is shifted right of the triangle sprite by the sprite's scaled width
				// plus 3, and the triangle is moved 7 down. The button's left edge sits 100 scaled
				// points in from the right display edge, on the same 385-point row as the back
				// button.
				var buyButton = new Button(Localization.LocalResources.ConfirmPurchasePopup_PURCHASE, 150, 20);
				{
					buyButton.TextBlock.TextColor = Microsoft.Xna.Framework.Color.White;
					buyButton.TextBlock.FontSize = 14;
					buyButton.TextBlock.TextHAlignment = TextHAlignment.Left;
				    buyButton.Scale = Game1.ScreenPoint;
				    // BuyFullVersion reports its outcome through the callback. True closes the
				    // whole popup through parent; false leaves it open and shows a "FAILED"
				    // notification.
				    buyButton.Click += (s, e) => Game1.BuyFullVersion(result =>
				    {
				        if (result)
				        {
				            parent.Close();
				        }
				        else
				        {
				            Notification.Show("FAILED");
				        }
				    });
				    buyButton.AddChild(triangle);
				    buyButton.TextBlock.X = triangle.Width * triangle.Scale + 3;
				    triangle.Y = 7;
				    AddChild(buyButton, Game1.ScaledDisplayWidth - 100 * Game1.ScreenPoint, 385*Game1.ScreenPoint);
				}

				triangle = new SpriteDisplayObject("interface/yes_no_triangle");
				var cancelButton = new Button(Localization.LocalResources.ConfirmPurchasePopup_BACK, 100, 20);
				{
					cancelButton.TextBlock.TextColor = Microsoft.Xna.Framework.Color.White;
					cancelButton.TextBlock.FontSize = 16;
					cancelButton.TextBlock.TextHAlignment = TextHAlignment.Left;
				    cancelButton.Scale = Game1.ScreenPoint;
					// Back leaves the offer by activating the main menu screen and does not call
					// Close itself.
					cancelButton.Click += (s, e) => Game1.ScreenManager.ActivateMainMenuScreen();
					cancelButton.AddChild(triangle);
				    cancelButton.TextBlock.X = triangle.Width*triangle.Scale + 3;
					triangle.Y = 7;
					AddChild(cancelButton, Game1.ScreenPoint*16, 385*Game1.ScreenPoint);
				}
			}
		}
		#endregion

	}
}
