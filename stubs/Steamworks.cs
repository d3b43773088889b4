// Stand-in for the Steam client: the local user, leaderboards, lobbies and the overlay's invite,
// kept in files of a folder shared by the game's instances on this machine. Unlike the real client
// it answers at once (no callbacks). The user's id is a stable hash of StandInSettings.PersonaName.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;

namespace Steamworks
{
	public struct CSteamID
	{
		public static readonly CSteamID Nil = new CSteamID(0);
		public ulong m_SteamID;
		public CSteamID(ulong id) => m_SteamID = id;
		public override string ToString() => m_SteamID.ToString();
	}

	public struct SteamLeaderboard_t { public string m_Name; }   // identifies a leaderboard by its name
	public enum ELeaderboardDataRequest { k_ELeaderboardDataRequestGlobal, k_ELeaderboardDataRequestGlobalAroundUser, k_ELeaderboardDataRequestFriends }
	public struct LeaderboardEntry_t { public CSteamID m_steamIDUser; public string m_Name; public int m_nGlobalRank; public int m_nScore; }

	public static class SteamAPI
	{
		public static bool Init() => true;
		public static void Shutdown() { }
	}

	public static class SteamUser
	{
		// An individual account id (like Steam's 7656119...) made from the FNV-1a hash of the persona name.
		public static CSteamID GetSteamID()
		{
			uint hash = 2166136261;
			foreach (byte b in Encoding.UTF8.GetBytes(UnityEngine.StandInSettings.PersonaName))
				hash = (hash ^ b) * 16777619;
			return new CSteamID(0x0110000100000000UL | hash);
		}
	}

	public static class SteamFriends
	{
		public static string GetPersonaName() => UnityEngine.StandInSettings.PersonaName;
		// The overlay's invite: prints the command-line argument that joins the lobby.
		public static void ActivateGameOverlayInviteDialog(CSteamID lobby) => Console.WriteLine("Invite: +connect_lobby " + lobby.m_SteamID);
	}

	public static class SteamUserStats
	{
		// One file per board; lines "id<TAB>score<TAB>name" in upload order (names and lobby data URI-escaped).
		static string BoardFile(SteamLeaderboard_t board) => Path.Combine(SharedFiles.Folder("leaderboards"), Uri.EscapeDataString(board.m_Name ?? "") + ".txt");

		public static SteamLeaderboard_t FindLeaderboard(string name)
		{
			var board = new SteamLeaderboard_t { m_Name = name };
			string path = BoardFile(board);
			SharedFiles.Locked(path, () => File.Exists(path) || SharedFiles.Write(path, new List<string>()));
			return board;
		}

		// Keeps the user's best, the lowest score (a time); a better score moves the entry to the end (latest upload).
		public static void UploadLeaderboardScore(SteamLeaderboard_t board, int score)
		{
			string path = BoardFile(board), me = SteamUser.GetSteamID().ToString();
			SharedFiles.Locked(path, () =>
			{
				List<string> lines = SharedFiles.Read(path);
				int i = lines.FindIndex(line => line.Split('\t')[0] == me);
				if (i >= 0 && int.TryParse(lines[i].Split('\t')[1], out int old) && old <= score)
					return false;
				if (i >= 0)
					lines.RemoveAt(i);
				lines.Add(me + "\t" + score + "\t" + Uri.EscapeDataString(SteamFriends.GetPersonaName()));
				return SharedFiles.Write(path, lines);
			});
		}

		public static LeaderboardEntry_t[] DownloadLeaderboardEntries(SteamLeaderboard_t board, ELeaderboardDataRequest request, int rangeStart, int rangeEnd)
		{
			var entries = new List<LeaderboardEntry_t>();
			foreach (string line in SharedFiles.Read(BoardFile(board)))
			{
				string[] f = line.Split('\t');
				if (f.Length >= 3 && ulong.TryParse(f[0], out ulong id) && int.TryParse(f[1], out int score))
					entries.Add(new LeaderboardEntry_t { m_steamIDUser = new CSteamID(id), m_Name = Uri.UnescapeDataString(f[2]), m_nScore = score });
			}
			// Ascending score; OrderBy is stable, so ties keep the earlier upload first.
			LeaderboardEntry_t[] ranked = entries.OrderBy(e => e.m_nScore).ToArray();
			for (int i = 0; i < ranked.Length; i++)
				ranked[i].m_nGlobalRank = i + 1;

			ulong me = SteamUser.GetSteamID().m_SteamID;
			int myRank = Array.FindIndex(ranked, e => e.m_steamIDUser.m_SteamID == me) + 1;   // 0: no entry
			switch (request)
			{
				case ELeaderboardDataRequest.k_ELeaderboardDataRequestGlobal:
					return ranked.Where(e => e.m_nGlobalRank >= rangeStart && e.m_nGlobalRank <= rangeEnd).ToArray();
				case ELeaderboardDataRequest.k_ELeaderboardDataRequestGlobalAroundUser:
					return myRank == 0 ? new LeaderboardEntry_t[0] : ranked.Where(e => e.m_nGlobalRank >= myRank + rangeStart && e.m_nGlobalRank <= myRank + rangeEnd).ToArray();
				default:   // Friends: here the user alone
					return myRank == 0 ? new LeaderboardEntry_t[0] : new[] { ranked[myRank - 1] };
			}
		}
	}

