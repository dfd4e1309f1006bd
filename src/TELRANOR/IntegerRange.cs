/*
 * Holds a weighted integer range. Each read of Value draws again, with max exclusive: min 1 and
 * max 4 gives 1, 2 or 3.
 */
using System;
using UnityEngine;

namespace TELRANOR
{
	[Serializable]
	public class IntegerRange : IWeighted
	{
		public string name;
		public int min;
		public int max;
		[SerializeField] float weight;

		public float Weight { get => weight; set => weight = value; }

		public int Value => UnityEngine.Random.Range(min, max);
	}   
}
