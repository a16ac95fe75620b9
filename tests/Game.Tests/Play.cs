using System;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the console player on a fresh preferences file and runs its commands, as a person types them.</summary>
public static class Play {
	public static string DataPath {
		get { return Path.Combine(AppContext.BaseDirectory, "Data"); }
	}

	/// <summary>A preferences file that does not exist yet.</summary>
	public static string NewPrefs() {
		return Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");
	}

	/// <summary>A new game on an empty preferences file (or the one given, for a returning pilot).</summary>
	public static Player Start(string prefsFile = null) {
		return new Player(prefsFile ?? NewPrefs(), DataPath, null);
	}

	/// <summary>A new pilot named Ace (saved in prefsFile when given): tap at login, the name typed and confirmed, on to the main menu.</summary>
	public static Player NewPilot(string prefsFile = null) {
		return Start(prefsFile).Run("tap", "type inPutName Ace", "click confirm", "wait 1");
	}

	public static Player Run(this Player player, params string[] commands) {
		foreach (string command in commands) {
			player.Command(command);
		}
		return player;
	}

	/// <summary>Everything the player printed so far, one line each.</summary>
	public static string Output(this Player player) {
		return string.Join("\n", player.Lines);
	}

	/// <summary>Forgets what was printed, so that the next assertions read only what follows.</summary>
	public static Player Clear(this Player player) {
		player.Lines.Clear();
		return player;
	}
}
