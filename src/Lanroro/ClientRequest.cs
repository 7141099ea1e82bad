using System;
using System.Collections.Generic;

using UnityEngine;

namespace Lanroro {
	/// <summary>
	/// onDone receives the finished WWW; url starts as null.
	/// </summary>
	public class ClientRequest {
		public string url      = default(string);
        public Dictionary<string, object> data;
		public Action< WWW > onDone;
	}
}
