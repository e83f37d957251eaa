using System.Reflection;
using UnityEngine;
using Xunit;

//The engine's state is static: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// xUnit makes a new instance for each test and disposes it afterwards, which is what runs the
/// reset between tests.
/// </summary>
public class GameTests : System.IDisposable
{
	//Exact in binary, so turn times add up without rounding.
	private const float Dt = 1f / 16;
	//Blue's keys from the start to the middle tile in practice.
	private static readonly string[] WinningKeys = { "d", "w", "a", "s", "d", "s", "a", "w", "w", "d", "s", "a", "w", "w", "d", "s", "a", "a", "w", "d", "d", "s", "a" };

	private static string Start(bool singlePlayer)
	{
		Program.BuildScene(singlePlayer);
		return Frames(Dt);
	}

	//Clears the scene and stops the network, for the next test.
	public void Dispose()
	{
		Engine.Reset();
	}

	private static string Frames(float seconds)
	{
		// Runs seconds/Dt frames, rounded up: 0.25 gives 4 frames and 2 - Dt gives 31. Zero or
		// less runs none and returns the screen as it was.
		for(float t = 0; t < seconds; t += Dt)
		{
			Engine.Frame(Dt);
		}
		return Engine.screen;
	}

	//A typed command as the host takes it: the frame that takes it, then the frame that draws its effect.
	private static string Do(params string[] commands)
	{
		foreach(string command in commands)
		{
			// Fails the test on any command that Command does not take, such as wait.
			Assert.True(Program.Command(command));
			Frames(2 * Dt);
		}
		return Engine.screen;
	}

	//The host's side of a match with nobody on the other end; the seed makes the draw give the host blue.
	private static string HostAsBlue()
	{
		UnityEngine.Random.seed = 1;
		// Stands in for the network event of a second player joining; the message reaches only
		// this object's scripts.
		Manager().SendMessage("OnPlayerConnected", new NetworkPlayer());
		return Frames(Dt);
	}

	private static Manager Manager()
	{
		return GameObject.FindGameObjectWithTag("Manager").GetComponent<Manager>();
	}

