// Stand-in for the Unity engine's legacy networking, between instances of the game on this machine
// over TCP on loopback: a server and its clients, RPCs (buffered by the host and replayed to later
// joiners, relayed by the host between clients), Network.Instantiate and the owner's transform sent
// to the other copies. A background thread per socket reads length-prefixed messages into a queue;
// Poll, at the start of every frame, does all the work with the engine on the main thread, and stops
// while a level load is pending so that what follows reaches the new scene.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
	public enum NetworkPeerType { Disconnected, Server, Client, Connecting }
	public enum RPCMode { Server, Others, OthersBuffered, All, AllBuffered }
	public enum NetworkDisconnection { LostConnection = 20, Disconnected = 19 }
	public enum NetworkConnectionError
	{
		NoError = 0, ConnectionFailed = 15, AlreadyConnectedToServer = 16, TooManyConnectedPlayers = 18, InvalidPassword = 23,
		AlreadyConnectedToAnotherServer = -1, CreateSocketOrThreadFailure = -2, IncorrectParameters = -3
	}

	// A peer: 0 is the server, clients count from 1 in the order they were accepted.
	public struct NetworkPlayer
	{
		public string ipAddress;
		public int port;
		internal int id;

		public override string ToString() { return id.ToString(); }
		public override bool Equals(object other) { return other is NetworkPlayer p && p.id == id; }
		public override int GetHashCode() { return id; }
		public static bool operator ==(NetworkPlayer a, NetworkPlayer b) { return a.id == b.id; }
		public static bool operator !=(NetworkPlayer a, NetworkPlayer b) { return a.id != b.id; }
	}

	public struct NetworkMessageInfo
	{
		public NetworkPlayer sender;
		public NetworkView networkView;
	}

	public class HostData
	{
		public string gameName;
		public int connectedPlayers;
		public int playerLimit;
		public bool passwordProtected;
		public string[] ip;
		public int port;
	}

	// A scene object's view is known by its object's name; an instantiated object's views by the id
	// that their owner gave them.
	public class NetworkView : Behaviour
	{
		public int group;
		internal int viewId;
		internal int ownerId;
		internal bool mine;
		internal Vector3 sentPosition;
		internal Quaternion sentRotation;

		public bool isMine { get { return viewId == 0 ? Network.peerType != NetworkPeerType.Client : mine; } }
		public void RPC(string name, RPCMode mode, params object[] args) { Network.SendRPC(this, name, mode, args); }
	}

	public static class Network
	{
		enum Kind : byte { Hello, Welcome, Refuse, Bye, Rpc, Instantiate, State, DestroyOwner }

		// One socket: its reader thread queues each message it reads, then null when the socket ends.
		class Peer
		{
			internal readonly Session session;
			internal TcpClient tcp;
			internal NetworkPlayer player;
			internal bool accepted, saidBye, closed;

			internal Peer(Session session)
			{
				this.session = session;
				lock (session.sockets)
				{
					closed = session.ended;
					session.sockets.Add(this);
				}
			}

			internal void Attach(TcpClient client)
			{
				lock (this)
				{
					if (closed) { client.Close(); throw new IOException("closed"); }
					tcp = client;
					tcp.SendTimeout = 5000;
				}
			}

			internal void Send(byte[] message)
			{
				lock (this)
				{
					if (tcp == null || closed) return;
					try
					{
						byte[] frame = new byte[message.Length + 4];
						BitConverter.GetBytes(message.Length).CopyTo(frame, 0);
						message.CopyTo(frame, 4);
						tcp.GetStream().Write(frame, 0, frame.Length);
					}
					catch (Exception) { }   // the reader reports the loss
				}
			}

			// Says goodbye if asked, then stops sending; the reader closes the socket once the other side
			// has, or a timer does.
			internal void Close(bool goodbye)
			{
				if (goodbye) Send(new byte[] { (byte)Kind.Bye });
				lock (this)
				{
					closed = true;
					if (tcp == null) return;
					TcpClient socket = tcp;
					try { socket.Client.Shutdown(SocketShutdown.Send); } catch (Exception) { }
					Task.Delay(3000).ContinueWith(_ => socket.Close());
				}
			}

			internal void Read()
			{
				try
				{
					BinaryReader reader = new BinaryReader(tcp.GetStream());
					while (true)
					{
						int length = reader.ReadInt32();
						if (length < 1 || length > 1 << 24) break;
						byte[] message = reader.ReadBytes(length);
						if (message.Length < length) break;
						session.queue.Enqueue((this, message));
					}
				}
				catch (Exception) { }
				session.queue.Enqueue((this, null));
				try { tcp.Close(); } catch (Exception) { }
			}
		}

		// What one server or connection holds; a new one drops whatever the last one still had queued.
		class Session
		{
			internal readonly ConcurrentQueue<(Peer peer, byte[] message)> queue = new ConcurrentQueue<(Peer, byte[])>();
			internal readonly List<Peer> sockets = new List<Peer>();
			internal TcpListener listener;
			internal bool ended;
		}

		class Buffered
		{
			internal int sender, group;
			internal byte[] message;
		}

		static Session session = new Session();
		static NetworkPeerType type = NetworkPeerType.Disconnected;
		static NetworkPlayer me = Offline();
		static Peer server;                                         // a client's connection to its host
		static readonly List<Peer> clients = new List<Peer>();      // the host's accepted clients
		static readonly List<Buffered> buffer = new List<Buffered>();
		static readonly Dictionary<int, NetworkView> views = new Dictionary<int, NetworkView>();
		static readonly Dictionary<string, MethodInfo> rpcMethods = new Dictionary<string, MethodInfo>();
		static int nextClient, nextView, limit;
		static bool serverInitialized;

		public static string incomingPassword = string.Empty;
		public static NetworkPeerType peerType { get { return type; } }
		public static bool isServer { get { return type == NetworkPeerType.Server; } }
		public static bool isClient { get { return type == NetworkPeerType.Client; } }
		public static NetworkPlayer player { get { return me; } }
		internal static int maxConnections { get { return limit; } }
		internal static NetworkPlayer[] connections
		{
			get { return isServer ? clients.ConvertAll(c => c.player).ToArray() : isClient ? new[] { server.player } : new NetworkPlayer[0]; }
		}

		static NetworkPlayer Offline() { return new NetworkPlayer { ipAddress = "127.0.0.1", port = 0, id = -1 }; }

		internal static NetworkPlayer PlayerOf(int id)
		{
			if (id == me.id) return me;
			if (isClient && id == 0) return server.player;
			Peer client = clients.Find(c => c.player.id == id);
			return client != null ? client.player : new NetworkPlayer { ipAddress = "127.0.0.1", id = id };
		}

		/// <summary>
		/// Does nothing in this stub, so no traffic is encrypted. In Unity this call sets up the
		/// security layer that encrypts later connections.
		/// </summary>
		public static void InitializeSecurity() { }
		/// <summary>
		/// Always false in this stub, whereas Unity checks whether this machine has a public
		/// address.
		/// </summary>
		public static bool HavePublicAddress() { return false; }

		public static NetworkConnectionError InitializeServer(int connections, int listenPort, bool useNat)
		{
			if (type != NetworkPeerType.Disconnected) return NetworkConnectionError.AlreadyConnectedToAnotherServer;
			// Listens on loopback only and never reads useNat. Unlike a Unity server, this one can
			// be reached only from the same machine and does no NAT punchthrough.
			TcpListener listener = new TcpListener(IPAddress.Loopback, listenPort);
			try
			{
				listener.Start();
			}
			catch (Exception e)
			{
				Debug.Log("Network.InitializeServer: " + e.Message);
				return NetworkConnectionError.CreateSocketOrThreadFailure;
			}
			Session s = NewSession();
			s.listener = listener;
			limit = connections;
			nextClient = 1;
			me = new NetworkPlayer { ipAddress = "127.0.0.1", port = ((IPEndPoint)listener.LocalEndpoint).Port, id = 0 };
			type = NetworkPeerType.Server;
			serverInitialized = true;
			Background(() =>
			{
				try
				{
					while (true)
					{
						TcpClient client = listener.AcceptTcpClient();
						Peer peer = new Peer(s);
						peer.Attach(client);
						Background(peer.Read);
					}
				}
				catch (Exception) { }   // stopped
			});
			return NetworkConnectionError.NoError;
		}

		// Like Unity, answers later: OnConnectedToServer or OnFailedToConnect.
		public static NetworkConnectionError Connect(string IP, int remotePort, string password)
		{
			if (type != NetworkPeerType.Disconnected) return NetworkConnectionError.AlreadyConnectedToAnotherServer;
			Session s = NewSession();
			Peer peer = new Peer(s) { player = new NetworkPlayer { ipAddress = IP, port = remotePort, id = 0 } };
			server = peer;
			type = NetworkPeerType.Connecting;
			byte[] hello = Message(Kind.Hello, w => w.Write(password ?? string.Empty));
			Background(() =>
			{
				TcpClient client = new TcpClient();
				try
				{
					if (!client.ConnectAsync(IP, remotePort).Wait(5000)) throw new TimeoutException();
					peer.Attach(client);
				}
				catch (Exception)
				{
					client.Close();
					s.queue.Enqueue((peer, null));
					return;
				}
				peer.Send(hello);
				peer.Read();
			});
			return NetworkConnectionError.NoError;
		}

		public static NetworkConnectionError Connect(HostData hostData) { return Connect(hostData, string.Empty); }

		public static NetworkConnectionError Connect(HostData hostData, string password)
		{
			if (hostData == null || hostData.ip == null || hostData.ip.Length == 0) return NetworkConnectionError.IncorrectParameters;
			return Connect(hostData.ip[0], hostData.port, password);
		}

		// Closes the server or the connection with a goodbye, or cancels a pending connect.
		public static void Disconnect()
		{
			NetworkPeerType was = type;
			End(true);
			if (was == NetworkPeerType.Server || was == NetworkPeerType.Client) Engine.Broadcast("OnDisconnectedFromServer", NetworkDisconnection.Disconnected);
		}

		internal static void Clear()
		{
			End(false);
			views.Clear();
			incomingPassword = string.Empty;
			MasterServer.Clear();
		}

		static Session NewSession()
		{
			session = new Session();
			views.Clear();
			nextView = 0;
			return session;
		}

		static void End(bool goodbye)
		{
			Session old = session;
			session = new Session();
			old.listener?.Stop();
			lock (old.sockets)
			{
				old.ended = true;
				foreach (Peer peer in old.sockets) peer.Close(goodbye && (peer.accepted || peer == server));
			}
			if (type == NetworkPeerType.Server) MasterServer.UnregisterHost();
			type = NetworkPeerType.Disconnected;
			me = Offline();
			server = null;
			clients.Clear();
			buffer.Clear();
			serverInitialized = false;
		}

		static void Background(ThreadStart work) { new Thread(work) { IsBackground = true }.Start(); }

		internal static void Poll()
		{
			if (serverInitialized)
			{
				serverInitialized = false;
				Engine.Broadcast("OnServerInitialized", me);
			}
			SendMoves();
			Session s = session;
			while (!Engine.LevelLoadPending && s == session && s.queue.TryDequeue(out (Peer peer, byte[] message) item))
			{
				try
				{
					if (item.peer.closed) continue;
					if (item.message == null) Lost(item.peer);
					else Handle(item.peer, item.message);
				}
				catch (Exception e)
				{
					Debug.Log("Network: " + e.GetType().Name + ": " + e.Message);
				}
			}
		}

		static void Lost(Peer peer)
		{
			peer.Close(false);
			if (isServer)
			{
				if (!clients.Remove(peer)) return;
				MasterServer.Refresh();
				Engine.Broadcast("OnPlayerDisconnected", peer.player);
			}
			else if (peer == server)
			{
				NetworkPeerType was = type;
				End(false);
				if (was == NetworkPeerType.Connecting) Engine.Broadcast("OnFailedToConnect", NetworkConnectionError.ConnectionFailed);
				else Engine.Broadcast("OnDisconnectedFromServer", peer.saidBye ? NetworkDisconnection.Disconnected : NetworkDisconnection.LostConnection);
			}
		}

		static void Handle(Peer peer, byte[] message)
		{
			BinaryReader r = new BinaryReader(new MemoryStream(message));
			Kind kind = (Kind)r.ReadByte();
			if (kind == Kind.Bye)
			{
				peer.saidBye = true;
				return;
			}
			if (isServer && !peer.accepted)
			{
				if (kind == Kind.Hello) Accept(peer, r.ReadString());
				return;
			}
			if (type == NetworkPeerType.Connecting)
			{
				if (kind == Kind.Welcome) Welcome(peer, r.ReadInt32());
				else if (kind == Kind.Refuse)
				{
					End(false);
					Engine.Broadcast("OnFailedToConnect", (NetworkConnectionError)r.ReadInt32());
				}
				return;
			}
			if (kind == Kind.Rpc)
			{
				int sender = r.ReadInt32(), group = r.ReadInt32();
				RPCMode mode = (RPCMode)r.ReadByte();
				if (isServer) Relay(peer, message, sender, group, mode != RPCMode.Server, mode == RPCMode.AllBuffered || mode == RPCMode.OthersBuffered);
				ReceiveRPC(r, sender);
			}
			else if (kind == Kind.Instantiate)
			{
				int sender = r.ReadInt32(), group = r.ReadInt32();
				if (isServer) Relay(peer, message, sender, group, true, true);
				ReceiveInstantiate(r, sender, group);
			}
			else if (kind == Kind.State)
			{
				if (isServer) Relay(peer, message, 0, 0, true, false);
				int id = r.ReadInt32();
				Vector3 position = ReadVector(r);
				Quaternion rotation = ReadRotation(r);
				if (views.TryGetValue(id, out NetworkView view) && view != null && !view.mine)
				{
					view.transform.position = position;
					view.transform.rotation = rotation;
				}
			}
			else if (kind == Kind.DestroyOwner && !isServer)
			{
				DestroyOwned(r.ReadInt32());
			}
		}

		// The host takes a client with the right password while there is room, sends it what was
		// buffered, in order, and where every networked object is now, then tells the scripts.
		static void Accept(Peer peer, string password)
		{
			NetworkConnectionError error = NetworkConnectionError.NoError;
			if (!string.IsNullOrEmpty(incomingPassword) && password != incomingPassword) error = NetworkConnectionError.InvalidPassword;
			else if (clients.Count >= limit) error = NetworkConnectionError.TooManyConnectedPlayers;
			if (error != NetworkConnectionError.NoError)
			{
				peer.Send(Message(Kind.Refuse, w => w.Write((int)error)));
				peer.Close(false);
				return;
			}
			IPEndPoint remote = (IPEndPoint)peer.tcp.Client.RemoteEndPoint;
			peer.player = new NetworkPlayer { ipAddress = remote.Address.ToString(), port = remote.Port, id = nextClient++ };
			peer.accepted = true;
			clients.Add(peer);
			peer.Send(Message(Kind.Welcome, w => w.Write(peer.player.id)));
			foreach (Buffered b in buffer) peer.Send(b.message);
			foreach (NetworkView view in LiveViews()) peer.Send(StateOf(view));
			MasterServer.Refresh();
			Engine.Broadcast("OnPlayerConnected", peer.player);
		}

		static void Welcome(Peer peer, int id)
		{
			me = new NetworkPlayer { ipAddress = "127.0.0.1", port = ((IPEndPoint)peer.tcp.Client.LocalEndPoint).Port, id = id };
			type = NetworkPeerType.Client;
			Engine.Broadcast("OnConnectedToServer", null);
		}

		// The host passes a client's message on to the other clients, and keeps it if buffered.
		static void Relay(Peer from, byte[] message, int sender, int group, bool others, bool buffered)
		{
			if (others)
			{
				foreach (Peer client in clients.ToArray())
				{
					if (client != from) client.Send(message);
				}
			}
			if (buffered) buffer.Add(new Buffered { sender = sender, group = group, message = message });
		}

		// To every other peer: from the host to its clients, from a client to its host.
		static void SendOthers(byte[] message)
		{
			if (isServer) Relay(null, message, 0, 0, true, false);
			else if (isClient) server.Send(message);
		}

		static byte[] Message(Kind kind, Action<BinaryWriter> write)
		{
			MemoryStream stream = new MemoryStream();
			using (BinaryWriter w = new BinaryWriter(stream))
			{
				w.Write((byte)kind);
				write?.Invoke(w);
			}
			return stream.ToArray();
		}

		static void WriteVector(BinaryWriter w, Vector3 v) { w.Write(v.x); w.Write(v.y); w.Write(v.z); }
		static Vector3 ReadVector(BinaryReader r) { return new Vector3(r.ReadSingle(), r.ReadSingle(), r.ReadSingle()); }
		static void WriteRotation(BinaryWriter w, Quaternion q) { w.Write(q.x); w.Write(q.y); w.Write(q.z); w.Write(q.w); }
		static Quaternion ReadRotation(BinaryReader r) { return new Quaternion(r.ReadSingle(), r.ReadSingle(), r.ReadSingle(), r.ReadSingle()); }

		//-- RPCs ------------------------------------------------------------------------------//

		internal static void SendRPC(NetworkView view, string name, RPCMode mode, object[] args)
		{
			bool here = mode == RPCMode.All || mode == RPCMode.AllBuffered || (mode == RPCMode.Server && isServer);
			if (isServer || isClient)
			{
				byte[] message;
				try
				{
					message = Message(Kind.Rpc, w =>
					{
						w.Write(me.id);
						w.Write(view.group);
						w.Write((byte)mode);
						w.Write(view.viewId == 0 ? view.gameObject.name : string.Empty);
						w.Write(view.viewId);
						w.Write(name);
						w.Write((byte)args.Length);
						foreach (object arg in args) WriteArg(w, arg);
					});
				}
				catch (ArgumentException e)
				{
					Debug.Log("RPC " + name + ": " + e.Message);
					return;
				}
				if (isClient) server.Send(message);
				else if (mode != RPCMode.Server) Relay(null, message, me.id, view.group, true, mode == RPCMode.AllBuffered || mode == RPCMode.OthersBuffered);
			}
			if (here) Run(view, name, args, me.id);
		}

		static void WriteArg(BinaryWriter w, object arg)
		{
			switch (arg)
			{
			case int i: w.Write((byte)'i'); w.Write(i); break;
			case float f: w.Write((byte)'f'); w.Write(f); break;
			case string s: w.Write((byte)'s'); w.Write(s); break;
			case bool b: w.Write((byte)'b'); w.Write(b); break;
			case Vector3 v: w.Write((byte)'v'); WriteVector(w, v); break;
			case NetworkPlayer p: w.Write((byte)'p'); w.Write(p.id); break;
			// Unity's RPCs also take Quaternion and NetworkViewID arguments. Here any other type
			// throws, and while connected SendRPC logs and drops the whole call without running it
			// locally either.
			default: throw new ArgumentException("an argument of type " + (arg == null ? "null" : arg.GetType().Name) + " can't be sent");
			}
		}

		static object ReadArg(BinaryReader r)
		{
			switch ((char)r.ReadByte())
			{
			case 'i': return r.ReadInt32();
			case 'f': return r.ReadSingle();
			case 's': return r.ReadString();
			case 'b': return r.ReadBoolean();
			case 'v': return ReadVector(r);
			case 'p': return PlayerOf(r.ReadInt32());
			default: throw new InvalidDataException("unknown RPC argument");
			}
		}

		static void ReceiveRPC(BinaryReader r, int sender)
		{
			string viewName = r.ReadString();
			int viewId = r.ReadInt32();
			string name = r.ReadString();
			object[] args = new object[r.ReadByte()];
			for (int i = 0; i < args.Length; i++) args[i] = ReadArg(r);
			NetworkView view = viewId != 0 ? FindView(viewId) : FindSceneView(viewName);
			if (view == null) Debug.Log("RPC " + name + " for the view " + (viewId != 0 ? viewId.ToString() : viewName) + ", which doesn't exist here: dropped");
			else Run(view, name, args, sender);
		}

		static NetworkView FindView(int id)
		{
			return views.TryGetValue(id, out NetworkView view) && view != null ? view : null;
		}

		static NetworkView FindSceneView(string name)
		{
			foreach (GameObject go in Engine.Live())
			{
				NetworkView view = go.name == name ? go.GetComponent<NetworkView>() : null;
				if (view != null && view.viewId == 0) return view;
			}
			return null;
		}

		// Runs every method of that name marked [RPC] on the view's object's scripts.
		static void Run(NetworkView view, string name, object[] args, int sender)
		{
			bool found = false;
			foreach (Component c in view.gameObject.components.ToArray())
			{
				MethodInfo method = c is MonoBehaviour && !c.destroyed ? RpcMethod(c.GetType(), name) : null;
				if (method == null) continue;
				found = true;
				ParameterInfo[] parameters = method.GetParameters();
				object[] call = args;
				if (parameters.Length == args.Length + 1 && parameters[args.Length].ParameterType == typeof(NetworkMessageInfo))
				{
					call = new object[args.Length + 1];
					args.CopyTo(call, 0);
					call[args.Length] = new NetworkMessageInfo { sender = PlayerOf(sender), networkView = view };
				}
				try
				{
					method.Invoke(c, call);
				}
				catch (TargetInvocationException e)
				{
					Engine.Report(e.InnerException);
				}
				catch (Exception e) when (e is ArgumentException || e is TargetParameterCountException)
				{
					Debug.Log("RPC " + name + " on " + view.name + ": " + e.Message);
				}
			}
			if (!found) Debug.Log("RPC call failed because the function '" + name + "' does not exist in any script attached to '" + view.name + "'");
		}

		static MethodInfo RpcMethod(Type type, string name)
		{
			string key = type.FullName + "." + name;
			if (rpcMethods.TryGetValue(key, out MethodInfo found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name == name && m.IsDefined(typeof(RPC), false)) { found = m; break; }
				}
			}
			rpcMethods[key] = found;
			return found;
		}

		public static void RemoveRPCsInGroup(int group)
		{
			buffer.RemoveAll(b => b.group == group);
		}

		public static void RemoveRPCs(NetworkPlayer player)
		{
			buffer.RemoveAll(b => b.sender == player.id);
		}

		//-- Instantiated objects ------------------------------------------------------------------//

		public static Object Instantiate(Object prefab, Vector3 position, Quaternion rotation, int group)
		{
			GameObject source = prefab is Component pc ? pc.gameObject : prefab as GameObject;
			Object made = Object.Instantiate(prefab, position, rotation);
			GameObject go = made is Component mc ? mc.gameObject : (GameObject)made;
			List<NetworkView> own = ViewsIn(go);
			foreach (NetworkView view in own) Register(view, me.id * 1000 + ++nextView, me.id, true, group);
			if (isServer || isClient)
			{
				byte[] message = Message(Kind.Instantiate, w =>
				{
					w.Write(me.id);
					w.Write(group);
					w.Write(source.name);
					WriteVector(w, position);
					WriteRotation(w, rotation);
					w.Write(own.Count);
					foreach (NetworkView view in own) w.Write(view.viewId);
				});
				if (isClient) server.Send(message);
				else Relay(null, message, me.id, group, true, true);
			}
			go.SendMessage("OnNetworkInstantiate", new NetworkMessageInfo { sender = me, networkView = own.Count > 0 ? own[0] : null });
			return made;
		}

		static void ReceiveInstantiate(BinaryReader r, int owner, int group)
		{
			string prefabName = r.ReadString();
			Vector3 position = ReadVector(r);
			Quaternion rotation = ReadRotation(r);
			int[] ids = new int[r.ReadInt32()];
			for (int i = 0; i < ids.Length; i++) ids[i] = r.ReadInt32();
			GameObject prefab = Engine.FindAsset(prefabName);
			if (prefab == null)
			{
				Debug.Log("Network.Instantiate: no prefab named " + prefabName + " here: dropped");
				return;
			}
			GameObject go = (GameObject)Object.Instantiate(prefab, position, rotation);
			List<NetworkView> copies = ViewsIn(go);
			for (int i = 0; i < copies.Count && i < ids.Length; i++) Register(copies[i], ids[i], owner, false, group);
			go.SendMessage("OnNetworkInstantiate", new NetworkMessageInfo { sender = PlayerOf(owner), networkView = copies.Count > 0 ? copies[0] : null });
		}

		static void Register(NetworkView view, int id, int owner, bool mine, int group)
		{
			view.viewId = id;
			view.ownerId = owner;
			view.mine = mine;
			view.group = group;
			view.sentPosition = view.transform.position;
			view.sentRotation = view.transform.rotation;
			views[id] = view;
		}

		static List<NetworkView> ViewsIn(GameObject go)
		{
			List<NetworkView> found = new List<NetworkView>();
			foreach (Component c in go.components)
			{
				if (c is NetworkView view) found.Add(view);
			}
			foreach (Transform child in go.transform) found.AddRange(ViewsIn(child.gameObject));
			return found;
		}

		static List<NetworkView> LiveViews()
		{
			List<NetworkView> live = new List<NetworkView>();
			foreach (KeyValuePair<int, NetworkView> pair in new List<KeyValuePair<int, NetworkView>>(views))
			{
				if (pair.Value == null) views.Remove(pair.Key);
				else live.Add(pair.Value);
			}
			return live;
		}

		static byte[] StateOf(NetworkView view)
		{
			return Message(Kind.State, w =>
			{
				w.Write(view.viewId);
				WriteVector(w, view.transform.position);
				WriteRotation(w, view.transform.rotation);
			});
		}

		// The owner's copies send their position and rotation when these have changed.
		static void SendMoves()
		{
			if (!isServer && !isClient) return;
			// Unlike Unity, where a view synchronizes its observed component (a Transform's scale
			// as well, or a script through OnSerializeNetworkView), this stub sends only the world
			// position and rotation of views this peer instantiated, once per Poll and only after
			// they change. Scene views are never synchronized.
			foreach (NetworkView view in LiveViews())
			{
				if (!view.mine || (view.transform.position == view.sentPosition && view.transform.rotation == view.sentRotation)) continue;
				view.sentPosition = view.transform.position;
				view.sentRotation = view.transform.rotation;
				SendOthers(StateOf(view));
			}
		}

		public static void DestroyPlayerObjects(NetworkPlayer player)
		{
			if (isServer) SendOthers(Message(Kind.DestroyOwner, w => w.Write(player.id)));
			DestroyOwned(player.id);
		}

		static void DestroyOwned(int owner)
		{
			foreach (NetworkView view in LiveViews())
			{
				if (view.ownerId != owner) continue;
				views.Remove(view.viewId);
				Object.Destroy(view.transform.root.gameObject);
			}
		}
	}
}
