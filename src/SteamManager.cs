using UnityEngine;
using Steamworks;

/// <summary>
/// Starts the Steam client, takes the player's nickname from it and holds the leaderboards. One
/// for the whole run: the copy that a later scene brings removes itself.
/// </summary>
public class SteamManager : MonoBehaviour {
	public SteamStats c_stats = new SteamStats();
	
	void Awake() {
		// The one kept from an earlier scene stays, and this copy goes.
		if (FindObjectOfType<SteamManager>() != this) {
			Destroy(gameObject);
			return;
		}
		DontDestroyOnLoad(gameObject);
		SteamAPI.Init();
		Options.sPlayerNickname = SteamFriends.GetPersonaName();
	}
}

/// <summary>
/// The leaderboards of the levels: FindLeaderboard fills LeaderboardsResults with rows of [name,
/// rank, time in seconds], null past the last entry, and the board found last takes the uploads.
/// </summary>
public class SteamStats {
	public object[][] LeaderboardsResults = new object[10][];
	private SteamLeaderboard_t CurrentLeaderboard;
	
	// list: 0 global, 1 friends, 2 around the user, the order in which the buttons cycle.
	public void FindLeaderboard(string level, int list) {
		CurrentLeaderboard = SteamUserStats.FindLeaderboard(level);
		LeaderboardEntry_t[] entries;
		switch (list) {
		case 1:
			entries = SteamUserStats.DownloadLeaderboardEntries(CurrentLeaderboard, ELeaderboardDataRequest.k_ELeaderboardDataRequestFriends, 1, LeaderboardsResults.Length);
			break;
		case 2:
			entries = SteamUserStats.DownloadLeaderboardEntries(CurrentLeaderboard, ELeaderboardDataRequest.k_ELeaderboardDataRequestGlobalAroundUser, -4, 5);
			break;
		default:
			entries = SteamUserStats.DownloadLeaderboardEntries(CurrentLeaderboard, ELeaderboardDataRequest.k_ELeaderboardDataRequestGlobal, 1, LeaderboardsResults.Length);
			break;
		}
		
		LeaderboardsResults = new object[LeaderboardsResults.Length][];
		for (int i = 0; i < entries.Length && i < LeaderboardsResults.Length; i++) {
			LeaderboardsResults[i] = new object[] {entries[i].m_Name, entries[i].m_nGlobalRank, entries[i].m_nScore / 1000f};
		}
	}
	
	// The score is the run's time in milliseconds; the board keeps the lowest.
	public void UploadScoreToLeaderboards(int milliseconds) {
		SteamUserStats.UploadLeaderboardScore(CurrentLeaderboard, milliseconds);
	}
}
