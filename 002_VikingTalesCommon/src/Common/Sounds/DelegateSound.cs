/*
 * An ISound whose start, stop, volume-change and dispose behaviour all come from delegates set by
 * the caller. Completed is raised only when RaiseCompleted is called.
 */
using System;

namespace VikingTales.Common.Common.Sounds
{
    public class DelegateSound : ISound
    {
        public string Name { get; set; }

        public Action StartAction { get; set; }

        public Action StopAction { get; set; }

        public Action<float> OnVolumeChanged { get; set; }
        public Action DisposeAction { get; set; }
        public object Data { get; set; }
        public bool IsDisposed { get; private set; }

        public DelegateSound()
        {
            // Volume begins at 1, so OnVolumeChanged runs only when a different value is set.
            _volume = 1f;
        }

        public void Start()
        {
            // After Dispose, Start and Stop do nothing, and Volume still stores new values without
            // calling OnVolumeChanged.
            if (IsDisposed)
                return;

            StartAction();
        }

        public void Stop()
        {
            if (IsDisposed)
                return;

            StopAction();
        }

        private float _volume;

        public float Volume
        {
            get { return _volume; }
            set
            {
                if (_volume != value)
                {
                    _volume = value;
                    if (OnVolumeChanged != null && !IsDisposed)
                        OnVolumeChanged(value);
                }
            }
        }

        public void Dispose()
        {
            if (IsDisposed)
                return;

            // IsDisposed is set before DisposeAction runs, so a second Dispose returns early, even
            // one made from inside the action.
            IsDisposed = true;
            if (DisposeAction != null)
            {
                DisposeAction();
            }
        }

        public void RaiseCompleted()
        {
            if (Completed != null)
                Completed(this, EventArgs.Empty);
        }

        public event EventHandler Completed;
    }
}
