/*
 * Contracts for a tween that advances by elapsed time and can be paused, resumed or stopped.
 * StopBehavior tells Stop whether to leave the value as it is or force completion. The generic
 * form also exposes its current struct value.
 */
namespace TinyTween
{
    public enum StopBehavior
    {
        AsIs,
        ForceComplete,
    }

    public enum TweenState
    {
        Running,
        Paused,
        Stopped
    }

    public interface ITween
    {
        TweenState State { get; }

        void Pause();
        void Resume();
        void Stop(StopBehavior stopBehavior);

        void Update(float elapsedTime);
    }

    public interface ITween<T> : ITween where T : struct
    {
        T CurrentValue { get; }
    }
}
