/*
 * Deep-merges two string-keyed dictionaries into a new one and leaves both inputs unchanged;
 * nested Dictionary<string, object> values under the same key are merged recursively, and any
 * other clash takes the value from other.
 */
using System.Linq;
using System.Collections.Generic;

namespace Tellenix.Valranix.FrameworkExtensions.Collection
{
    public static class DictionnaryExtension
    {
        public static Dictionary<string, object> Merge(this Dictionary<string, object> me, Dictionary<string, object> other)
        {
            var result = new Dictionary<string, object>();
            foreach (var key in me.Keys.Intersect(other.Keys))
            {
                var myDict = me[key] as Dictionary<string, object>;
                var otherDict = other[key] as Dictionary<string, object>;
                // Only when both sides hold a nested dictionary are they merged; e.g. me {a:1,
                // b:{x:1}} and other {a:2, b:{y:2}} give {a:2, b:{x:1, y:2}}.
                if (myDict != null && otherDict != null)
                {
                    result.Add(key, myDict.Merge(otherDict));
                }

                else
                {
                    result.Add(key, other[key]);
                }
            }

            // Add all my other keys that do not belong to other
            foreach (var key in me.Keys.Except(other.Keys))
            {
                result.Add(key, me[key]);
            }

            // Add all other keys that is not in me
            foreach (var key in other.Keys.Except(me.Keys))
            {
                result.Add(key, other[key]);
            }

            return result;
        }

    }
}
