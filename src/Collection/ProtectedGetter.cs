using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Collections.Specialized;

namespace Tellenix.Valranix.FrameworkExtensions.Collection
{
    /// <summary>
    /// ProtectedGetter CAN honor an indexing request even if the container is too small to contain the index.
    /// </summary>
    /// <example>
    /// 
    /// <code>
    ///     var v = new List&lt;string&gt; { "42", "24", "4" };
    ///     var foo = v.GetOrNull(10);      //   we get null back
    /// </code>
    /// </example>
    public static class ProtectedGetter
    {
        /// <summary>
        /// Gets the element or null if it is out of bound.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="collection">The collection.</param>
        /// <param name="index">The index.</param>
        /// <returns></returns>
        public static T GetOrNull<T>(this ICollection<T> collection, int index)
        {
            // Only an index of Count or more yields the default, which is null only for reference
            // types. A negative index reaches ElementAt and throws ArgumentOutOfRangeException.
            return collection.Count > index ? collection.ElementAt(index) : default(T);
        }

        /// <summary>
        /// Gets the element or null if it is out of bound.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="array">The collection.</param>
        /// <param name="index">The index.</param>
        /// <returns></returns>
        public static T GetOrNull<T>(this T[] array, int index)
        {
            // Same rule as the ICollection overload: negative indexes throw.
            return array.Count() > index ? array.ElementAt(index) : default(T);
        }
        /// <summary>
        /// Gets the value or null if it did not find a given key.
        /// </summary>
        /// <typeparam name="TKey"></typeparam>
        /// <typeparam name="TValue"></typeparam>
        /// <param name="dict">The dictionary.</param>
        /// <param name="key">The key.</param>
        /// <returns></returns>
        public static TValue GetOrNull<TKey, TValue>(this IDictionary<TKey, TValue> dict, TKey key)
        {
            // A missing key gives default(TValue). With Dictionary, a null key throws
            // ArgumentNullException.
            return dict.TryGetValue(key, out var v) ? v : default(TValue);
        }
        /// <summary>
        /// Gets the name/value set from a request or null if it does not exist.
        /// </summary>
        /// <param name="collection">The collection.</param>
        /// <param name="name">The name.</param>
        /// <returns></returns>
        public static string GetOrNull(this NameValueCollection collection, string name)
        {
            // AllKeys.Contains matches the name exactly, including case, while the collection's
            // own lookup may ignore case. Get joins multiple values for one name with commas.
            return collection.AllKeys.Contains(name) ? collection.Get(name) : null;
        }
        /// <summary>
        /// Gets the cookie or null if no cookie has the given name.
        /// </summary>
        /// <param name="collection">The collection.</param>
        /// <param name="name">The cookie name.</param>
        /// <returns></returns>
        public static Cookie GetOrNull(this CookieCollection collection, string name)
        {
            // name is compared case-sensitively with each cookie's Name before the name indexer
            // fetches the cookie.
            return collection.Cast<Cookie>().Any(c => c.Name.Equals(name)) ? collection[name] : null;
        }
    }
}
