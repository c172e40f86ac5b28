/*
 * Creates a yes/no popup and adds it to the active screen at once. It returns the popup so the
 * caller can set AutoClose or subscribe to its close events.
 */
using Microsoft.Xna.Framework;
using System;
namespace VikingTales.Common.Common.Controls
{
    partial class PopupYesNo
    {
        public static PopupYesNo Show(string text, Action yesAction = null, Action noAction = null, string description = null)
        {
            var popup = new PopupYesNo(text, yesAction, noAction, description);
            Game1.Instance.ScreenManager.ActiveScreen.AddChild(popup);
            return popup;
        }
    }
}
