/*
 * Fills the map interface's info panel for a hero with its localized name, its rage as current
 * over maximum, and a life panel. On a language change it forgets the characters it last showed,
 * so the panel is filled again.
 */
using Microsoft.Xna.Framework;
using VikingTales.Common.Common.Controls;
using VikingTales.Common.Localization;
using VikingTales.Common.Model.Characters;

namespace VikingTales.Common.View
{
    partial class MapInterface
    {
        /// <summary>
        /// The info panel of a hero: name, hearts and rage.
        /// </summary>
        private void _UpdatePlayerInfo(PlayerCharacterModel playerChar)
        {
            // The pending flag is cleared even for a null hero, and the panel is emptied either
            // way.
            MapModel.InterfaceUpdatePending = false;
            _infoPanel.Clear(true);
            if (playerChar == null)
            {
                return;
            }

            // The resource key is the name of the hero's type, looked up in the game's current
            // culture.
            var name = LocalResources.ResourceManager.GetString("" + playerChar.Type, Game1.Instance.CultureInfo);
            var rage = LocalResources.AbilityText_Rage + " " + playerChar.Rage + "/" + playerChar.PlayerCharInfo.MaxRage;
            // Two text rows: i = 0 puts the name at 3 points from the top, and i = 1 puts the rage
            // line at 40.
            for (var i = 0; i < 2; i++)
            {
                _infoPanel.AddChild(new TextBlock()
                {
                    Text = i == 0 ? name : rage,
                    TextColor = Color.White,
                    Font = Game1.BitFont,
                    FontSize = 16 * ScreenPoint,
                    EnableCaching = false
                }, 7 * ScreenPoint, (3 + i * 37) * ScreenPoint);
            }
            // The hearts sit between the two text rows, at 24 points.
            _infoPanel.AddChild(_CreateLifePanel(playerChar), 7 * ScreenPoint, 24 * ScreenPoint);
        }

        /// <summary>
        /// The info panel is built again in the next Update, in the new language.
        /// </summary>
        public override void UpdateOnCultureChange()
        {
            base.UpdateOnCultureChange();
            _aiChar = null;
            _playerChar = null;
        }
    }
}
