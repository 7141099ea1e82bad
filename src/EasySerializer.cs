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
	/// <summary>
	/// Binds a saved type to the type of the same name in the running assembly, whatever version saved it.
	/// </summary>
	public override System.Type BindToType(string assemblyName, string typeName) {
		return System.Type.GetType(typeName + ", " + typeof(VersionDeserializationBinder).Assembly.FullName);
	}
}
