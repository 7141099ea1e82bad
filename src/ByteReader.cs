using UnityEngine;

/// <summary>
/// Helper class allowing for easy sequential reading of values from a binary buffer.
/// </summary>

public class ByteReader {
	byte[] mBuffer;
	/// <summary>
	/// Read position into mBuffer; it starts at the first byte.
	/// </summary>
	int mOffset = 0;
	
	public ByteReader (byte[] bytes) { mBuffer = bytes; }
	public ByteReader (TextAsset asset) { mBuffer = asset.bytes; }
}
