/*
 * Runs an action or function on any object only when it can be cast to the requested reference
 * type. If the cast fails, the action is skipped, and the function variant returns the default of
 * its result type.
 */
using System;
using VikingTales.Common.Model.Characters;
using VikingTales.Common.View.Characters;

namespace System
{
    static class ContractExtensions
    {
        public static void IfContract<T>(this object src, Action<T> action) where T : class
        {
            var obj = src as T;
            if (obj != null)
            {
                action(obj );
            }
        }

        public static V IfContract<T, V>(this object src, Func<T, V> func) where T : class
        {
            var obj = src as T;
            if (obj != null)
            {
                return func(obj);
            }

            return default(V);
        }
    }
}
