/*
 * Holds a table of exactly ten scores, best first, which InsertScore and ClearList keep at that
 * size.
 */
using System;
using System.Collections.Generic;

namespace Eldano.Core
{
    [Serializable]
    public class HighScores : List<Score>
    {
        private const int maximumItems = 10;

        /// <summary>
        /// Requires exactly ten entries. The new score goes before the first entry with fewer
        /// points, so it lands after equal scores. Its index is returned, or -1 if it beats none.
        /// </summary>
        public int InsertScore(Score newScore)
        {
            if (maximumItems != Count)
                throw new Exception("High Scores count is not " + maximumItems + ".");
            for (int i = 0; i < maximumItems; i++)
            {
                if (this[i].CompareTo(newScore) == 1)
                {
                    Insert(i, newScore);
                    RemoveAt(maximumItems);
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// With copyOnlyOnError a full table is kept. Otherwise the table is replaced by the
        /// defaults when they hold ten entries, or else by ten zero scores named user10 down to
        /// user1.
        /// </summary>
        public void ClearList(HighScores defaultScores, bool copyOnlyOnError)
        {
            if (Count == maximumItems && copyOnlyOnError)
            {
                return;
            }

            Clear();
            if (defaultScores.Count == maximumItems)
            {
                // Load defaults
                for (int i = 0; i < defaultScores.Count; i++)
                    Add(defaultScores[i]);
            }
            else
            {
                for (int i = maximumItems; i > 0; i--)
                    Add(new Score(0, "user" + i));
            }
        }
    }
}
