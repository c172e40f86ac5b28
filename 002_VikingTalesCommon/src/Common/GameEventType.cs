/*
 * Kinds of game-level event; SettingsView raises Generate through Game1.RaiseGameEvent when rating
 * on Windows.
 */
namespace VikingTales.Common.Common
{
    public enum GameEventType
    {
        Victory,
        Defeat,
        Generate,
        EnemiesDefeated,
        Test,
        Restore
    }
}
