using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the player in a fresh world, as a new install would, and reads what it prints.
public abstract class Game : IDisposable
{
	static string server;
	static readonly string initFile = Path.Combine(AppContext.BaseDirectory, "init.json");
	protected static readonly string shippedInit = File.ReadAllText(initFile);
	static string data = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
	readonly StringWriter output = new StringWriter();
	readonly TextWriter console = Console.Out;

	protected Game()
	{
		Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", data);
		if (Directory.Exists(data))
			Directory.Delete(data, true);
		Driver.Reset(typeof(GameManager).Assembly, typeof(Player).Assembly);
		Environment.SetEnvironmentVariable("GAME_SERVER", null);
		Environment.SetEnvironmentVariable("SCREEN", null);
		Driver.Seed(1);
		Console.SetOut(output);
	}

	public void Dispose()
	{
		Console.SetOut(console);
		File.WriteAllText(initFile, shippedInit);
	}

	// The game server stand-in, started once on a free loopback port; init, when given, is what
	// /games/init answers in place of the shipped init.json.
	protected static void WithServer(string init = null)
	{
		if (init != null)
			File.WriteAllText(initFile, init);
		if (server == null)
		{
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			GameServer.Start(port);
			server = "http://127.0.0.1:" + port;
		}
		Environment.SetEnvironmentVariable("GAME_SERVER", server);
	}

	protected string Start()
	{
		int from = output.GetStringBuilder().Length;
		Player.Start();
		Run("wait 0.5");
		return output.ToString().Substring(from);
	}

	// A second run on the same install: a fresh process with the persistent data kept.
	protected string Restart()
	{
		Driver.Reset(typeof(GameManager).Assembly, typeof(Player).Assembly);
		return Start();
	}

	// Runs the lines and gives back what they printed.
	protected string Run(params string[] lines)
	{
		int from = output.GetStringBuilder().Length;
		foreach (string line in lines)
			Player.Run(line);
		return output.ToString().Substring(from);
	}

	// What a direct call into the game prints.
	protected string During(Action call)
	{
		int from = output.GetStringBuilder().Length;
		call();
		return output.ToString().Substring(from);
	}

	protected string Show(string path)
	{
		return Run("show \"" + path + "\"");
	}

	protected static T Find<T>(string path) where T : Component
	{
		return Driver.Find(path).GetComponent<T>();
	}

	protected string ToLevelSelect()
	{
		return Start() + Run("send MainMenuManager OnGoButton", "wait 0.5");
	}

	// The first scene of a case, with the tutorial already played and the case opened.
	protected string ToCase(int n)
	{
		ToLevelSelect();
		return PlayCase(n);
	}

	protected string PlayCase(int n)
	{
		PlayerPrefsManager.SetTutorialPlayed(1);
		PlayerPrefsManager.SetLevelStatus(n);
		return Run("send LevelSelectManager GotoLevel" + n, "send LevelSelectManager LoadLevel", "wait 0.5", "send UIManager HideLevelIntroPanel", "wait 1.5");
	}

	protected static string Listed(int index)
	{
		return GameManager.gameManager.allObjectsToFind[index].name;
	}

	// Finds every listed object, last first as the ordered cases need, closing each clue pop-up.
	protected string FindAll()
	{
		string printed = string.Empty;
		for (int i = 5; i >= 0; i--)
			printed += Run("tap " + Listed(i), "send UIManager HidePopUp1");
		return printed + Run("wait 1");
	}

	// A case's part two from its start to the win, with the seconds left set just before the win.
	protected string WinPartTwo(string scene, int secondsLeft, bool useHint = false)
	{
		ToLevelSelect();
		LeaderboardInterface.instance.Authenticate();
		Application.LoadLevel(scene);
		Run("wait 0.5", "send UIManager HideLevelIntroPanel", "wait 1.5");
		if (useHint)
			Run("send GameManager Hint");
		FindAll();
		Run("send UIManager HidePopUp2", "drop Card0 0", "drop Card1 1", "drop Card2 2", "wait 0.5", "send EvidenceVerificationGameManager OnOK");
		Timer.timer.overHeadForWrongClick += Timer.timer.GetRemainingTime() - secondsLeft;
		return Run("send UIManager HidePopUp1", "wait 0.5");
	}
}
