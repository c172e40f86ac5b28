/*
 * Carries the type of a game event that is sent to display components, such as a restore after
 * reload.
 */
namespace VikingTales.Common.Common
{
    class GameEvent
    {
        public GameEventType EventType { get; set; }
    }
}
