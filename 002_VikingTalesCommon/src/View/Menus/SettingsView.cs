/*
 * The in-game settings menu, with six rows stacked 40 units apart, each a SettingsItemView
 * labelled by a text function. Every row also registers an action that re-reads its text function.
 * Toggles call UpdateItems so the labels follow the changed setting. The row actions reach global
 * game state through Game1: persistent settings, the sound manager, the screen manager, the
 * platform and game events.
 */
using System;
using System.Collections.Generic;
using VikingTales.Common.Common;
using VikingTales.Common.Controls;
using VikingTales.Common.Dependency;
using VikingTales.Common.Display;
using VikingTales.Common.Localization;
using Microsoft.Xna.Framework;

namespace VikingTales.Common.View.Menus
{
    class SettingsView : BaseMenuView
    {
        /// <summary>
        /// One label-refresh action per row, in creation order; only CreateSettingsItem adds to it.
        /// </summary>
        private readonly List<Action> _updateActions;

        public SettingsView(float topMargin, float bottomMargin)
            : base(topMargin, bottomMargin, GetMenuTitle)
        {
            _updateActions = new List<Action>();
            // The rows stand under the title strip, centred across the 210-unit menu back.
            var itemContainer = new DisplayObjectContainer { Scale = ContentScale };
            AddChild(itemContainer, ContentX + 17 * ContentScale, ContentY + 45 * ContentScale);
            // idx is passed by ref, and each CreateSettingsItem call places its row at y = 40 ·
            // idx and then advances it. The Leaderboard row, the fifth, therefore sits at 160.
            var idx = 0;
            CreateSettingsItem(itemContainer, ref idx, GetMainMenuText, OnMainMenu);
            CreateSettingsItem(itemContainer, ref idx, GetSoundText, OnSoundToggle);
            CreateSettingsItem(itemContainer, ref idx, GetTutorialText, OnTutorialToggle);
            CreateSettingsItem(itemContainer, ref idx, GetLanguageText, OnLanguageToggle);
            CreateSettingsItem(itemContainer, ref idx, GetLeaderboardText, OnLeaderboard);
            CreateSettingsItem(itemContainer, ref idx, GetRateText, OnRate);
        }

        /// <summary>
        /// Builds the row with the text as it is now and adds it at the current slot. The returned
        /// row is not used by the constructor.
        /// </summary>
        private SettingsItemView CreateSettingsItem(DisplayObjectContainer itemContainer, ref int idx, Func<string> textFunc, Action action)
        {
            var settingsItem = new SettingsItemView(textFunc(), action);
            itemContainer.AddChild(settingsItem, 0f, 40 * idx++);
            // The closure keeps both the row and its text function, so UpdateItems can relabel the
            // row later without any other reference to it.
            _updateActions.Add(() => settingsItem.TextBlock.Text = textFunc());
            return settingsItem;
        }

        /// <summary>
        /// Re-evaluates every row's text function. Rows do not watch the settings themselves, so
        /// each toggle must call this after changing state.
        /// </summary>
        private void UpdateItems()
        {
            _updateActions.ForEach(x => x());
        }

        private static string GetMenuTitle()
        {
            return LocalResources.Interface_Menu;
        }

        private static string GetMainMenuText()
        {
            return LocalResources.Settings_MainMenu;
        }

        /// <summary>
        /// Closes this menu before switching to the main menu screen.
        /// </summary>
        private void OnMainMenu()
        {
            Close();
            Game1.ScreenManager.ActivateMainMenuScreen();
        }

        /// <summary>
        /// The Sound row shows On or Off from IsMusicEnabled.
        /// </summary>
        private string GetSoundText()
        {
            return string.Format(LocalResources.Settings_Sound, Game1.Persistent.IsMusicEnabled ? LocalResources.Settings_On : LocalResources.Settings_Off);
        }

        /// <summary>
        /// Flips the stored music flag and saves it at once. It then sets the sound manager's mute
        /// to the inverse of that flag and relabels the rows.
        /// </summary>
        private void OnSoundToggle()
        {
            Game1.Persistent.IsMusicEnabled = !Game1.Persistent.IsMusicEnabled;
            Game1.Persistent.Save();
            Game1.SoundManager.IsMuted = !Game1.Persistent.IsMusicEnabled;
            UpdateItems();
        }

        private string GetTutorialText()
        {
            return string.Format(LocalResources.Settings_Tutorial, Game1.Persistent.TutorialEnabled ? LocalResources.Settings_On : LocalResources.Settings_Off);
        }

        /// <summary>
        /// The notification appears only when the tutorial is switched on, not when it is switched
        /// off.
        /// </summary>
        private void OnTutorialToggle()
        {
            Game1.Persistent.TutorialEnabled = !Game1.Persistent.TutorialEnabled;
            UpdateItems();
            if (Game1.Persistent.TutorialEnabled)
                Notification.Show(LocalResources.Settings_TutorialWillBeShownDuringNewGame);
        }

        /// <summary>
        /// The language row names the current language, chosen by Game1.IsEng.
        /// </summary>
        private string GetLanguageText()
        {
            return string.Format(LocalResources.Settings_Language, Game1.IsEng ? LocalResources.Settings_Lang_Eng : LocalResources.Settings_Lang_Rus);
        }

        /// <summary>
        /// Flips Game1.IsEng, then re-reads every row's text so the labels are rebuilt after the
        /// switch.
        /// </summary>
        private void OnLanguageToggle()
        {
            Game1.IsEng = !Game1.IsEng;
            UpdateItems();
        }

        private static string GetLeaderboardText()
        {
            return LocalResources.Settings_LEADERBOARD;
        }

        /// <summary>
        /// The menu closes in both cases. The high-score screen opens only when Persistent.IsBought
        /// is set; otherwise a notification is shown instead.
        /// </summary>
        private void OnLeaderboard()
        {
            Close();
            if (Game1.Persistent.IsBought)
            {
                Game1.ScreenManager.ActivateHighScoresScreen();
                return;
            }
            Notification.Show(LocalResources.Settings_OnlyInFullVersion);
        }

        private static string GetRateText()
        {
            return LocalResources.Settings_RATE;
        }

        /// <summary>
        /// On Windows the rate row raises the Generate game event instead of rating. Other
        /// platforms call RateApp on the registered service. Both paths close the menu after their
        /// call.
        /// </summary>
        private void OnRate()
        {
            if (Game1.Platform == Platform.Windows)
            {
                Game1.RaiseGameEvent(GameEventType.Generate);
                Close();
                return;
            }
            Registrar.Service.RateApp();
            Close();
        }
    }
}
