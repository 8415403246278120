using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Builds the host's scene on a fresh save file and drives it with a simulated clock (30 frames a second);
/// what the game prints (Native, sound) is captured in Output.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected readonly string SaveFile = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".json");
	readonly StringWriter m_Output = new StringWriter();
	readonly TextWriter m_Console = Console.Out;

	protected GameTest(bool build = true)
	{
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", SaveFile);
		PlayerPrefs.Reload();
		Console.SetOut(m_Output);
		if (build) Start();
	}

	/// <summary>Builds the scene as the host does and lets the title settle; the game's statics start afresh, as in a new process.</summary>
	protected void Start()
	{
		CustomSaveData.save_field = new CustomSaveData.SaveField();
		SaveData.SystemSaveData = new SaveData.SystemSaveField();
		Scene.Build();
		Run(0.5f);
	}

	/// <summary>A new run of the game on the same save file: the prefs are read again from disk.</summary>
	protected void Restart()
	{
		Engine.Quit();
		PlayerPrefs.Reload();
		Start();
	}

	protected static void Run(float seconds) { Engine.Run(seconds); }

	protected static void Tap(string name)
	{
		Assert.Null(Commands.Tap(name));
		Engine.Tick(1f / 30f);
	}

	protected static string Screen { get { return Commands.Show(); } }
	protected string Output { get { return m_Output.ToString(); } }
	protected static gameBase Game { get { return Singleton<gameBase>.GetInstance(); } }

	public virtual void Dispose()
	{
		Console.SetOut(m_Console);
		var errors = Engine.Errors.ToArray();
		Engine.Reset();
		Time.timeScale = 1f;
		if (File.Exists(SaveFile)) File.Delete(SaveFile);
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", null);
		PlayerPrefs.Reload();
		Assert.Empty(errors);
	}
}
