/*
 * Static helpers that take a file name or path and a byte array to write.
 */
using UnityEngine;

public class SerializeUtils
{
	public static void SaveFile(string filename, byte[] data)
	{
	}

	public static void WriteAllBytes(string path, byte[] bytes)
	{
	}
}
