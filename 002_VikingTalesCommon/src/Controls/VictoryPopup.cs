/*
 * Tap popup with two lines centred across the scaled display width: a large gold VICTORY and a
 * smaller white prompt under it.
 */
using Microsoft.Xna.Framework;
using VikingTales.Common.Common.Controls;
using VikingTales.Common.Localization;

namespace VikingTales.Common.Controls
{
    /// <summary>
    /// "VICTORY" over the dimmed map; a tap closes it.
    /// </summary>
    class VictoryPopup : DescriptionPopup.TapPopup
    {
        public VictoryPopup(float topMargin)
        {
            // Set from the start, so the first handled tap closes it.
            AutoClose = true;
            Priority = 10;

            // With topMargin 0 and ScreenPoint 2, VICTORY sits at 240 and the prompt at 360.
            var top = topMargin + 120 * Game1.ScreenPoint;
            foreach (var line in new[] { LocalResources.VictoryPopup_VICTORY, LocalResources.VictoryPopup_TapToContinue })
            {
                var big = line == LocalResources.VictoryPopup_VICTORY;
                AddChild(new TextBlock(Game1.ScaledDisplayWidth)
                {
                    Text = line,
                    TextColor = big ? Color.Gold : Color.White,
                    TextHAlignment = TextHAlignment.Center,
                    FontSize = (big ? 40 : 16) * Game1.ScreenPoint
                }, 0, top);
                top += 60 * Game1.ScreenPoint;
            }
        }
    }
}
