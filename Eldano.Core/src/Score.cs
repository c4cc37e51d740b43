/*
 * Pairs a point total with a name, ordered highest total first.
 */
using System;

namespace Eldano.Core
{
	public class Score : IComparable<Score>
    {
		public int FinalScore;
		public string Name;
		public Score() { }
		public Score(int points, string name)
        {
			this.FinalScore = points;
			this.Name = name;
		}

		#region IComparable<Score> Members

		/// <summary>
		/// Returns 1 when the other score has more points, e.g. this 100 and other 250 give 1, so
		/// ascending order lists the best scores first.
		/// </summary>
		public int CompareTo(Score other)
        {
			int result;
			if (other.FinalScore > this.FinalScore)
				result = 1;
			else
				if (other.FinalScore == this.FinalScore)
					result = 0;
				else
					result = -1;
			return result;
		}

		#endregion
    }
}
