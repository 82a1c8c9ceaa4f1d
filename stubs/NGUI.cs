// Stand-in for NGUI, the asset-store UI plug-in: labels, sliders, toggles, markers that follow a
// target, and HUD popups, which print their text on a line.
using System;
using UnityEngine;

public class UILabel : MonoBehaviour {
	public string text = "";
}

public class UISlider : MonoBehaviour {
	float current;
	/// <summary>Kept within 0..1.</summary>
	public float value {
		get { return current; }
		set { current = Mathf.Clamp(value, 0, 1); }
	}
}

public class UIToggle : MonoBehaviour {
	public bool value;
}

public class UIFollowTarget : MonoBehaviour {
	public Transform target;
	public Camera gameCamera;
	public Camera uiCamera;
}

public class HUDText : MonoBehaviour {
	/// <summary>Shows a popup; here it prints "HUD: text".</summary>
	public void Add(object text, Color color, float stayDuration) {
		Console.WriteLine("HUD: " + text);
	}
}
