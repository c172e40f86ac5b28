/*
 * Declares the two events Close raises: OnBeforeClosed while the popup is still attached and
 * visible, and OnClosed after it has been hidden and removed.
 */
using VikingTales.Common.Display;
using VikingTales.Common.Common.Display;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input.Touch;
using System;
using VikingTales.Common.Common;

namespace VikingTales.Common.Common.Controls
{
    partial class BasePopup
    {
        public event EventHandler OnBeforeClosed;
        public event EventHandler OnClosed;
    }
}