	//What the network stand-in does with an RPC from the other player.
	private static string Rpc(string name, params object[] args)
	{
		typeof(Manager).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Manager(), args);
		return Frames(Dt);
	}

	private static string[] Keys(string[] keys)
	{
		return System.Array.ConvertAll(keys, k => "key " + k);
	}

	[Fact]
	public void MenuShowsTitleAndButtonsAndQuitEnds()
	{
		string screen = Start(false);
		Assert.Contains("Orpheus Order\nSPuzzle\n[ Host ]\n[ Connect ]\n[ Help ]\n[ Quit ]", screen);
		Do("click Quit");
		Assert.False(Engine.running);
	}

	[Fact]
	public void HelpShowsTutorialAndBackReturns()
	{
		Start(false);
		string screen = Do("click Help");
		Assert.StartsWith("Background: white\nHelp and Tutorial\n", screen);
		Assert.Contains("Use WASD or the Arrow Keys", screen);
		Assert.DoesNotContain("[ Host ]", screen);
		screen = Do("click Back");
		Assert.Contains("SPuzzle\n[ Host ]", screen);
		Assert.DoesNotContain("WASD", screen);
	}

	[Fact]
	public void PracticeGameStepsSkipsAndWinsOnTheMiddleTile()
	{
		Start(true);
		string screen = Do("click Host");
		Assert.StartsWith("Background: blue\nBlue to Move\n6 Neutral Neutral Grid    Grid    Grid    Neutral Red", screen);
		Assert.Contains("\n3 Grid    Grid    Grid    Goal    Grid    Grid    Grid    \n", screen);
		Assert.Contains("\n0 Blue    Neutral Grid    Grid    Grid    Neutral Neutral \n", screen);
		Assert.Equal(10, screen.Split("Neutral").Length - 1);
		Assert.Equal(2, screen.Split("| Let's Play Up!").Length - 1);
		Assert.Contains("Image: Banner 2 (white)", screen);
		screen = Do("key w");
		Assert.Contains("| (0.0, 0.0) to (0.0, 1.0)\n", screen);
		Assert.Contains("\n1 Blue    ", screen);
		screen = Do("key space");
		Assert.Contains("Total Skips: 1\n", screen);
		Assert.Contains("| Skipped turn\n", screen);
		Assert.Contains("Blue to Move", screen);
		// Brings Blue back down to (0, 0), where WinningKeys begin.
		Do("key s");
		screen = Do(Keys(WinningKeys));
		Assert.StartsWith("Background: blue\nYou Win\n", screen);
		Assert.Contains("\n3 Grid    Grid    Neutral Blue    ", screen);
		Assert.Contains("| (6.0, 3.0) to (3.0, 3.0)\n", screen);
		Assert.Contains("Image: Banner 6 (white)", screen);
		Assert.Contains("[ Menu ]\n[ Quit ]", screen);
	}

	[Fact]
	public void SlidesStopBeforeAPieceOrAtTheEdgeAndPassTheTurn()
	{
		Start(true);
		Do("click Host", "key Up");
		string screen = Do("key Up");
		// The slide from (0, 1) stops at (0, 4), below the Neutral piece on (0, 5).
		Assert.Contains("| (0.0, 1.0) to (0.0, 4.0)\n", screen);
		Assert.Contains("\n4 Blue    Grid", screen);
		Assert.Contains("\n5 Neutral ", screen);
		Assert.Contains("Total Slides: 1\n", screen);
		Assert.Contains("Blue to Move", screen);
		screen = Do("key Right");
		Assert.Contains("| (0.0, 4.0) to (6.0, 4.0)\n", screen);
		Assert.Contains("\n4 Grid    Grid    Grid    Grid    Grid    Grid    Blue    \n", screen);
		Assert.Contains("Total Slides: 2\n", screen);
	}

	[Fact]
	public void KeysOffTheBoardOrOntoTheOpponentDoNothing()
	{
		Start(true);
		// From (0, 0) both keys lead off the board, so no move is counted.
		string screen = Do("click Host", "key Left", "key Down");
		Assert.Contains("Total Moves: 0\n", screen);
		Assert.Contains("\n0 Blue    ", screen);
		Do("key Up", "key Up", "key Right", "key Up");
		// After four moves Blue is on (6, 5), and this Up onto Red's piece at (6, 6) is refused.
		screen = Do("key Up");
		Assert.Contains("Total Moves: 4\n", screen);
		Assert.Contains("\n6 Neutral Neutral Grid    Grid    Grid    Neutral Red     \n", screen);
		Assert.Contains("\n5 Neutral Grid    Grid    Grid    Grid    Grid    Blue    \n", screen);
	}

	[Fact]
	public void StatisticsShowCountersTimesAveragesAndTheLog()
	{
		Start(false);
		HostAsBlue();
		// HostAsBlue already ran one frame, so 1 + 31 frames of 1/16 s make the 2.00 s shown; no
		// turn has ended yet, hence the average of 0.
		string screen = Frames(2 - Dt);
		Assert.Contains("Match Length: 002.00\n  Current Turn: 002.00\n  Average Turn: 0\n", screen);
		screen = Do("key Spacebar");
		Assert.Contains("Total Skips: 1\n", screen);
		Assert.Contains("Average Turn: 2\n  | Let's Play Up!\n  | Skipped turn\n", screen);
		Assert.Contains("Red to Move", screen);
		screen = Do("key Up");
		Assert.Contains("Total Moves: 0\n", screen);
	}

	[Fact]
	public void BannersShowOpaqueForASecondThenFadeGreyUntilGone()
	{
		Start(true);
		Assert.Contains("Image: Banner 2 (white)", Do("click Host"));
		// Do's 2 frames and these 12 stay within the first second; the next 4 cross it, and the
		// banner turns grey with some alpha left.
		Assert.Contains("Image: Banner 2 (white)", Frames(0.75f));
		string screen = Frames(0.25f);
		Assert.Matches(@"Image: Banner 2 \(RGBA\(0\.50, 0\.50, 0\.50, 0\.[0-9]+\)\)", screen);
		Assert.DoesNotContain("Image:", Frames(1));
	}

	[Fact]
	public void EndScreenMenuClearsTheMatchAndTheNextStartsFromZero()
	{
		Start(true);
		Do("click Host");
		Do(Keys(WinningKeys));
		string screen = Do("click Menu");
		// The exact screen shows that no board cell and no match window is drawn any more.
		Assert.Equal("Background: white\nOrpheus Order\nSPuzzle\n[ Host ]\n[ Connect ]\n[ Help ]\n[ Quit ]\n", screen);
		screen = Do("click Host");
		Assert.Contains("\n0 Blue    Neutral ", screen);
		Assert.Contains("\n3 Grid    Grid    Grid    Goal    ", screen);
		// Blue followed by two spaces matches only a padded board cell, not Blue to Move or a
		// window title, so this checks that exactly one Blue piece remains.
		Assert.Equal(1, screen.Split("Blue  ").Length - 1);
		// The match started in Do's first frame, so one 1/16 s frame later it shows 000.06.
		Assert.Contains("Total Moves: 0\n  Total Slides: 0\n  Total Skips: 0\n  Match Length: 000.06\n", screen);
		Assert.Contains("  | Let's Play Up!\n== Red", screen);
		Do(Keys(WinningKeys));
		Do("click Quit");
		Assert.False(Engine.running);
	}

	[Fact]
	public void LoadingAnimationStepsEveryQuarterSecondWhileShown()
	{
		Start(false);
		string screen = Do("click Host");
		Assert.Contains("Waiting for\nConnections", screen);
		Assert.Contains("Image: Loading 1 (white)", screen);
		// Four frames make a quarter second, one step of the repeating LoadingImages invoke.
		Assert.Contains("Image: Loading 2", Frames(0.25f));
		Assert.Contains("Image: Loading 3", Frames(0.25f));
		Manager().SendMessage("SetupGame", 0);
		Assert.DoesNotContain("Loading", Frames(0.5f));
	}

	[Fact]
	public void ConnectingToNobodyFailsAndAnEmptyAddressIsAnError()
	{
		Start(false);
		Do("click Connect", "type 127.0.0.1", "click Connect");
		// The connection attempt finishes on a socket thread and is handled only when a frame
		// polls it, so this waits in real time, up to about five seconds.
		for(int i = 0; i < 500 && !Engine.screen.Contains("Failed"); i++)
		{
			System.Threading.Thread.Sleep(10);
			Frames(Dt);
		}
		Assert.EndsWith("Connection\nFailed\nText field: 127.0.0.1\n[ Connect ]\n[ Back ]\n", Engine.screen);
		// type with no text empties the field, and an empty address fails to parse.
		string screen = Do("type", "click Connect");
		Assert.EndsWith("\nAn error occured\nPlease restart\n", screen);
	}

	[Fact]
	public void RedSkipAndRedWinShowTheirBanners()
	{
		Start(false);
		HostAsBlue();
		Assert.Contains("Image: Banner 11 (white)", Rpc("UpdateSkip"));
		Rpc("UpdateSlide", 1, 3);
		// The second slide brings Red to the middle tile, which the log shows as a move from (3,
		// 6) to (3, 3).
		string screen = Rpc("UpdateSlide", 3, 3);
		Assert.Contains("You Lose", screen);
		Assert.Contains("| Won with move from (3.0, 6.0) to (3.0, 3.0)\n", screen);
		Assert.Contains("Image: Banner 12 (white)", screen);
	}

	[Fact]
	public void AfterRedWinsRedsAverageInTheNextMatchStartsFromItsFirstTurn()
	{
		Start(false);
		HostAsBlue();
		Do("key space");
		Rpc("UpdateSlide", 1, 3);
		Do("key space");
		Rpc("UpdateSlide", 3, 3);
		Do("click Menu");
		HostAsBlue();
		Frames(1);
		Do("key space");
		string screen = Frames(4 - 2 * Dt);
		// The part after == Red is Red's window: its turn has run 4 s, and with no Red turn
		// finished in this match its average is 0, not carried over.
		Assert.Contains("Current Turn: 004.00\n  Average Turn: 0\n", screen.Split("== Red")[1]);
		screen = Rpc("UpdateSkip");
		// Red's skip ends that 4 s turn, giving an average of 4 and a new turn starting at zero.
		Assert.Contains("Current Turn: 000.00\n  Average Turn: 4\n", screen.Split("== Red")[1]);
	}
}
