// Starts each test from a fresh level scene, built by the example, and empty PlayerPrefs.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest {
	protected readonly StringWriter output = new StringWriter();

	protected GameTest() {
		PlayerPrefs.DeleteAll();
		Time.timeScale = 1;
		AudioListener.pause = false;
		Console.SetOut(output);
	}

	protected static void Start(string scene = "CanyonMySceneLv1", params string[] commands) {
		Play.Start(scene);
		Run(commands);
	}
	protected static void Run(params string[] commands) {
		foreach (string command in commands) Play.Run(command);
	}
	protected static GameObject Find(string name) { return GameObject.Find(name); }
	protected static T Get<T>(string name) where T : class { return GameObject.Find(name).GetComponent<T>(); }
	protected static string Label(string name) { return Get<UILabel>(name).text; }

	/// <summary>Fires the player's guided missile (type 2) at what the sight looks at.</summary>
	protected static void FireGuided() { Run("toggle Type1 off", "toggle Type2 on", "toggle Type3 off", "press Sight fireInTheHole"); }

	/// <summary>A trigger with that tag put at a point, as a missile or shock wave would arrive there.</summary>
	protected static GameObject Probe(string tag, Vector3 at) {
		GameObject probe = new GameObject("Probe");
		probe.tag = tag;
		probe.AddComponent<Collider>().isTrigger = true;
		probe.transform.position = at;
		return probe;
	}
}
