/*
 * Cycles through a preloaded list of values and issues ascending hero ids starting at 1; with
 * several values stored, the first nextRandom call returns the second one.
 */
using System.Collections.Generic;
using ixranex.common.skills;
using ixranex.common.units;

namespace ixranex.common
{
	public class RandomUtil
	{
		internal int ranIndex;
		internal int heroId;
		internal List<int?> ran = new List<int?>();

		public RandomUtil()
		{
		}

		public virtual void addRandom(int ranValue)
		{
			ran.Add(ranValue);
		}

		public virtual int nextRandom()
		{
			if ((++ranIndex) >= ran.Count)
			{
				ranIndex = 0;
			}
			return ran[ranIndex].Value;
		}

		public virtual int nextHeroId()
		{
			return ++heroId;
		}
	}
}
