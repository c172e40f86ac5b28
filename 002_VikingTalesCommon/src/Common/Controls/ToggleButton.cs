/*
 * A button that flips a toggled flag on each click and shows a filled rectangle over itself while
 * it is toggled and enabled. Buttons under the same parent with the same non-negative GroupIndex
 * act as a radio group. Turning one on turns the others off, and turning the last one off turns it
 * straight back on. Toggled fires on each real change of the flag, including changes the group
 * makes to other members.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using VikingTales.Common.Common.Display;

namespace VikingTales.Common.Common.Controls
{
    class ToggleButton : Button
    {
        private bool _isToggled;
        private readonly RectangleShape _toggleRect;

        public Color ToggleColor { get; private set; }

        public bool IsToggled
        {
            get { return _isToggled; }
            set 
            {
                // Setting the same value neither raises Toggled nor touches the rectangle, so the
                // group loop only notifies buttons whose state really changes.
                if (_isToggled != value)
                {
                    _isToggled = value;
                    _toggleRect.Visible = value;
                    if (Toggled != null)
                        Toggled(this, EventArgs.Empty);
                }
            }
        }

        public int GroupIndex { get; set; }

        public event EventHandler Toggled;

        public ToggleButton(string text, float width, float height, Color? backgroundColor = null, Color? toggleColor = null) : base(text, width, height, backgroundColor)
        {
            ToggleColor = toggleColor ?? Color.Navy*.6f;
            TextBlock.Priority = 1;
            // -1 means no group, so a new button toggles on its own until a group is assigned.
            GroupIndex = -1;
            _toggleRect = new RectangleShape(width, height, ToggleColor) {IsFilled = true, Visible = false};
            AddChild(_toggleRect);

            Click += (s, e) =>
            {
                IsToggled = !IsToggled;
                _UnToggleGroup();
            };
        }

        private void _UnToggleGroup()
        {
            if (GroupIndex == -1)
                return;

            // The group is every ToggleButton under the same parent with the same GroupIndex.
            var buttons = Parent.Children.OfType<ToggleButton>().Where(x => x.GroupIndex == GroupIndex).ToArray();
            //untoggle all buttons in the group when a button toggles itself on, false otherwise
            if (IsToggled)
            {
                foreach (var button in buttons)
                {
                    // Clicking a button that is already on first sets it off, then the else branch
                    // finds no toggled member and sets it on again, so Toggled fires twice.
                    button.IsToggled = button == this;
                }
            }
            else //always one button must be toggled on in the group
            {
                if (!buttons.Any(x => x.IsToggled))
                    IsToggled = true;
            }
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
            // This runs every frame and overrides the visibility set by IsToggled, hiding the
            // rectangle while the button is disabled.
            if (!IsButtonEnabled)
            {
                _toggleRect.Visible = false;
            }
            else
                _toggleRect.Visible = IsToggled;
        }
    }
}
