using System.Runtime.Serialization;

using UnityEngine;

#if UNITY_WEBPLAYER || UNITY_IPHONE
#else
using Polenter.Serialization;
#endif

public class EasySerializer {
#if UNITY_WEBPLAYER || UNITY_IPHONE
#else
	private static SharpSerializer _sharpSerializer;
#endif

	//--------------------------------------------
	private static void SetEnvironmentVariables() {
#if UNITY_WEBPLAYER || UNITY_IPHONE
#else
		_sharpSerializer = new SharpSerializer();
#endif
	}
}

public sealed class VersionDeserializationBinder : SerializationBinder {
}
