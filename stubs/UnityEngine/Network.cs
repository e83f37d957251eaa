// Stand-in for the Unity engine: networking between two copies of the game over TCP on this machine's
// loopback. An RPC travels as one line of text: its name, then its arguments, which the scripts only send as
// whole numbers. Every network event is handled in the frame loop, never on a socket thread.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading.Tasks;

namespace UnityEngine
{
	public enum NetworkConnectionError { NoError, AlreadyListening, CannotListen, InvalidAddress, ConnectionFailed }
	public enum RPCMode { Others }
	public struct NetworkPlayer { }

	[AttributeUsage(AttributeTargets.Method)]
	public class RPCAttribute : Attribute { }

	public class NetworkView : Component
	{
		//Calls the [RPC] method of that name on the other player's game; with nobody connected it sends nothing.
		public void RPC(string name, RPCMode mode, params object[] args)
		{
			Network.Send(name + (args.Length > 0 ? " " + string.Join(" ", args) : string.Empty));
		}
	}

	public static class Network
	{
		private static TcpListener listener;
		private static TcpClient peer;
		private static StreamWriter writer;
		private static readonly ConcurrentQueue<Action> events = new ConcurrentQueue<Action>();

		//Listens on the port; called again while it listens, the running server goes on.
		public static NetworkConnectionError InitializeServer(int connections, int listenPort, bool useNat)
		{
			if(listener != null)
			{
				return NetworkConnectionError.AlreadyListening;
			}
			try
			{
				listener = new TcpListener(IPAddress.Loopback, listenPort);
				listener.Start();
			}
			catch(SocketException)
			{
				listener = null;
				return NetworkConnectionError.CannotListen;
			}
			Accept(listener, connections);
			return NetworkConnectionError.NoError;
		}

		//Takes players until the server is full, then stops listening, so that the next one fails to connect.
		private static void Accept(TcpListener server, int connections)
		{
			Task.Run(() =>
			{
				try
				{
					for(int accepted = 0; accepted < connections; accepted++)
					{
						TcpClient client = server.AcceptTcpClient();
						events.Enqueue(() =>
						{
							Attach(client);
							Broadcast("OnPlayerConnected", new NetworkPlayer());
						});
					}
					server.Stop();
				}
				catch(Exception)
				{
					//The server was stopped.
				}
			});
		}

		//Connects in the background, then sends OnConnectedToServer, or OnFailedToConnect.
		public static NetworkConnectionError Connect(string IP, int remotePort)
		{
			IPAddress address;
			if(!IPAddress.TryParse(IP, out address))
			{
				return NetworkConnectionError.InvalidAddress;
			}
			TcpClient client = new TcpClient(address.AddressFamily);
			client.ConnectAsync(address, remotePort).ContinueWith(connecting => events.Enqueue(() =>
			{
				if(connecting.IsFaulted)
				{
					client.Dispose();
					Broadcast("OnFailedToConnect", NetworkConnectionError.ConnectionFailed);
				}
				else
				{
					Attach(client);
					Broadcast("OnConnectedToServer");
				}
			}));
			return NetworkConnectionError.NoError;
		}

		//Closes the connection and the server; what was sent before still arrives.
		public static void Disconnect()
		{
			if(listener != null)
			{
				listener.Stop();
				listener = null;
			}
			if(peer != null)
			{
				peer.Close();
				peer = null;
			}
		}

		private static void Attach(TcpClient client)
		{
			peer = client;
			writer = new StreamWriter(client.GetStream());
			writer.AutoFlush = true;
			StreamReader reader = new StreamReader(client.GetStream());
			Task.Run(() =>
			{
				try
				{
					string line;
					while((line = reader.ReadLine()) != null)
					{
						string[] words = line.Split(' ');
						events.Enqueue(() => Receive(words));
					}
				}
				catch(Exception)
				{
					//The connection was closed on this side.
				}
				//The other player left: this side closes too, as if it had called Disconnect.
				events.Enqueue(() =>
				{
					if(peer == client)
					{
						Disconnect();
					}
				});
			});
		}

		internal static void Send(string line)
		{
			if(peer != null)
			{
				writer.Write(line + "\n");
			}
		}

		//Calls the [RPC] method on the behaviours of the objects that hold a NetworkView.
		private static void Receive(string[] words)
		{
			object[] args = Array.ConvertAll(words[1..], word => (object)int.Parse(word));
			foreach(MonoBehaviour behaviour in Engine.Behaviours())
			{
				MethodInfo method = behaviour.Method(words[0]);
				if(behaviour.networkView != null && method != null && method.IsDefined(typeof(RPCAttribute)))
				{
					behaviour.Call(words[0], args);
				}
			}
		}

		private static void Broadcast(string message, params object[] args)
		{
			foreach(MonoBehaviour behaviour in Engine.Behaviours())
			{
				behaviour.Call(message, args);
			}
		}

		//Handles the network events that arrived since the last frame; returns whether there were any.
		internal static bool Poll()
		{
			bool any = false;
			Action networkEvent;
			while(events.TryDequeue(out networkEvent))
			{
				networkEvent();
				any = true;
			}
			return any;
		}
	}
}
