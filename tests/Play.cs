using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

// The engine stand-in's state is global, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game through host/ with PlayerPrefs of its own, and plays typed commands as a player
/// would, returning what the last one printed.
/// </summary>
public class Play {

	public Play () {

		string prefs = Path.Combine(Path.GetTempPath(), "drift-tests-playerprefs.txt");

		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefs);

		File.Delete(prefs);

		Restart();
	}

	public string Restart () {

		return Capture(Program.Start);
	}

	public string Do (params string[] commands) {

		string output = "";

		foreach (string command in commands) {

			output = Capture(() => Program.Command(command));
		}

		return output;
	}

	static string Capture (Action action) {

		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();

		Console.SetOut(output);

		try {

			action();

		} finally {

			Console.SetOut(console);
		}

		return output.ToString();
	}

	// From the start: the menu once all its buttons are shown.
	public string Menu () {

		return Do("wait 6.5");
	}

	// From the menu: the level, through level select and loading.
	public string Level (string name) {

		return Do("click Play", "click " + name, "wait 5.1");
	}

	// From the start: level1 won with car 0, then the garage.
	public string EarnMoney () {

		Menu();

		Level("level1");

		Do("drive 120 80 9", "wait 2", "click MainMenu", "wait 1.5");

		return Do("click Garage");
	}

	// The text an object shows on the screen.
	public static string Text (string screen, string name) {

		return Regex.Match(screen, "(?m)^ *" + name + " \"([^\"]*)\"").Groups[1].Value;
	}

	public static int Number (string screen, string name) {

		return int.Parse(Text(screen, name));
	}

	public static float Distance (float[] a, float[] b) {

		return (float) Math.Sqrt(a.Zip(b, (x, y) => (x - y) * (x - y)).Sum());
	}

	public static float[] Place (string screen, string name) {

		Match match = Regex.Match(screen, "(?m)^ *" + name + " .*\\((-?[\\d.]+), (-?[\\d.]+), (-?[\\d.]+)\\)");

		return new float[] { float.Parse(match.Groups[1].Value), float.Parse(match.Groups[2].Value), float.Parse(match.Groups[3].Value) };
	}
}
