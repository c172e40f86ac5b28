/*
 * Draws one row of a scrollable menu: a cell button holding a text block, an optional icon and an
 * optional remove button. A tap runs the given action only while IsEnabled is true. A hold on the
 * row shows the description in a popup, titled with descriptionName or the row text.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input.Touch;
using VikingTales.Common.Controls;
using VikingTales.Common.Common.Controls;
using VikingTales.Common.Dependency;
using VikingTales.Common.Display;
using VikingTales.Common.Model;
using Color = Microsoft.Xna.Framework.Color;

namespace VikingTales.Common.View.Menus
{
    class ScrollableMenuItem : DisplayObjectContainer
    {
        private readonly String _description;
        private readonly String _imgName;
        private readonly System.Action _onImageHold;
        private readonly String _descriptionName;
        public TextBlock TextBlock { get; private set; }
        public Button Button { get; private set; }
        public Button RemoveButton { get; private set; }

        public bool IsEnabled { get; set; }
        public bool DoNotScroll { get; set; }

        public SpriteDisplayObject Icon { get; private set; }
        public ScrollableMenuItem(string imgName = null, System.Action action = null, String description = null, System.Action onImageHold = null, System.Action onRemove = null, String descriptionName = null)
        {
            _descriptionName = descriptionName;
            // Rows start enabled; a caller can clear this later to block taps.
            IsEnabled = true;
            _onImageHold = onImageHold;
            _description = description;
            // An alpha of 1 keeps a button without an action at full opacity instead of fading it.
            Button = new Button("interface/inventory_cell") {AlphaWhenDisabled = 1.0f};
            AddChild(Button);
            TextBlock = new TextBlock(126, 40, TextVAlignment.Center) { TextColor = Colors.Yellow1, TextHAlignment = TextHAlignment.Center, FontSize = 14, Priority = 1, EnableCaching = false };
            // The text sits 47 units in, leaving room on the left for the icon placed at 8,7.
            Button.AddChild(TextBlock, 47, 3);
            
            if (imgName != null)
            {
                // Items built without an image get no Icon, and _imgName stays null.
                _imgName = imgName;
                Icon = new SpriteDisplayObject(_imgName);
                Button.AddChild(Icon, 8, 7);
                // Scales the icon to 36 units wide whatever the source size: a 72 wide image gets
                // a scale of 0.5.
                Icon.Scale = 36/Icon.Width;
            }

            Button.HighlightColor = Color.FromNonPremultiplied(0xFF, 0xCC, 0x29, 0x32);

            if (action != null)
            {
                Button.Click += delegate
                                    {
                                        // Checked at click time, so setting IsEnabled after
                                        // construction still blocks the action.
                                        if (IsEnabled)
                                        {
                                            action();
                                        }
                                    }; 
            }
            else
            {
                // With no action to run, the button itself is disabled.
                Button.IsButtonEnabled = false;
            }
           
            // The remove button is only added while the map's tutorial stage is Off.
            if (onRemove != null && Game1.Instance.GameState.MapModel.TutorialStage == (int)TutorialStage.Off)
            {
                RemoveButton = new Button("interface/inventory_cell_drop_item_button") { Priority = 1 };
                // Placed at the top right, using the item's Width as it is at this point in the
                // constructor.
                Button.AddChild(RemoveButton, Width - RemoveButton.Width, 0);
                RemoveButton.Click += (s,e) => 
                    {
                        onRemove();
                    };
            }
        }

        #region Overrides of DisplayObjectContainer

        public override void OnGesture(TouchGestureArgs args)
        {
            // A gesture already handled by another control is ignored.
            if (args.IsHandled)
            {
                return;
            }

            // Gestures outside this row's bounds are left for other rows.
            if (!IsHit(args.Gesture.Position)) return;

            if (args.Gesture.GestureType == GestureType.Hold)
            {
                if (!String.IsNullOrEmpty(_description))
                {
                    DescriptionPopup.Show(_descriptionName ?? TextBlock.Text, _description, _imgName);
                }
                // A hold is marked handled even when there is no description to show.
                args.IsHandled = true;
            }
        
            // The base still receives the gesture, already marked handled after a hold.
            base.OnGesture(args);
        }

        #endregion
    }
}
