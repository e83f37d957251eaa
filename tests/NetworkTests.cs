/*
 * Starts two copies of the built program as child processes, drives each by writing commands to
 * its standard input, and reads the screens it prints to standard output. The test hosts a match
 * on one copy and connects the other over loopback. It tells which copy plays blue from the
 * printed background, then plays a fixed list of moves, waiting after each until both copies show
 * the same board, counters and logs. It then checks the win and loss screens, sends both copies
 * back to the menu and starts a new match with no moves.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

public class NetworkTests
{
	//The fewest actions to a win, found by a search of the board: who moves ("b" blue, "r" red), then the key.
	private static readonly string[] Actions = { "b Right", "b Right", "r Left", "r Left", "b Right", "b Up", "r Left", "r Down", "b Left", "r Right", "b Down", "r Right", "r Up", "b Down", "b Right", "r Left", "b Up", "r Down", "b Left", "r Spacebar" };

	//A copy of the built start, played through its standard input and output.
	private class Player : IDisposable
	{
		private readonly Process process;
		private readonly StringBuilder output = new StringBuilder();

		internal Player()
		{
			ProcessStartInfo start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "example.dll"));
			start.RedirectStandardInput = true;
			start.RedirectStandardOutput = true;
			process = Process.Start(start);
			// The handler runs on another thread while the test reads the buffer, so both sides
			// take the same lock.
			process.OutputDataReceived += (sender, line) => { lock(output) output.Append(line.Data).Append('\n'); };
			process.BeginOutputReadLine();
		}

		//The screens printed whole, then what is printed of the next.
		private string[] Screens()
		{
			// The last part is the screen still being printed, so a buffer holding two separators
			// splits into three parts and Printed is 2.
			lock(output) return Regex.Split(output.ToString(), "----- [0-9.]+ s -----\n");
		}

		internal int Printed { get { return Screens().Length - 1; } }

		//The last screen printed whole.
		internal string Screen
		{
			get
			{
				string[] screens = Screens();
				// With no separator yet there is only one part, and no whole screen to return.
				return screens.Length > 1 ? screens[screens.Length - 2] : string.Empty;
			}
		}

		internal void Type(params string[] commands)
		{
			foreach(string command in commands)
			{
				process.StandardInput.WriteLine(command);
			}
		}

		public void Dispose()
		{
			process.Kill();
			process.Dispose();
		}
	}

	//What both players must see alike: the board, the counters and the logs.
	private static string Shared(Player player)
	{
		// Keeps only lines that start with a row digit 0 to 6 and a space, "  Total" or "  |", and
		// drops every other line.
		return Regex.Replace(player.Screen, "^(?![0-6] |  Total|  \\|).*\n", string.Empty, RegexOptions.Multiline);
	}

	private static void WaitFor(Func<bool> condition, Player a, Player b)
	{
		// Polls every 20 ms up to 1500 times, about 30 seconds, then asserts once more so a
		// failure shows both screens.
		for(int i = 0; i < 1500 && !condition(); i++)
		{
			Thread.Sleep(20);
		}
		Assert.True(condition(), "Screens:\n" + a.Screen + "\n" + b.Screen);
	}

	private static void Start(Player host, Player client)
	{
		host.Type("click Host");
		WaitFor(() => host.Screen.Contains("Waiting for\nConnections\n[ Back ]\nImage: Loading"), host, client);
		client.Type("click Connect", "type 127.0.0.1", "click Connect");
		WaitFor(() => host.Screen.Contains("Blue to Move\n6 ") && client.Screen.Contains("Blue to Move\n6 "), host, client);
	}

	[Fact]
	public void TwoPlayersPlayAMatchToAWinAndStartAnother()
	{
		using Player host = new Player(), client = new Player();
		Start(host, client);
		Player blue = host.Screen.StartsWith("Background: blue\n") ? host : client;
		Player red = blue == host ? client : host;
		Assert.StartsWith("Background: red\n", red.Screen);
		string board = Shared(blue);
		Assert.Equal(board, Shared(red));
		// Red presses a key while it is blue's turn: a new screen must print, but the shared part
		// must stay as it was.
		int printed = red.Printed;
		red.Type("key Down");
		WaitFor(() => red.Printed > printed, red, blue);
		Assert.Equal(board, Shared(red));
		foreach(string action in Actions)
		{
			string before = Shared(blue);
			(action[0] == 'b' ? blue : red).Type("key " + action.Substring(2));
			// Requiring a change from before keeps the wait from passing on the old board that
			// both copies already agree on.
			WaitFor(() => Shared(blue) != before && Shared(blue) == Shared(red), blue, red);
		}
		Assert.Contains("  | (4.0, 6.0) to (3.0, 6.0)\n  | (3.0, 6.0) to (3.0, 2.0)\n  | Skipped turn\n", blue.Screen);
		blue.Type("key Down");
		WaitFor(() => blue.Screen.Contains("You Win") && red.Screen.Contains("You Lose"), blue, red);
		Assert.Contains("  |  Won with move from (3.0, 6.0) to (3.0, 3.0)\n== Red", red.Screen);
		Assert.Matches("Image: Banner 6 \\(.*\\)\n\\[ Menu \\]\n\\[ Quit \\]\n$", red.Screen);
		Assert.Contains("\n3 Grid    Grid    Grid    Blue    Grid    Grid    Grid    \n2 Grid    Grid    Grid    Red ", blue.Screen);
		Assert.Contains("[ Menu ]\n[ Quit ]\n", blue.Screen);
		host.Type("click Menu");
		client.Type("click Menu");
		Start(host, client);
		Assert.Contains("Total Moves: 0\n", host.Screen);
	}
}
