/*
 * Keeps each sound started through the platform service in _sounds until it completes, then
 * removes and disposes it.
 */
using System;
using System.Collections.Generic;
using VikingTales.Common.Dependency;

namespace VikingTales.Common.Common.Sounds
{
    partial class SoundManager
    {
        public SoundManager()
        {
            _sounds = new List<ISound>();
            _masterVolume = 1f;
        }

        /// <summary>
        /// Starts the platform's sound at the current volume and keeps it until it completes.
        /// </summary>
        public ISound PlaySound(string name, bool loop = false)
        {
            var sound = Registrar.Service.PlaySound(name, loop);
            // When the service gives null, nothing is tracked or started.
            if (sound == null) return null;

            sound.Volume = IsMuted ? 0f : MasterVolume;
            // Hooked before Add and Start; both list changes lock _sounds so they cannot
            // interleave.
            sound.Completed += (s, e) =>
            {
                lock (_sounds) _sounds.Remove(sound);
                sound.Dispose();
            };
            lock (_sounds) _sounds.Add(sound);
            sound.Start();
            return sound;
        }
    }
}
