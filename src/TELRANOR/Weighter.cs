/*
 * Picks one item at random from a weighted array or list, with chance proportional to weight; both
 * methods throw ArgumentException when empty. WeightedInt is a plain weighted value for these
 * methods.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace TELRANOR
{
	public class WeightedInt : IWeighted
	{
		public float Weight {get;set;}

		public int Value { get; set; }
	}
	public static class Weighter 
	{
		public static T PickOneIn<T>(params T[] weightedList) where T : IWeighted
		{
			if (weightedList.Length == 0)
			{
				throw new System.ArgumentException();
			}

			float totalWeight = 0;
			for (int i = 0; i < weightedList.Length; i++)
			{
				totalWeight += weightedList[i].Weight;
			}

			var dice = UnityEngine.Random.Range(0, totalWeight);
			float currentWeight = 0;

			for (int i = 0; i < weightedList.Length; i++)
			{
				currentWeight += weightedList[i].Weight;
				// With weights 1 and 3, the total is 4. A dice of 2.5 passes the running sum 1 and
				// stops at 4, picking the second item. The last-index check returns the final item
				// if float rounding leaves every sum below the dice.
				if (currentWeight > dice || i == weightedList.Length -1 )
				{
					return weightedList[i];
				}
			}

			throw new System.Exception();
		}

		public static T PickOne<T>(this List<T> weightedList) where T : IWeighted
		{
			if (weightedList.Count == 0)
			{
				throw new System.ArgumentException();
			}

			float totalWeight = 0;
			for (int i = 0; i < weightedList.Count; i++)
			{
				totalWeight += weightedList[i].Weight;
			}

			var dice = UnityEngine.Random.Range(0, totalWeight);
			float currentWeight = 0;

			for (int i = 0; i < weightedList.Count; i++)
			{
				currentWeight += weightedList[i].Weight;
				// Unlike PickOneIn, a dice exactly on a boundary picks the earlier item here.
				if (currentWeight >= dice  || i == weightedList.Count -1 )
				{
					return weightedList[i];
				}
			}

			throw new System.Exception();
		}
	}
}
