// Stands in for the Unity player and the game's scenes: it builds each scene's objects in code
// (Scenes.cs), runs the frames, turns typed commands into taps, keys and car motion, and prints a
// text screen in place of rendering.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public static class Program {

	public const float frameTime = 1f / 30f;

	static void Main () {

		Start();

		string line;

		while (!Engine.quit && (line = Console.ReadLine()) != null) {

			Command(line);
		}
	}

	/// <summary>
	/// Starts the game from the first scene, as the player does.
	/// </summary>
	public static void Start () {

		Scenes.Register();

		Engine.quit = false;
		Time.timeScale = 1f;
		AudioListener.pause = false;

		Application.LoadLevel("start");

		Frames(3);

		Print();
	}

	/// <summary>
	/// Runs one typed command, then the frames that follow it, then prints the screen.
	/// </summary>
	public static void Command (string line) {

		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);

		if (words.Length == 0) {

			return;
		}

		// A command is followed by two frames: one that takes it in, and one that settles.
		int frames = 2;

		switch (words[0]) {

		case "click":
			Click(words[1]);
			break;

		case "key":
			Input.keysDown = Input.keysUp = new KeyCode[] { (KeyCode) Enum.Parse(typeof(KeyCode), words[1]) };
			break;

		case "touch":
			Input.touches = new Touch[] { new Touch { phase = TouchPhase.Moved, deltaPosition = new Vector2(Number(words[1]), Number(words[2])) } };
			break;

		case "pinch":
			Pinch(Number(words[1]));
			break;

		case "drive":
			Drive(Number(words[1]), Number(words[2]), Number(words[3]));
			break;

		case "hit":
			Hit(words[1]);
			break;

		case "wait":
			frames = FramesFor(Number(words[1]));
			break;

		case "send":
			Send(words);
			break;

		default:
			Console.WriteLine("Commands: click NAME, key Escape, touch DX DY, pinch D, drive SPEED ANGLE SECONDS, hit TAG, wait SECONDS, send OBJECT MESSAGE [VALUE]");
			return;
		}

		Frames(frames);

		Print();
	}

	static float Number (string word) {

		return float.Parse(word, CultureInfo.InvariantCulture);
	}

	// Enough frames for seconds to pass at a time scale of 1.
	static int FramesFor (float seconds) {

		return (int) Math.Ceiling(seconds / frameTime - 0.001f);
	}

	static void Frames (int count) {

		for (int i = 0; i < count && !Engine.quit; i++) {

			Engine.Step(frameTime);
		}
	}

	// A press of the active button of that name, as a tap on it would be.
	static void Click (string name) {

		GameObject item = GameObject.Find(name);

		Button button = item ? item.GetComponent<Button>() : null;

		if (!button) {

			Console.WriteLine("No button " + name + " on the screen");

		} else if (!button.interactable) {

			Console.WriteLine(name + " can't be pressed");

		} else {

			button.onClick.Invoke();
		}
	}

	// Two fingers: a frame at rest, then a frame that moves them apart by distance (together when
	// negative).
	static void Pinch (float distance) {

		Input.touches = new Touch[] { new Touch { phase = TouchPhase.Moved, position = new Vector2(-100f, 0f) }, new Touch { phase = TouchPhase.Moved, position = new Vector2(100f, 0f) } };

		Frames(1);

		Input.touches = new Touch[] {
			new Touch { phase = TouchPhase.Moved, position = new Vector2(-100f - distance / 2, 0f), deltaPosition = new Vector2(-distance / 2, 0f) },
			new Touch { phase = TouchPhase.Moved, position = new Vector2(100f + distance / 2, 0f), deltaPosition = new Vector2(distance / 2, 0f) }
		};
	}

	/// <summary>
	/// The chosen car runs down the road (+z) at speed km/h, its body turned angle degrees off its path,
	/// then stops.
	/// </summary>
	static void Drive (float speed, float angle, float seconds) {

		Rigidbody car = Engine.objects.Find(item => item.activeInHierarchy && item.GetComponent<Rigidbody>()).GetComponent<Rigidbody>();

		car.velocity = new Vector3(0f, 0f, speed / 3.6f);

		car.transform.rotation = Quaternion.Euler(0f, angle, 0f);

		Frames(FramesFor(seconds));

		car.velocity = new Vector3(0f, 0f, 0f);
	}

	// The object tagged tag touches the car's collider for a frame.
	static void Hit (string tag) {

		Transform other = GameObject.FindGameObjectWithTag(tag).transform;

		Vector3 place = other.position;

		other.position = GameObject.FindGameObjectWithTag("CarCollider").transform.position;

		Frames(1);

		other.position = place;
	}

	// A message from outside the scripts, as a native plug-in sends one to a named object.
	static void Send (string[] words) {

		bool flag;

		if (words.Length < 4) {

			GameObject.Find(words[1]).SendMessage(words[2]);

		} else if (bool.TryParse(words[3], out flag)) {

			GameObject.Find(words[1]).SendMessage(words[2], flag);

		} else {

			GameObject.Find(words[1]).SendMessage(words[2], words[3]);
		}
	}

	/// <summary>
	/// The scene's name, then its active objects as a tree, with each shown text, each button, the
	/// place of each moving body, and the camera's position.
	/// </summary>
	static void Print () {

		Console.WriteLine("== " + Application.loadedLevelName);

		foreach (GameObject item in Engine.objects) {

			if (item.transform.parent == null) {

				Print(item, "");
			}
		}

		GameObject view = GameObject.FindGameObjectWithTag("MainCamera");

		if (view) {

			Console.WriteLine("camera " + view.transform.position);
		}
	}

	static void Print (GameObject item, string indent) {

		if (!item.activeSelf) {

			return;
		}

		Text text = item.GetComponent<Text>();
		Button button = item.GetComponent<Button>();

		Console.WriteLine(indent + item.name
			+ (text && text.enabled ? " \"" + text.text + "\"" : "")
			+ (button ? (button.interactable ? " [button]" : " [button, can't be pressed]") : "")
			+ (item.GetComponent<Rigidbody>() ? " at " + item.transform.position : ""));

		foreach (Transform child in item.transform) {

			Print(child.gameObject, indent + "  ");
		}
	}
}
