// The start: plays a level scene, as the engine would, with the player's input typed as commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public static class Play {
	public const float FrameLength = 0.02f;
	static Touch? held;

	public static void Main(string[] args) {
		// With no argument the first level scene is played.
		Start(args.Length > 0 ? args[0] : "CanyonMySceneLv1");
		string line;
		while ((line = Console.ReadLine()) != null && line.Trim() != "quit") Run(line);
		// Reached at end of input or on "quit"; Host.Quit sends OnApplicationQuit to the
		// behaviours still in the scene.
		Host.Quit();
	}

	/// <summary>Loads the first scene; Application.LoadLevel builds the next ones the same way.</summary>
	public static void Start(string scene) {
		// BuildScene has to be set before LoadScene, which calls it; later Application.LoadLevel
		// calls go through the same delegate.
		Host.BuildScene = Scenes.Build;
		// Clearing the held finger and Input's touches keeps a touch from an earlier run out of
		// the new scene's first frame.
		held = null;
		Host.SetTouches();
		Host.LoadScene(scene);
	}

	/// <summary>Runs one command: wait, press, slider, toggle, hold, lift, swipe, load or show.</summary>
	public static void Run(string line) {
		// RemoveEmptyEntries lets commands carry extra spaces, so "press  Btn  OnClick" still
		// gives three words.
		string[] word = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (word.Length == 0) return;
		string command = word[0];
		// Only three-word commands (press, slider, toggle) need a target, so the lookup is skipped
		// for the rest.
		GameObject target = word.Length > 2 ? GameObject.Find(word[1]) : null;
		if (command == "wait" && word.Length == 2) {
			// Seconds become whole frames: "wait 1" gives 1 / 0.02 = 50 frames, while "wait 0.005"
			// rounds 0.25 down to none; negative or unreadable times run no frame.
			for (int frames = (int)Math.Round(Number(word[1]) / FrameLength); frames > 0; frames--) Frame();
		}
		else if (command == "load" && word.Length == 2) Host.LoadScene(word[1]);
		else if (command == "show") Show();
		else if (command == "lift" && held != null) {
			// The finger goes out once more as Ended; held is cleared first so Frame does not also
			// add the old Began or Stationary copy.
			Touch up = held.Value;
			up.phase = TouchPhase.Ended;
			held = null;
			Frame(up);
		}
		else if (command == "lift") Console.WriteLine("No finger is down");
		else if (command == "hold" && word.Length == 3) {
			// A new hold replaces any finger already down; it is reported as Began only in the
			// next frame.
			held = new Touch { fingerId = 0, phase = TouchPhase.Began, position = new Vector2(Number(word[1]), Number(word[2])) };
			Frame();
		}
		else if (command == "swipe" && word.Length == 3) {
			// The swipe uses finger 1, so it never clashes with a held finger 0; it is a Moved
			// touch at the screen centre (640, 360) that lasts a single frame.
			Frame(new Touch { fingerId = 1, phase = TouchPhase.Moved, position = new Vector2(Screen.width / 2, Screen.height / 2),
				deltaPosition = new Vector2(Number(word[1]), Number(word[2])) });
		}
		else if (word.Length != 3 || (command != "press" && command != "slider" && command != "toggle"))
			Console.WriteLine("Unknown command: " + line);
		else if (target == null) Console.WriteLine("No active object named " + word[1]);
		else if (command == "press") {
			// The message is sent first, then one frame runs so its effects show up.
			target.SendMessage(word[2]);
			Frame();
		}
		else if (command == "slider" && target.GetComponent<UISlider>() != null) target.GetComponent<UISlider>().value = Number(word[2]);
		else if (command == "toggle" && target.GetComponent<UIToggle>() != null) target.GetComponent<UIToggle>().value = word[2] == "on";
		else Console.WriteLine(word[1] + " has no " + (command == "slider" ? "UISlider" : "UIToggle"));
	}

	/// <summary>One frame, with the held finger (if any) and the extra touch (if any).</summary>
	static void Frame(Touch? extra = null) {
		var touches = new List<Touch>();
		if (held != null) touches.Add(held.Value);
		if (extra != null) touches.Add(extra.Value);
		Host.SetTouches(touches.ToArray());
		Host.Frame(FrameLength);
		// After the first frame a held finger turns Stationary at the same spot, so scripts see
		// Began only once.
		if (held != null) held = new Touch { fingerId = 0, phase = TouchPhase.Stationary, position = held.Value.position };
	}

	static void Show() {
		foreach (UILabel label in UnityEngine.Object.FindObjectsOfType(typeof(UILabel))) Console.WriteLine(label.name + ": " + label.text);
		foreach (UISlider slider in UnityEngine.Object.FindObjectsOfType(typeof(UISlider)))
			Console.WriteLine(slider.name + ": " + slider.value.ToString("0.###", CultureInfo.InvariantCulture));
		Console.WriteLine("Time.timeScale: " + Time.timeScale + ", AudioListener.pause: " + AudioListener.pause);
	}

	static float Number(string text) {
		float value;
		// Unreadable text counts as 0, and the invariant culture reads "0.5" the same on every
		// locale.
		return float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : 0;
	}
}
