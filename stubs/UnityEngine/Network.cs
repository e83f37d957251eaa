// Stand-in for the Unity engine: networking, with no peer yet.
using System;

namespace UnityEngine
{
	public enum NetworkConnectionError { NoError }
	public enum RPCMode { Others }
	public struct NetworkPlayer { }

	[AttributeUsage(AttributeTargets.Method)]
	public class RPCAttribute : Attribute { }

	public class NetworkView : Component
	{
		public void RPC(string name, RPCMode mode, params object[] args) { }
	}

	public static class Network
	{
		public static NetworkConnectionError InitializeServer(int connections, int listenPort, bool useNat)
		{
			return NetworkConnectionError.NoError;
		}

		public static NetworkConnectionError Connect(string IP, int remotePort)
		{
			return NetworkConnectionError.NoError;
		}

		public static void Disconnect() { }

		internal static bool Poll()
		{
			return false;
		}
	}
}
