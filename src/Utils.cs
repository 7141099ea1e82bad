using System.Collections.Generic;

public class Utils
{
	/// <summary>
	/// There is an overload for arrays and one for List.
	/// </summary>
	public static void Shuffle<T>(T[] array)
	{
	}
	
	public static void Shuffle < T >(List < T > array)
	{
	}
}
