// Stand-in for the Unity engine's master server, between instances of the game on this machine:
// a registered host is a file in the folder "hosts" under StandInSettings.SharedFolder, one per host,
// rewritten when its player count changes and deleted when it unregisters or stops serving.
// RequestHostList reads the folder at once (that game type only, skipping hosts whose process is
// gone) into the list that PollHostList returns.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using Steamworks;

namespace UnityEngine
{
	public static class MasterServer
	{
		static string file;                  // this host's registration, while registered
		static string type, name;
		static HostData[] hosts = new HostData[0];

		static MasterServer()
		{
			AppDomain.CurrentDomain.ProcessExit += (sender, e) => UnregisterHost();
		}

		public static void RegisterHost(string gameTypeName, string gameName, string comment)
		{
			if (!Network.isServer)
			{
				Debug.Log("MasterServer.RegisterHost: not a server, so not registered");
				return;
			}
			UnregisterHost();
			type = gameTypeName;
			name = gameName;
			file = Path.Combine(SharedFiles.Folder("hosts"), Environment.ProcessId + "-" + Network.player.port + ".txt");
			Refresh();
		}

		// Lines "key<TAB>value"; the player count is the host plus its clients.
		internal static void Refresh()
		{
			if (file == null) return;
			List<string> lines = new List<string>
			{
				"pid\t" + Environment.ProcessId,
				"type\t" + Uri.EscapeDataString(type ?? ""),
				"name\t" + Uri.EscapeDataString(name ?? ""),
				"ip\t" + Network.player.ipAddress,
				"port\t" + Network.player.port,
				"players\t" + (Network.connections.Length + 1),
				"limit\t" + (Network.maxConnections + 1),
				"password\t" + (string.IsNullOrEmpty(Network.incomingPassword) ? 0 : 1)
			};
			try
			{
				SharedFiles.Write(file, lines);
			}
			catch (Exception e)
			{
				Debug.Log("MasterServer: " + e.Message);
			}
		}

		public static void UnregisterHost()
		{
			string registered = file;
			file = null;
			if (registered == null) return;
			try
			{
				File.Delete(registered);
			}
			catch (Exception e)
			{
				Debug.Log("MasterServer: " + e.Message);
			}
		}

		public static void RequestHostList(string gameTypeName)
		{
			List<HostData> found = new List<HostData>();
			try
			{
				string[] paths = Directory.GetFiles(SharedFiles.Folder("hosts"), "*.txt");
				Array.Sort(paths, StringComparer.Ordinal);
				foreach (string path in paths)
				{
					Dictionary<string, string> fields = new Dictionary<string, string>();
					foreach (string line in SharedFiles.Read(path))
					{
						string[] f = line.Split('\t');
						if (f.Length == 2) fields[f[0]] = Uri.UnescapeDataString(f[1]);
					}
					if (fields.Count == 0) continue;   // deleted meanwhile
					if (!Alive(Number(fields, "pid")))
					{
						File.Delete(path);
						continue;
					}
					if (Text(fields, "type") != gameTypeName) continue;
					found.Add(new HostData
					{
						gameName = Text(fields, "name"),
						ip = new[] { Text(fields, "ip") },
						port = Number(fields, "port"),
						connectedPlayers = Number(fields, "players"),
						playerLimit = Number(fields, "limit"),
						passwordProtected = Number(fields, "password") != 0
					});
				}
			}
			catch (Exception e)
			{
				Debug.Log("MasterServer: " + e.Message);
			}
			hosts = found.ToArray();
		}

		public static HostData[] PollHostList() { return hosts; }

		internal static void Clear()
		{
			UnregisterHost();
			hosts = new HostData[0];
		}

		static string Text(Dictionary<string, string> fields, string key) { return fields.TryGetValue(key, out string value) ? value : string.Empty; }
		static int Number(Dictionary<string, string> fields, string key) { return int.TryParse(Text(fields, key), out int value) ? value : 0; }

		static bool Alive(int pid)
		{
			if (pid == Environment.ProcessId) return true;
			try
			{
				using (Process process = Process.GetProcessById(pid)) return !process.HasExited;
			}
			catch (Exception)
			{
				return false;
			}
		}
	}
}
