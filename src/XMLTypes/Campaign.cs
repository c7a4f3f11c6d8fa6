/*
 * Stores a campaign as a serializable list of pairs, each mapping an integer key to a list of
 * strings.
 */
using System.Collections.Generic;
namespace XMLTypes
{
    [System.Serializable]
    public struct XMLKeyValuePair<TKey,TValue>
    {
        public TKey   key;
        public TValue value;
        public XMLKeyValuePair(TKey key,TValue value)
        {
            this.key = key;
            this.value = value;
        }
    }
    [System.Serializable]
    public class Campaign
    {
        /// <summary>
        /// Starts empty rather than null; because it is a list, it keeps pair order and accepts
        /// repeated keys.
        /// </summary>
        public List<XMLKeyValuePair<int,List<string>>> Items = new List<XMLKeyValuePair<int,List<string>>>();

    }
}
