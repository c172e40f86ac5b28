/*
 * Keeps the list of live sounds and applies mute and master volume to every one of them. Stopping
 * by name or stopping all calls Stop and then Dispose on each sound and drops it from the list,
 * under a lock on the list. Muting does not stop sounds; it sets each volume to 0.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace VikingTales.Common.Common.Sounds
{
    partial class SoundManager
    {
        private readonly List<ISound> _sounds;

        private bool _isMuted;

        public bool IsMuted
        {
            get { return _isMuted; }
            set
            {
                if (_isMuted != value)
                {
                    // Volume is pushed to the sounds only on a real change, and unmuting restores
                    // MasterVolume on each of them.
                    _isMuted = value;
                    _UpdateVolume();
                }
            }
        }

        private float _masterVolume;

        public float MasterVolume
        {
            get { return _masterVolume; }
            set
            {
                if (_masterVolume != value)
                {
                    _masterVolume = value;
                    _UpdateVolume();
                }
            }
        }
        private readonly Random _random;

        public void PlayRandom(params string[] names)
        {
            // names.Random() picks one of the given names, and false is passed as PlaySound's
            // second argument.
            PlaySound(names.Random(), false);
        }

        public void StopSound(string name)
        {
            lock (_sounds)
            {
                // The list is expected to hold at most one sound per name, since SingleOrDefault
                // throws on two matches. A name with no match does nothing.
                var sound = _sounds.SingleOrDefault(x => x.Name == name);
                if (sound != null)
                {
                    sound.Stop();
                    sound.Dispose();
                    _sounds.Remove(sound);
                }
            }
        }

        public void StopAll()
        {
            lock (_sounds)
            {
                // The sounds are iterated over a copy and the list is cleared once at the end, so
                // Stop and Dispose run for every sound before any is removed.
                foreach (var sound in _sounds.ToArray())
                {
                    sound.Stop();
                    sound.Dispose();
                }
                _sounds.Clear();
            }
        }

        private void _UpdateVolume()
        {
            _sounds.ForEach(x => x.Volume = IsMuted ? 0f : MasterVolume);
        }

        public bool IsPlaying(string name)
        {
            return _sounds.Any(x => x.Name == name);
        }
    }
}
