/*
 * Each test starts separate game processes as Alice and Bob, sharing one folder so their lobbies
 * reach each other. The host opens a lobby from the menus. The client then joins by the server
 * list, by manual connect or by the invite's command-line argument, and the test waits for screens
 * that show the outcome.
 */
using System;
using System.IO;
using Xunit;

public class MultiplayerTests
{
	/// <summary>
	/// xUnit builds a new class instance per test, so each test gets its own shared folder and its
	/// own lobbies.
	/// </summary>
	readonly string Folder = Path.Combine(Path.GetTempPath(), "gametest-" + Guid.NewGuid().ToString("N"));

	// Hosts a lobby on that port, with that password.
	static void Host(Instance host, string port, string password)
	{
		// "type 1" and "type 2" fill the first and second text fields of the host form, which here
		// take the port and the password.
		host.Send("click Multiplayer", "wait 30", "click Host a lobby", "wait 30", "type 1 " + port, "type 2 " + password, "click Host", "wait 30");
		host.WaitForScreen("button: Start level");
	}

	[Fact]
	public void AClientJoinsWithThePasswordThenChatAndTheWinnerReachEveryone()
	{
		using Instance alice = new Instance(Folder, "Alice");
		using Instance bob = new Instance(Folder, "Bob");
		// Each test hosts on its own port: 3081, 3082 or 3083.
		Host(alice, "3081", "secret");
		bob.Send("click Multiplayer", "wait 30", "click Server list", "wait 30");
		bob.WaitForScreen("image: PasswordedServer");
		// "[1/" shows the lobby holding only its host when Bob first sees it.
		bob.WaitForScreen("button: Alice's Lobby [1/");
		bob.Send("click Alice's Lobby", "wait 30", "type 1 secret", "click Connect");
		bob.WaitForScreen("label: Level One");

		// The host clicking the level label moves on to Level Two, and the joined client sees the
		// change.
		alice.Send("click Level One");
		bob.WaitForScreen("label: Level Two");
		alice.Send("click Start level");
		alice.WaitForScreen("label: Deaths: 0");
		bob.WaitForScreen("label: Deaths: 0");

		bob.Send("press T", "type 1 hello", "press Return");
		alice.WaitForScreen("label: Bob: hello");

		bob.Send("hold W 200", "wait 200");
		bob.WaitForScreen("label: Winner: Bob");
		alice.WaitForScreen("label: Winner: Bob");
	}

	[Fact]
	public void AWrongPasswordReachesTheErrorScreen()
	{
		using Instance alice = new Instance(Folder, "Alice");
		using Instance bob = new Instance(Folder, "Bob");
		Host(alice, "3082", "secret");
		// In the manual-connect form, fields 2 and 3 take the port and the password.
		bob.Send("click Multiplayer", "wait 30", "click Manual connect", "wait 30", "type 2 3082", "type 3 wrong", "click Connect");
		bob.WaitForScreen("label: Could not connect: InvalidPassword");
	}

	[Fact]
	public void TheInvitesConnectLobbyArgumentJoinsTheHostsLobby()
	{
		using Instance alice = new Instance(Folder, "Alice");
		Host(alice, "3083", string.Empty);
		alice.Send("click Invite friends");
		// The invite line "Invite: +connect_lobby <id>" splits into three words, and the last two
		// are passed to Bob as arguments.
		string[] invite = alice.WaitForOutput("Invite: ").Split(' ');
		using Instance bob = new Instance(Folder, "Bob", invite[1], invite[2]);
		bob.WaitForScreen("label: Level One");
	}
}