	public static class SteamMatchmaking
	{
		// One file per lobby; lines "owner<TAB>id", "max<TAB>n", "member<TAB>id", "data<TAB>key<TAB>value".
		class Lobby { public ulong Owner; public int Max; public List<ulong> Members = new List<ulong>(); public Dictionary<string, string> Data = new Dictionary<string, string>(); }

		// One lock for all lobbies, so that deleted lobbies leave no lock files behind.
		static string LockPath => Path.Combine(SharedFiles.Folder("lobbies"), "lobbies");
		static string LobbyFile(CSteamID lobby) => Path.Combine(SharedFiles.Folder("lobbies"), lobby.m_SteamID + ".txt");

		static Lobby Load(string path)
		{
			var lobby = new Lobby();
			foreach (string[] f in SharedFiles.Read(path).Select(line => line.Split('\t')))
			{
				if (f[0] == "owner" && f.Length > 1)
					ulong.TryParse(f[1], out lobby.Owner);
				else if (f[0] == "max" && f.Length > 1)
					int.TryParse(f[1], out lobby.Max);
				else if (f[0] == "member" && f.Length > 1 && ulong.TryParse(f[1], out ulong id))
					lobby.Members.Add(id);
				else if (f[0] == "data" && f.Length > 2)
					lobby.Data[Uri.UnescapeDataString(f[1])] = Uri.UnescapeDataString(f[2]);
			}
			return lobby.Owner == 0 ? null : lobby;   // missing or deleted
		}

		static bool Save(string path, Lobby lobby)
		{
			var lines = new List<string> { "owner\t" + lobby.Owner, "max\t" + lobby.Max };
			lines.AddRange(lobby.Members.Select(id => "member\t" + id));
			lines.AddRange(lobby.Data.Select(kv => "data\t" + Uri.EscapeDataString(kv.Key) + "\t" + Uri.EscapeDataString(kv.Value)));
			return SharedFiles.Write(path, lines);
		}

		// A new lobby (an id like Steam's chat ids, random so unique across processes), owned and joined by this user.
		public static CSteamID CreateLobby(int maxMembers)
		{
			ulong me = SteamUser.GetSteamID().m_SteamID;
			CSteamID lobby;
			do
				lobby = new CSteamID(0x0186000000000000UL | (ulong)System.Random.Shared.NextInt64(1, 1L << 40));
			while (!SharedFiles.Locked(LockPath, () => !File.Exists(LobbyFile(lobby)) && Save(LobbyFile(lobby), new Lobby { Owner = me, Max = maxMembers, Members = { me } })));
			return lobby;
		}

		// False if there is no such lobby or it is full.
		public static bool JoinLobby(CSteamID lobby) => Change(lobby, (l, me) =>
		{
			if (l.Members.Contains(me))
				return true;
			if (l.Max > 0 && l.Members.Count >= l.Max)
				return false;
			l.Members.Add(me);
			return true;
		});

		// The owner leaving deletes the lobby.
		public static void LeaveLobby(CSteamID lobby) => Change(lobby, (l, me) => l.Members.Remove(me) || true);

		// Like Steam, only the owner may set the lobby's data.
		public static bool SetLobbyData(CSteamID lobby, string key, string value) => Change(lobby, (l, me) =>
		{
			if (l.Owner != me)
				return false;
			l.Data[key ?? ""] = value ?? "";
			return true;
		});

		public static string GetLobbyData(CSteamID lobby, string key)
		{
			Lobby l = Load(LobbyFile(lobby));
			return l != null && l.Data.TryGetValue(key ?? "", out string value) ? value : "";
		}

		// Loads the lobby under its lock, applies the change and saves it (or deletes it once its owner left).
		static bool Change(CSteamID lobby, Func<Lobby, ulong, bool> change)
		{
			string path = LobbyFile(lobby);
			ulong me = SteamUser.GetSteamID().m_SteamID;
			return SharedFiles.Locked(LockPath, () =>
			{
				Lobby l = Load(path);
				if (l == null || !change(l, me))
					return false;
				if (l.Members.Contains(l.Owner))
					Save(path, l);
				else
					SharedFiles.Retry(() => { File.Delete(path); return true; });
				return true;
			});
		}
	}

	// The shared folder's files: whole-file writes through a temp file, lock files, retries on IOException.
	static class SharedFiles
	{
		public static string Folder(string name) => Directory.CreateDirectory(Path.Combine(UnityEngine.StandInSettings.SharedFolder, name)).FullName;

		// The file's non-empty lines; none if missing (a file deleted between the check and the read is retried).
		public static List<string> Read(string path) => Retry(() => File.Exists(path) ? File.ReadAllLines(path).Where(l => l.Length > 0).ToList() : new List<string>());

		public static bool Write(string path, List<string> lines)
		{
			string temp = path + "." + Environment.ProcessId + "." + Guid.NewGuid().ToString("N") + ".tmp";
			File.WriteAllLines(temp, lines);
			return Retry(() => { File.Move(temp, path, true); return true; });
		}

		public static T Retry<T>(Func<T> io)
		{
			for (int attempt = 0; ; attempt++)
			{
				try
				{
					return io();
				}
				catch (Exception e) when ((e is IOException || e is UnauthorizedAccessException) && attempt < 100)
				{
					Thread.Sleep(20);
				}
			}
		}

		// Holds "<path>.lock" exclusively (across processes) while doing a read-modify-write.
		public static T Locked<T>(string path, Func<T> work)
		{
			using (Retry(() => new FileStream(path + ".lock", FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None)))
				return work();
		}
	}
}
