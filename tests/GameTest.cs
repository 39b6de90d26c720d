using System;
using System.IO;
using Xunit;

// The engine stand-in's state is process-wide: one game at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Boots the game as the start does, with the data assets of data/ and a save folder of its own.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected readonly cHost m_Host = new cHost();
	protected readonly string m_SaveDir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));

	protected GameTest()
	{
		m_Host.Boot(cHost.FindDataFolder(), m_SaveDir);
	}

	/// <summary>Closes the game and starts it again on the same save folder.</summary>
	protected void Restart()
	{
		m_Host.Shutdown();
		m_Host.Boot(cHost.FindDataFolder(), m_SaveDir);
	}

	public void Dispose()
	{
		m_Host.Shutdown();
		Directory.Delete(m_SaveDir, true);
	}
}
