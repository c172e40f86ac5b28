/*
 * Contract for a sound handle that has a name, can be started and stopped, has a settable volume,
 * raises Completed and is disposable.
 */
using System;

namespace VikingTales.Common.Common.Sounds
{
    public interface ISound : IDisposable
    {
        string Name { get; set; }
        void Start();
        void Stop();

        float Volume { set; get; }

        event EventHandler Completed;
    }
}
