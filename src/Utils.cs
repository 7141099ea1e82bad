/*
 * Static helpers that shuffle an array in place with Unity's random generator, with a List
 * overload.
 */
using System.Collections.Generic;

public class Utils
{
	/// <summary>
	/// Fisher–Yates: walks from the last index down, swapping each slot with a random one at or
	/// below it; an empty or one-element array is left as it is because the loop never runs.
	/// </summary>
	public static void Shuffle<T>(T[] array)
	{
		for (int i = array.Length - 1; i > 0; i--)
		{
			// With int arguments, Range excludes its maximum, so i + 1 lets j equal i; for i = 3,
			// j is 0 to 3 and a slot may stay where it is.
			int j = UnityEngine.Random.Range(0, i + 1);
			T temp = array[i];
			array[i] = array[j];
			array[j] = temp;
		}
	}
	
	public static void Shuffle < T >(List < T > list)
	{
	}
}
