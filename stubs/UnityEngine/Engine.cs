// Stand-in for the Unity engine: time, saved preferences, scene loading, input, sound, camera, light
// and the debug log, with only the members that the game and the example use.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;

namespace UnityEngine {
	public static class Time {
		static readonly Stopwatch clock = Stopwatch.StartNew();
		public static float timeScale = 1;
		/// <summary>The frame's length times timeScale.</summary>
		public static float deltaTime { get; internal set; }
		/// <summary>The sum of the frames' deltaTime.</summary>
		public static float time { get { return (float)Host.time; } }
		public static float realtimeSinceStartup { get { return (float)clock.Elapsed.TotalSeconds; } }
	}

	/// <summary>Saved in PlayerPrefs.txt in the working directory, a line a key: its type (int, float
	/// or string), the key and the value, split by single spaces. The file is read when the program starts.</summary>
	public static class PlayerPrefs {
		const string file = "PlayerPrefs.txt";
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		static PlayerPrefs() {
			if (!File.Exists(file)) return;
			foreach (string line in File.ReadAllLines(file)) {
				string[] part = line.Split(new[] { ' ' }, 3);
				if (part.Length < 3) continue;
				if (part[0] == "int") values[part[1]] = int.Parse(part[2], CultureInfo.InvariantCulture);
				else if (part[0] == "float") values[part[1]] = float.Parse(part[2], CultureInfo.InvariantCulture);
				else if (part[0] == "string") values[part[1]] = part[2];
			}
		}
		static T Get<T>(string key, T missing) {
			object v;
			return values.TryGetValue(key, out v) && v is T ? (T)v : missing;
		}
		public static int GetInt(string key) { return Get(key, 0); }
		public static float GetFloat(string key) { return Get(key, 0f); }
		public static string GetString(string key) { return Get(key, ""); }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static void DeleteAll() { values.Clear(); }
		public static void Save() {
			var lines = new List<string>();
			foreach (KeyValuePair<string, object> v in values)
				lines.Add(string.Format(CultureInfo.InvariantCulture, "{0} {1} {2}", v.Value is int ? "int" : v.Value is float ? "float" : "string", v.Key, v.Value));
			File.WriteAllLines(file, lines);
		}
	}

	public static class Application {
		public static string loadedLevelName { get; internal set; }
		/// <summary>Loads the scene at the end of the frame, through Host.BuildScene.</summary>
		public static void LoadLevel(string name) { Host.pendingLevel = name; }
	}

	public class Material : Object {
		public Material(string name) { this.name = name; }
	}

	public static class RenderSettings {
		public static Material skybox;
	}

	public static class AudioListener {
		public static bool pause;
	}

	public class AudioSource : Behaviour {
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
	}

	public class Animation : Behaviour {
		string clip;
		public bool Play(string name) { clip = name; return true; }
		public void Stop(string name) { if (clip == name) clip = null; }
		public bool IsPlaying(string name) { return clip == name; }
	}

	public class Camera : Behaviour {
		public float fieldOfView = 60;
	}

	public class Light : Behaviour {
		public float intensity = 1;
	}

	public static class Debug {
		static int frame;
		static HashSet<string> before = new HashSet<string>(), now = new HashSet<string>();
		/// <summary>Prints the message on a line, unless the frame before logged the same text: a message
		/// logged every frame is printed once, when it begins.</summary>
		public static void Log(object message) {
			string text = "" + message;
			if (Host.frameCount != frame) {
				before = Host.frameCount == frame + 1 ? now : new HashSet<string>();
				now = new HashSet<string>();
				frame = Host.frameCount;
			}
			now.Add(text);
			if (!before.Contains(text)) Console.WriteLine(text);
		}
		/// <summary>Draws nothing: there is no renderer.</summary>
		public static void DrawRay(Vector3 start, Vector3 direction, Color color) { }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch {
		public int fingerId;
		public Vector2 position, deltaPosition;
		public TouchPhase phase;
	}

	public static class Input {
		internal static Touch[] touches = new Touch[0];
		public static int touchCount { get { return touches.Length; } }
		/// <summary>Throws when index is past the touches, as in Unity.</summary>
		public static Touch GetTouch(int index) { return touches[index]; }
	}

	public static class Screen {
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
	}
}
