using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input.Touch;
using VikingTales.Common;
using VikingTales.Common.Common.Controls;
using VikingTales.Common.Display;

namespace VikingTalesCommon.Tests
{
    /// <summary>
    /// The display tree and a player's touches, for the tests that drive the game's views; called
    /// on the game's thread.
    /// </summary>
    internal static class Ui
    {
        internal static IEnumerable<DisplayObject> All(DisplayObject root)
        {
            yield return root;
            if (root is DisplayObjectContainer container)
                foreach (var child in container.Children.SelectMany(All))
                    yield return child;
        }

        internal static string[] Texts(DisplayObject root) => All(root).OfType<TextBlock>().Select(x => x.Text).ToArray();

        // The topmost button with the label, on the active screen unless another root is given.
        internal static Button ButtonOf(string label, DisplayObject root = null) =>
            All(root ?? Game1.Instance.ScreenManager.ActiveScreen).OfType<Button>().Last(x => x.TextBlock?.Text == label);

        // A press and a release on the control's centre, given to the top of its tree (the screen
        // manager for a shown control): the touches that click a button.
        internal static void Click(DisplayObject control)
        {
            var centre = new Vector2(control.GlobalX + control.Width * control.GlobalScale / 2, control.GlobalY + control.Height * control.GlobalScale / 2);
            DisplayObject root = control;
            while (root.Parent != null)
                root = root.Parent;
            foreach (var state in new[] { TouchLocationState.Pressed, TouchLocationState.Released })
                root.OnTouch(new TouchGestureArgs(new TouchLocation(1, state, centre)));
        }

        // A gesture at (x, y), given to the screen manager unless another receiver is given.
        internal static void Gesture(GestureType type, float x, float y, DisplayObject receiver = null)
        {
            (receiver ?? Game1.Instance.ScreenManager).OnGesture(new TouchGestureArgs(new GestureSample(type, TimeSpan.Zero, new Vector2(x, y), Vector2.Zero, Vector2.Zero, Vector2.Zero)));
        }
    }
}
