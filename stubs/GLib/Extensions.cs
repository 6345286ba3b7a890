// Replacement for the GLib utility library: holds only the members this project calls.
using System;
using System.Collections.Generic;

namespace GLib
{
    public static class Extensions
    {
        public static string JoinByCRLF(this IEnumerable<string> items)
        {
            return string.Join("\r\n", items);
        }

        public static void go<T>(this T value, Action<T> action)
        {
            action(value);
        }

        public static void SafeAddRange<T>(this HashSet<T> set, IEnumerable<T> items)
        {
            // A null sequence adds nothing.
            if (items == null)
            {
                return;
            }
            foreach (var item in items)
            {
                set.Add(item);
            }
        }

        public static TValue GetOrAdd<TKey, TValue>(this Dictionary<TKey, TValue> dict, TKey key)
            where TValue : new()
        {
            TValue value;
            if (!dict.TryGetValue(key, out value))
            {
                value = new TValue();
                dict[key] = value;
            }
            return value;
        }
    }
}
