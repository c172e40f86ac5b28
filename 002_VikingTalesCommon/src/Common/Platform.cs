/*
 * Target platforms; SettingsView compares Game1.Platform with Windows to decide how the rate
 * action behaves.
 */
namespace VikingTales.Common.Common
{
    public enum Platform
    {
        Windows,
        WinPhone,
        iOS,
        Android
    }
}
