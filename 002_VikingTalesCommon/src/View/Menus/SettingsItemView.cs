/*
 * A settings-menu row: a text button filled with black at 40% opacity and a size-14 label, plus an
 * optional OnHold callback for the hold gesture. The button and label are exposed, so SettingsView
 * keeps the TextBlock and rewrites the label when a setting changes.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using VikingTales.Common.Common.Controls;
using VikingTales.Common.Display;

namespace VikingTales.Common.View.Menus
{
    class SettingsItemView : DisplayObjectContainer
    {
        public Button Button { get; private set; }
        public TextBlock TextBlock { get; private set; }

        /// <summary>
        /// Optional. When null, a hold gesture gets only the base handling and is not marked
        /// handled here.
        /// </summary>
        public Action OnHold { get; set; }

        /// <summary>
        /// A 176 x 36 text button that runs action when clicked; TextBlock is the button's label.
        /// </summary>
        public SettingsItemView(string text, Action action)
        {
            // FromNonPremultiplied takes straight RGBA bytes and multiplies the colour channels by
            // the alpha, giving a faint highlight.
            Button = new Button(text, 176, 36, Color.Black * 0.4f) { HighlightColor = Color.FromNonPremultiplied(0xFF, 0xCC, 0x29, 0x32) };
            TextBlock = Button.TextBlock;
            TextBlock.TextColor = Colors.Yellow1;
            TextBlock.FontSize = 14;
            // The action is called inside a lambda, so a null action throws only when the button
            // is clicked, not during construction.
            Button.Click += (s, e) => action();
            AddChild(Button);
        }

        //Для задержки
        public override void OnGesture(TouchGestureArgs args)
        {
            // The base handles the gesture first. A hold is marked handled only when an OnHold
            // callback exists and has run.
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
