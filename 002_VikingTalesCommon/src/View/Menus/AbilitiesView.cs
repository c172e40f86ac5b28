/*
 * Lists the player's abilities in a scrollable menu, one row each, and raises the Ability event
 * with the chosen action when an enabled row is tapped. Each row's icon path is picked from the
 * action's runtime type, and each row's enabled state is copied from the action when the view is
 * built.
 */
using System;
using VikingTales.Common.Controls;
using VikingTales.Common.Localization;
using VikingTales.Common.Model.Actions;

namespace VikingTales.Common.View.Menus
{
    class AbilitiesView : BaseScrollableMenuView
    {
        public AbilitiesView(IAction[] abilities, float topMargin, float bottomMargin)
            : base(topMargin, bottomMargin, null)
        {
            // One row per ability: its name and state over its rage cost and cooldown. A row that
            // can't be used now is greyed and ignores taps; a hold shows the description.
            foreach (var action in abilities)
            {
                // Gives two lines, e.g. the name with any reasons in brackets, then the localized
                // rage label with the cost and the cooldown label with the cooldown.
                var text = action.NameWithState + "\n" + LocalResources.Abilities_Rage + " " + action.RageCost + ", " + LocalResources.Abilities_Cooldown + " " + action.CoolDown;
                // The lambda captures this iteration's action, so each row raises the event for
                // its own ability.
                var item = AddItem(text, GetAbilityImageName(action), () => _OnAbility(action), action.Description, null, null, action.Name);
                item.TextBlock.FontSize = 11;
                // Copied once here, so a change in the action's state later does not update an
                // open view.
                item.IsEnabled = action.IsEnabled;
                if (!item.IsEnabled)
                    item.TextBlock.TextColor = "a59785".ToColor();
            }
        }

        /// <summary>
        /// Tests run in order and "is" also matches subclasses, so the first type in the chain that
        /// fits wins; any other action gets null.
        /// </summary>
        public static  String GetAbilityImageName(IAction action)
        {
            String imgName = null;
            if (action is ThrowAxeAction)
            {
                imgName = "ability/Throw_axe";
            }
            else if (action is FrenzyAction)
            {
                imgName = "ability/Frenzy";
            }
            else if (action is HealAction)
            {
                imgName = "ability/Heal";
            }
            else if (action is LeapAction)
            {
                imgName = "ability/Leap";
            }
            else if (action is ShieldBashAction)
            {
                imgName = "ability/Shield_Bash";
            }
            else if (action is ShieldPushAction)
            {
                imgName = "ability/Shield_Push";
            }
            else if (action is ShieldSwingAction)
            {
                imgName = "ability/Shield_Swing";
            }
            else if (action is StompAction)
            {
                imgName = "ability/Stomp";
            }
            else if (action is StoneSkinAction)
            {
                imgName = "ability/Stone_skin";
            }
            else if (action is ThrowShieldAction)
            {
                imgName = "ability/Throw_shield";
            }
            else if (action is PatienceAction)
            {
                imgName = "ability/Patience";
            }
            else if (action is SacrificeAction)
            {
                imgName = "ability/Sacrifice";
            }
            else if (action is MassHealAction)
            {
                imgName = "ability/Mass_Heal";
            }
            else if (action is ConsumeBombAction)
            {
                imgName = "ability/Dissolve_bomb";
            }
            else if (action is TelekinesisAction)
            {
                imgName = "ability/Telekinesis";
            }
            else if (action is RestoreRageAction)
            {
                imgName = "ability/Rerage";
            }
            else if (action is SummonWolfAction)
            {
                imgName = "ability/Summon_wolf";
            }
            return imgName;
        }

        public event EventHandler<AbilityEventArgs> Ability;

        private void _OnAbility(IAction action)
        {
            // With no subscribers, tapping a row does nothing.
            if (Ability != null)
            {
                Ability(this, new AbilityEventArgs(action));
            }
        }

        #region Overrides of BaseMenuView

        public override String Title
        {
            // The title comes from the localized resources, like the row labels.
            get { return LocalResources.Interface_ABILITIES; }
        }

        #endregion
    }
}
