/*
 * Gathers game-wide extension helpers: a random pick from a sequence, a random float in a range, a
 * hero type's display name and icon sprite, hex-to-Color parsing, and helpers that run code under
 * a ReaderWriterLockSlim. The lock helpers skip entering when the calling thread already holds
 * that mode, so nested calls do not enter the lock again.
 */
using VikingTales.Common.Common;
using VikingTales.Common.Model.Characters;
using System.Linq;
using System;
using System.Collections.Generic;
using VikingTales.Common.Localization;
using System.Threading;
using Microsoft.Xna.Framework;

namespace VikingTales.Common
{
    static class Extensions
    {
        /// <summary>
        /// A single generator is shared by every Random call.
        /// </summary>
        static System.Random _random = new System.Random();
        public static T Random<T>(this IEnumerable<T> src)
        {
            // Materializes the source so it is enumerated only once.
            var array = src.ToArray();
            if (array.Length == 0)
                return default(T);
            var rnd = _random.NextDouble();
            // NextDouble is below 1, so the index stays in range: 3 items and 0.7 give Floor(2.1)
            // = 2.
            var ind = (int)Math.Floor(rnd * array.Length);
            return array[ind];
        }

        public static float FromInterval(this Random random, float start, float end)
        {
            // Scales NextDouble into the range: start 2, end 5 and 0.5 give 3.5. The end itself is
            // never returned when start is less than end.
            var rnd = random.NextDouble() * (end - start) + start;
            return (float)rnd;
        }

        public static string ToName(this PlayerCharacterType type)
        {
            switch (type)
            {
                case PlayerCharacterType.Ragnar:
                    return LocalResources.Ragnar;
                case PlayerCharacterType.Rolan:
                    return LocalResources.Rolan;
                case PlayerCharacterType.Rolana:
                    return LocalResources.Rolana;
            }
            // Any other enum value throws.
            throw new InvalidOperationException();
        }

        /// <summary>
        /// The atlas sprite that pictures the hero.
        /// </summary>
        public static string ToIconName(this PlayerCharacterType type)
        {
            switch (type)
            {
                case PlayerCharacterType.Ragnar:
                    return "characters/ragnar_Armed_0";
                case PlayerCharacterType.Rolan:
                    return "characters/rolan_Armed_0";
                case PlayerCharacterType.Rolana:
                    return "characters/rolana_idle_0";
            }
            throw new InvalidOperationException();
        }

        /// <summary>
        /// Hex "rrggbb", or "aarrggbb" with alpha first, in either case.
        /// </summary>
        public static Color ToColor(this string hex)
        {
            var v = Convert.ToUInt32(hex, 16);
            // ff8000 gives red 255, green 128, blue 0 and alpha 255. 80ff0000 is longer than six
            // characters, so its top byte, 128, becomes alpha.
            return new Color((int)(v >> 16) & 255, (int)(v >> 8) & 255, (int)v & 255, hex.Length > 6 ? (int)(v >> 24) : 255);
        }

        #region Lock helpers
        /// <summary>
        /// Runs the action under the lock's upgradeable read mode, which only one thread holds at a
        /// time, so concurrent ReaderLock calls run one after another.
        /// </summary>
        public static void ReaderLock(this ReaderWriterLockSlim l, Action action, string tag)
        {      
            // A thread already in upgradeable read mode runs the action directly, so nested
            // ReaderLock calls do not enter the lock twice.
            if (l.IsUpgradeableReadLockHeld)
            {
                action();
                return;
            }
            bool entered = false;
            try
            {
                // Waits until a writer is done, so action always runs. tag is unused.
                l.EnterUpgradeableReadLock();
                entered = true;
                action();
            }
            finally
            {
                // Only exits when this call entered, so a failed enter never releases a lock it
                // does not own.
                if (entered)
                {
                    l.ExitUpgradeableReadLock();
                }
            }
        }

        public static void WriteLock(this ReaderWriterLockSlim l, Action action)
        {
            // Nested calls from a thread that already holds the write lock run the action
            // directly.
            if (l.IsWriteLockHeld)
            {
                action();
                return;
            }

            try
            {
                l.EnterWriteLock();
                action();
            }
            finally
            {
                l.ExitWriteLock();
            }
        }

        /// <summary>
        /// Returns what func returns, under the read lock.
        /// </summary>
        public static T ReaderFunc<T>(this ReaderWriterLockSlim l, Func<T> func, string tag)
        {
            var res = default(T) ;
            // The closure stores func's result in res. An exception from func propagates after the
            // read lock is released.
            l.ReaderLock(() =>
                {
                    res = func();
                }, tag);
            return res;
        }

        #endregion
    }
}
