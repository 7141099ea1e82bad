/*
 * A scene singleton, through Singleton<T>, that keeps a server address and a first-in, first-out
 * queue of ClientRequest objects. It also holds a sending flag that starts false, plus token and
 * secret fields.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace Lanroro
{
	public class LanroroClient  : Singleton<LanroroClient>
	{
		public string server;
		public Queue<ClientRequest> requests = new Queue<ClientRequest>();
		
		bool sending = false;
		string token;
		string secret;
		byte[] secretMap;

		public LanroroClient()
		{
			
		}		
		void Awake()
		{
		}
			
		public void EnqueueRequest(ClientRequest request)
		{		}

		void Clear()
		{ }
	}
}
