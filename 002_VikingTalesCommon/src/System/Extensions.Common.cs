/*
 * Adds general helpers to every file that imports System: value conversion with a fallback,
 * dropping a sequence's tail, keeping the top-ranked items, ForEach, and a dictionary lookup that
 * returns default for missing keys.
 */
using System;
using System.Linq;
using System.Collections.Generic;

namespace System
{
    static class Extensions
    {
        public static K To<K>(this object src, K defaultValue)
        {
            try
            {
                if (src == null) return defaultValue;
                if (src is K) return (K)src;
                var type = typeof(K);
                // Target types whose full name contains VikingTales are parsed as enums from a
                // string; other types go through Convert.ChangeType. Any failure returns
                // defaultValue, so "abc".To<int>(-1) gives -1.
                if (type.FullName.Contains("VikingTales"))
                    return (K)Enum.Parse(type, (string)src);
                else
                    return (K)Convert.ChangeType(src, type);
            }
            catch { return defaultValue; }
        }

        public static K To<K>(this object src)
        {
            return src.To<K>(default(K));
        }
        public static IEnumerable<K> TakeBut<K>(this IEnumerable<K> src, int tail)
        {
            // Counts the items and then takes, so src is enumerated twice. 5 items with tail 2
            // give the first 3, and a tail of 5 or more gives an empty sequence.
            var take = src.Count() - tail;
            if (take <= 0)
                return new K[] { };
            return src.Take(take);
        }
        public static IEnumerable<K> WhereMaxRank<K>(this IEnumerable<K> src, Func<K, int> selector)
        {
            // Evaluates selector once per item. All items tied at the maximum are kept in source
            // order, and an empty source makes Max throw.
            var temp = src.Select(x => new KRVariable<K, int>(x, selector(x))).ToArray();
            var maxValue = temp.Max(x => x.R);
            return temp.Where(x => x.R == maxValue).Select(x => x.K);
        }

        public static void ForEach<K>(this IEnumerable<K> src, Action<K> action)
        {
            foreach (var item in src)
            {
                action(item);
            }
        }

        public static V FindByKey<K, V>(this Dictionary<K, V> src, K key)
        {
            // A missing key returns default(V).
            if (!src.ContainsKey(key))
                return default(V);
            return src[key];
        }
    }
}
