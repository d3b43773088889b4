// Stand-in for the Unity engine's legacy networking (placeholder until the transport is written).
namespace UnityEngine
{
	public enum NetworkPeerType { Disconnected, Server, Client, Connecting }
	public enum RPCMode { Server, Others, OthersBuffered, All, AllBuffered }
	public enum NetworkDisconnection { LostConnection = 20, Disconnected = 19 }
	public enum NetworkConnectionError { NoError = 0, ConnectionFailed = 15, TooManyConnectedPlayers = 18, InvalidPassword = 23 }

	public struct NetworkPlayer
	{
		public string ipAddress;
		public int port;
	}

	public struct NetworkMessageInfo { }

	public class HostData
	{
		public string gameName;
		public int connectedPlayers;
		public int playerLimit;
		public bool passwordProtected;
		public string[] ip;
		public int port;
	}

	public class NetworkView : Behaviour
	{
		public int group;
		public bool isMine { get { return true; } }
		public void RPC(string name, RPCMode mode, params object[] args) { }
	}

	public static class Network
	{
		public static string incomingPassword = string.Empty;
		public static NetworkPeerType peerType { get { return NetworkPeerType.Disconnected; } }
		public static bool isServer { get { return false; } }
		public static bool isClient { get { return false; } }
		internal static void Poll() { }
		internal static void Clear() { }
		public static void InitializeSecurity() { }
		public static NetworkConnectionError InitializeServer(int connections, int listenPort, bool useNat) { return NetworkConnectionError.NoError; }
		public static bool HavePublicAddress() { return false; }
		public static NetworkConnectionError Connect(string IP, int remotePort, string password) { return NetworkConnectionError.NoError; }
		public static NetworkConnectionError Connect(HostData hostData) { return NetworkConnectionError.NoError; }
		public static NetworkConnectionError Connect(HostData hostData, string password) { return NetworkConnectionError.NoError; }
		public static void Disconnect() { }
		public static NetworkPlayer player { get { return new NetworkPlayer(); } }
		public static void RemoveRPCsInGroup(int group) { }
		public static void RemoveRPCs(NetworkPlayer player) { }
		public static void DestroyPlayerObjects(NetworkPlayer player) { }
		public static Object Instantiate(Object prefab, Vector3 position, Quaternion rotation, int group) { return null; }
	}

	public static class MasterServer
	{
		public static void RegisterHost(string gameTypeName, string gameName, string comment) { }
		public static void UnregisterHost() { }
		public static void RequestHostList(string gameTypeName) { }
		public static HostData[] PollHostList() { return new HostData[0]; }
	}
}
