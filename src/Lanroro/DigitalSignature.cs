using System.IO;
using System.IO.Compression;

namespace Lanroro {
	/// <summary>
	/// The cipher of the save and config files: each byte is mixed with a key stream that starts from a
	/// fixed seed, so encrypt and decrypt are the same transform. unzip opens gzipped content.
	/// </summary>
	public static class DigitalSignature {
		private const uint seed = 0x4c524f31;

		public static byte[] encrypt(byte[] bytes) {
			byte[] result = new byte[bytes.Length];
			uint key = seed;
			for (int i = 0; i < bytes.Length; i++) {
				key = key * 1103515245 + 12345;
				result[i] = (byte)(bytes[i] ^ (key >> 16));
			}
			return result;
		}

		public static byte[] decrypt(byte[] bytes) {
			return encrypt(bytes);
		}

		public static byte[] unzip(byte[] bytes) {
			using (GZipStream zip = new GZipStream(new MemoryStream(bytes), CompressionMode.Decompress))
			using (MemoryStream result = new MemoryStream()) {
				zip.CopyTo(result);
				return result.ToArray();
			}
		}
	}
}
