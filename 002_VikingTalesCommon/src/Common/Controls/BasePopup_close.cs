/*
 * Closing raises OnBeforeClosed, hides the popup, detaches it from its parent and then raises
 * OnClosed. The popup must have a parent, or Parent.RemoveChild throws.
 */
using System;
using VikingTales.Common.Display;

namespace VikingTales.Common.Common.Controls
{
    partial class BasePopup
    {
        public virtual void Close()
        {
            if (OnBeforeClosed != null)
                OnBeforeClosed(this, EventArgs.Empty);

            Visible = false;
            Parent.RemoveChild(this, true);
            if (OnClosed != null)
                OnClosed(this, EventArgs.Empty);
        }
    }
}
