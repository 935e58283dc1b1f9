using System;
using System.IO;
using UnityEngine;
using Xunit;

// The game keeps its singletons in statics, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// A game started from the host with its own prefs file; what it prints is kept in Out.
public abstract class GameTest : IDisposable
{
	protected readonly string PrefsFile = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N") + ".prefs");
	protected readonly StringWriter Output = new StringWriter();
	protected GamePlayer Player;

	protected GameTest()
	{
		Engine.Output = Output;
	}

	// Starts the game at beginOption, as the host does.
	protected GamePlayer Start()
	{
		Player = new GamePlayer(PrefsFile);
		return Player;
	}

	protected void Do(params string[] commands)
	{
		foreach (string c in commands) Player.Execute(c);
	}

	protected string Out { get { return Output.ToString(); } }

	protected void NoErrors() { Assert.True(Engine.Errors.Count == 0, string.Join("\n", Engine.Errors)); }

	public void Dispose()
	{
		Engine.Output = Console.Out;
		PlayerPrefs.UseFile(null);
		if (File.Exists(PrefsFile)) File.Delete(PrefsFile);
	}
}
