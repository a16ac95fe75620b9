// The console player: it does the engine's part for the game's scripts. It builds each scene's objects
// (the [Scene] builders), registers the prefabs (the [Prefabs] registrations), runs frames and feeds the
// typed input; every log line, scene change and Android call is printed.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using UnityEngine;

/// <summary>Marks a static method that builds the named scene's objects.</summary>
[AttributeUsage(AttributeTargets.Method)]
public class SceneAttribute : Attribute {
	public readonly string Name;
	public SceneAttribute(string name) { Name = name; }
}

/// <summary>Marks a static method that registers prefabs under their Resources paths at start.</summary>
[AttributeUsage(AttributeTargets.Method)]
public class PrefabsAttribute : Attribute {
}

public class Player {
	public const string StartScene = "LoginGame";

	public readonly List<string> Lines = new List<string>();
	public bool Ended;

	readonly TextWriter echo;
	readonly Dictionary<string, MethodInfo> scenes = new Dictionary<string, MethodInfo>();

	/// <summary>Starts the game: preferences from prefsFile, the data folder, the prefabs, the start scene.</summary>
	public Player(string prefsFile, string dataPath, TextWriter echo) {
		this.echo = echo;
		FreshStatics();
		Engine.Reset();
		Engine.Output = Print;
		Engine.DataPath = dataPath;
		Engine.LoadPrefs(prefsFile);
		List<MethodInfo> prefabs = new List<MethodInfo>();
		foreach (Type t in typeof(Player).Assembly.GetTypes()) {
			foreach (MethodInfo m in t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)) {
				SceneAttribute s = m.GetCustomAttribute<SceneAttribute>();
				if (s != null) {
					scenes[s.Name] = m;
				}
				if (m.GetCustomAttribute<PrefabsAttribute>() != null) {
					prefabs.Add(m);
				}
			}
		}
		Engine.SceneLoader = Load;
		Engine.Build(() => { foreach (MethodInfo m in prefabs) m.Invoke(null, null); });
		Engine.LoadScene(StartScene);
		Engine.Frame();
	}

	static Dictionary<FieldInfo, object> firstStatics;

	/// <summary>Each start is a new run of the game: the scripts' static fields (Globle and the rest) get back the values a new process gives them.</summary>
	static void FreshStatics() {
		if (firstStatics == null) {
			firstStatics = new Dictionary<FieldInfo, object>();
			foreach (Type t in typeof(Globle).Assembly.GetTypes()) {
				foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (!f.IsLiteral && !f.IsInitOnly && !t.IsGenericTypeDefinition) {
						firstStatics[f] = Copy(f.GetValue(null));
					}
				}
			}
		}
		foreach (KeyValuePair<FieldInfo, object> field in firstStatics) {
			field.Key.SetValue(null, Copy(field.Value));
		}
	}

	static object Copy(object value) {
		if (value is Array) {
			return ((Array)value).Clone();
		}
		if (value is ArrayList) {
			return new ArrayList((ArrayList)value);
		}
		return value;
	}

	bool Load(string name) {
		MethodInfo m;
		if (!scenes.TryGetValue(name, out m)) {
			return false;
		}
		m.Invoke(null, null);
		return true;
	}

	void Print(string line) {
		Lines.Add(line);
		if (echo != null) {
			echo.WriteLine(line);
		}
	}

	/// <summary>Runs one command line; false once the game has ended.</summary>
	public bool Command(string line) {
		if (Ended) {
			return false;
		}
		string[] parts = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
		if (parts.Length == 0) {
			return true;
		}
		string arg = parts.Length > 1 ? parts[1].Trim() : string.Empty;
		switch (parts[0]) {
		case "tap":
			Engine.Tap();
			Engine.Frame();
			break;
		case "click":
			GameObject go = GameObject.Find(arg);
			if (go == null) {
				Print("no active object " + arg);
				break;
			}
			UICamera.Notify(go, "OnClick", null);
			Engine.Frame();
			break;
		case "type":
			string[] words = arg.Split(new[] { ' ' }, 2);
			GameObject box = GameObject.Find(words[0]);
			UIInput input = box == null ? null : box.GetComponentInChildren<UIInput>();
			if (input == null) {
				Print("no input " + words[0]);
				break;
			}
			input.value = words.Length > 1 ? words[1] : string.Empty;
			break;
		case "hold":
			Engine.Holding = true;
			Engine.Frame();
			break;
		case "release":
			Engine.Holding = false;
			Engine.Frame();
			break;
		case "key":
			KeyCode key;
			if (!Enum.TryParse(arg, out key)) {
				Print("no key " + arg);
				break;
			}
			Engine.Key(key);
			Engine.Frame();
			break;
		case "wait":
			float seconds;
			if (!float.TryParse(arg, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out seconds)) {
				Print("wait takes seconds");
				break;
			}
			Engine.Run(seconds);
			break;
		case "screen":
			ShowScreen();
			break;
		case "quit":
			Quit();
			return false;
		default:
			Print("commands: tap, click <name>, type <name> <text>, hold, release, key <KeyCode>, wait <seconds>, screen, quit");
			break;
		}
		if (Engine.QuitRequested) {
			Quit();
		}
		return !Ended;
	}

	/// <summary>Saves the preferences and ends the game.</summary>
	public void Quit() {
		if (!Ended) {
			Ended = true;
			Engine.SavePrefs();
			Print("quit");
		}
	}

	/// <summary>The stand-in renderer: the active labels and sprites with their paths.</summary>
	void ShowScreen() {
		foreach (GameObject go in Engine.SceneObjects) {
			if (!go.activeInHierarchy) {
				continue;
			}
			foreach (UILabel label in go.GetComponents<UILabel>()) {
				Print("label " + Path(go) + ": " + label.text);
			}
			foreach (UISprite sprite in go.GetComponents<UISprite>()) {
				Print("sprite " + Path(go) + ": " + sprite.spriteName + (sprite.fillAmount < 1f ? " fill " + sprite.fillAmount.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture) : string.Empty));
			}
		}
	}

	public static string Path(GameObject go) {
		StringBuilder path = new StringBuilder(go.name);
		for (Transform t = go.transform.parent; t != null; t = t.parent) {
			path.Insert(0, t.name + "/");
		}
		return path.ToString();
	}

	public static void Main(string[] args) {
		Console.OutputEncoding = Encoding.UTF8;
		string folder = AppContext.BaseDirectory;
		string prefs = args.Length > 0 ? args[0] : System.IO.Path.Combine(folder, "PlayerPrefs.txt");
		Player player = new Player(prefs, System.IO.Path.Combine(folder, "Data"), Console.Out);
		UnityEngine.Random.seed = Environment.TickCount;
		string line;
		while ((line = Console.ReadLine()) != null) {
			if (!player.Command(line)) {
				return;
			}
		}
		player.Quit();
	}
}
