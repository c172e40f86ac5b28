/*
 * Carries one IAction to event handlers; it is fixed at construction because the setter is
 * private.
 */
using System;
using VikingTales.Common.Model.Actions;

namespace VikingTales.Common.View.Menus
{
    class AbilityEventArgs : EventArgs
    {
        public IAction Action { get; private set; }

        public AbilityEventArgs(IAction action)
        {
            this.Action = action;
        }
    }
}
