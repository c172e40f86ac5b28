/*
 * Builds a yes/no prompt in layers: the inherited translucent backdrop, then an inner container
 * holding an opaque black screen, rows of border tiles along the top and bottom edges, the prompt
 * text, an optional description and two buttons. Layout numbers are written for a 416-unit-tall
 * screen and multiplied by scaleFactor. Each button runs the caller's optional action and then
 * closes the popup through its parent, so the inner container only works while its parent is a
 * BasePopup.
 */
using Microsoft.Xna.Framework;
using System;
using VikingTales.Common.Common.Display;
using VikingTales.Common.Display;

namespace VikingTales.Common.Common.Controls
{
    partial class PopupYesNo : BasePopup
    {
        public PopupYesNo(string text, Action yesAction = null, Action noAction = null, string description = null)
            : base()
        {
            Priority = 3;
            var content = new Content(text, yesAction, noAction, description);
            AddChild(content);
        }

        class Content : DisplayObjectContainer
        {
            public Content(string text, Action yesAction = null, Action noAction = null, string description = null)
            {
                // Positions such as 101, 159 and 305 are in a 416-high reference. With an 832-high
                // display the factor is 2, so the prompt sits at y 202 and the buttons at y 610.
                var scaleFactor = Game1.ScaledDisplayHeight / 416f;
                var background = new RectangleShape(Game1.ScaledDisplayWidth, Game1.ScaledDisplayHeight, Color.Black)
                {
                    IsFilled = true
                };
                AddChild(background);
                var cornerTopLeft = new SpriteDisplayObject("interface/border") { Scale = Game1.ScreenPoint };
                AddChild(cornerTopLeft);
                var cornerBottomLeft = new SpriteDisplayObject("interface/border") { Scale = cornerTopLeft.Scale };
                // The bottom-left tile is raised by its own height, so its lower edge meets the
                // bottom of the screen.
                AddChild(cornerBottomLeft, x: 0, y: Game1.ScaledDisplayHeight - cornerBottomLeft.ActualHeight);
                // Rounding to two decimals before Ceiling keeps a ratio such as 10.001 at 10 tiles
                // instead of 11. An 800-wide screen with 64-wide tiles gives 12.5, so each row
                // gets 13 tiles.
                var cornersTopCount = (int)Math.Ceiling(Math.Round(Game1.ScaledDisplayWidth / cornerTopLeft.ActualWidth, 2));
                // Starts at 1 because tile 0 in each row is the corner already added. Each pass
                // places one top tile and one bottom tile at the same x.
                for (int i = 1; i < cornersTopCount; i++)
                {
                    var cornerTop = new SpriteDisplayObject("interface/border") { Scale = cornerTopLeft.Scale };
                    AddChild(cornerTop, x: cornerTopLeft.ActualWidth * i, y: 0);

                    var cornerBottom = new SpriteDisplayObject("interface/border") { Scale = cornerTopLeft.Scale };
                    AddChild(cornerBottom, x: cornerTopLeft.ActualWidth * i, y: cornerBottomLeft.Y);
                }

                // A width of 80% of the screen placed at x 10% leaves equal margins, so centered
                // text is centered on the screen.
                var textBlock = new TextBlock(Game1.ScaledDisplayWidth * 0.8f)
                {
                    TextHAlignment = TextHAlignment.Center,
                    TextColor = Colors.Yellow2,
                    FontSize = 22 * scaleFactor,
                    Text = text
                };
                AddChild(textBlock, x: Game1.ScaledDisplayWidth * 0.1f, y: 101 * scaleFactor);

                // Only a null description is skipped; an empty string still adds the bordered
                // block.
                if (description != null)
                {
                    var descriptionTextBlock = new TextBlock(Game1.ScaledDisplayWidth / 3 - 32)
                    {
                        BorderColor = Color.White,
                        TextHAlignment = TextHAlignment.Left,
                        Text = description,
                        FontSize = 16,
                        Scale = 3,
                        TextColor = Colors.Yellow2,
                    };
                    // Centered horizontally using its ActualWidth. Its font size and scale are
                    // fixed values, not multiplied by scaleFactor.
                    AddChild(descriptionTextBlock, x: (Game1.ScaledDisplayWidth - descriptionTextBlock.ActualWidth) / 2, y: 159 * scaleFactor);
                }

                var yesTriangle = new SpriteDisplayObject("interface/yes_no_triangle") { Scale = 1f, OverlayColor = Colors.Yellow2 };
                var yesButton = new Button(Localization.LocalResources.PopupYesNo_YES, 60, 20)
                {
                    TextBlock =
                    {
                        TextColor = Colors.Yellow2,
                        FontSize = 16,
                        TextHAlignment = TextHAlignment.Left
                    },
                    Scale = scaleFactor
                };
                // The action runs before Close, so it still sees the popup attached. Parent is the
                // PopupYesNo that this content was added to.
                yesButton.Click += (s, e) =>
                {
                    if (yesAction != null)
                        yesAction();
                    ((BasePopup)Parent).Close();
                };
                yesButton.AddChild(yesTriangle);
                {
                    // Moves the label to the right of the triangle by the triangle's scaled width
                    // plus 3, and lowers the triangle by 7.
                    yesButton.TextBlock.X = yesTriangle.Width * yesTriangle.Scale + 3;
                    yesTriangle.Y = 7;
                }
                AddChild(yesButton, x: Game1.ScaledDisplayWidth * 0.15f, y: 305 * scaleFactor);

                var noTriangle = new SpriteDisplayObject("interface/yes_no_triangle") { Scale = 1f, OverlayColor = Colors.Yellow2 };
                var noButton = new Button(Localization.LocalResources.PopupYesNo_NO, 60, 20)
                {
                    TextBlock =
                    {
                        TextColor = Colors.Yellow2,
                        FontSize = 16,
                        TextHAlignment = TextHAlignment.Left
                    },
                    Scale = scaleFactor
                };
                noButton.Click += (s, e) =>
                    {
                        if (noAction != null)
                            noAction();
                        ((BasePopup)Parent).Close();
                    };
                noButton.AddChild(noTriangle);
                {
                    noButton.TextBlock.X = noTriangle.Width * noTriangle.Scale + 3;
                    noTriangle.Y = 7;
                }
                // Right-aligns the no button at 85% of the width, mirroring the yes button's 15%.
                // With an 800-wide display, Width 60 and Scale 2, x is 680 - 120 = 560.
                AddChild(noButton, x: Game1.ScaledDisplayWidth * 0.85f - noButton.Width * noButton.Scale, y: 305 * scaleFactor);
            }
        }
    }
}
