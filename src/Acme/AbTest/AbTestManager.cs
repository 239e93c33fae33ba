using UnityEngine;

namespace Acme.AbTest
{
    /// <summary>
    /// Splits players into A/B test groups. A player's group is drawn once and kept in PlayerPrefs.
    /// </summary>
    public class AbTestManager
    {
        private const string GroupKey = "AbTestGroup";

        /// <summary>
        /// The entry for the player's group; the groups share the entries in turn.
        /// </summary>
        public T GetGroupData<T>(T[] data)
        {
            if (!PlayerPrefs.HasKey(GroupKey))
                PlayerPrefs.SetInt(GroupKey, Random.Range(0, 100));
            return data[PlayerPrefs.GetInt(GroupKey) % data.Length];
        }
    }
}
