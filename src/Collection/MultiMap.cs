/*
 * Maps each key to a list of values, creating that list on first use by either Add or the indexer.
 */
using System.Collections.Generic;

namespace Tellenix.Valranix.FrameworkExtensions.Collection
{
    public class MultiMap<TKEY,TVALUE>
    { 
        private Dictionary<TKEY, List<TVALUE>> dictionary = new Dictionary<TKEY, List<TVALUE>>();

        public IEnumerable<TKEY> Keys
        {
            get
            {
                return dictionary.Keys;
            }
        }

        /// <summary>
        /// Reading an absent key stores an empty list for it, so the key then shows up in Keys; the
        /// returned list is the stored one, so adding to it changes the map.
        /// </summary>
        public List<TVALUE> this[TKEY key]
        {
            get
            {
                List<TVALUE> list;

                if (!dictionary.TryGetValue(key, out list))
                {
                    list = new List<TVALUE>();
                    dictionary[key] = list;
                }

                return list;
            }
        }

        public void Add(TKEY key, TVALUE value)
        {
            List<TVALUE> list;

            if (dictionary.TryGetValue(key, out list))
            {
                list.Add(value);
            }
            else
            {
                list = new List<TVALUE>();
                list.Add(value);
                dictionary[key] = list;
            }
        }
    }
}
