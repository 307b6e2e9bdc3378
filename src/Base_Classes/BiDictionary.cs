using System.Collections.Generic;
using System.Linq;

namespace UltraWave_Suite.Base_Classes
{
    /// <summary>
    /// A many-to-many map that can be read from both sides. Every list it returns keeps the order
    /// in which the pairs were added (the status report's column order depends on it).
    /// </summary>
    public class BiDictionary<TFirst, TSecond>
    {
        private readonly List<KeyValuePair<TFirst, TSecond>> _Pairs = new List<KeyValuePair<TFirst, TSecond>>();

        public void Add(TFirst First, TSecond Second)
        {
            _Pairs.Add(new KeyValuePair<TFirst, TSecond>(First, Second));
        }

        /// <summary>
        /// The second items paired with First; empty when there are none.
        /// </summary>
        public IList<TSecond> GetByFirst(TFirst First)
        {
            return _Pairs.Where(p => EqualityComparer<TFirst>.Default.Equals(p.Key, First)).Select(p => p.Value).ToList();
        }

        /// <summary>
        /// The first items paired with Second; empty when there are none.
        /// </summary>
        public IList<TFirst> GetBySecond(TSecond Second)
        {
            return _Pairs.Where(p => EqualityComparer<TSecond>.Default.Equals(p.Value, Second)).Select(p => p.Key).ToList();
        }

        /// <summary>
        /// Every first item once.
        /// </summary>
        public IList<TFirst> GetItemsOfFirst()
        {
            return _Pairs.Select(p => p.Key).Distinct().ToList();
        }

        /// <summary>
        /// Every second item once.
        /// </summary>
        public IList<TSecond> GetItemsOfSecond()
        {
            return _Pairs.Select(p => p.Value).Distinct().ToList();
        }
    }
}
