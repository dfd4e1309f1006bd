/*
 * Picks one entry at random, with chance proportional to its weight.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace FMod
{
	[Serializable]
	public struct WeightedMString
	{
		public string name;
		public float weight;
		public MString value;

		public static WeightedMString GetFromList(List<WeightedMString> list)
		{
			// Indexing the first element throws on an empty list. With weights 2, 1, 1 and a dice
			// of 2.5, the running sums are 2 then 3, so the second entry is picked.
			var result = list[0];
			float totalWeight = 0;
			foreach (var weighted in list)
			{
				totalWeight += weighted.weight;
			}
			var dice = UnityEngine.Random.Range(0, totalWeight);
			float currentWeight = 0;
			foreach (var weighted in list)
			{
				currentWeight += weighted.weight;
				if (dice <= currentWeight)
				{
					result = weighted;
					break;
				}
			}
			return result;
		}
	}
}
