// Stand-in for EasyTouch, the asset-store touch-control plug-in: the virtual screen, the touch
// manager, buttons, and joysticks that raise touch events for a touch begun in their screen zone.
using System;
using UnityEngine;

public class VirtualScreen : MonoBehaviour {
}

public class EasyTouch : MonoBehaviour {
}

public class EasyButton : MonoBehaviour {
	public bool enable = true;
}

public class MovingJoystick {
}

public class EasyJoystick : MonoBehaviour {
	public bool enable = true;
	/// <summary>The part of the screen, in pixels, where a touch takes hold of the joystick.</summary>
	public Rect zone;
	public static event Action<MovingJoystick> On_JoystickTouchStart;
	public static event Action<MovingJoystick> On_JoystickTouchUp;
	int finger = -1;

	void Update () {
		if (!enable) return;
		for (int i = 0; i < Input.touchCount; i++) {
			Touch touch = Input.GetTouch(i);
			if (touch.phase == TouchPhase.Began && finger < 0 && zone.Contains(touch.position)) {
				finger = touch.fingerId;
				if (On_JoystickTouchStart != null) On_JoystickTouchStart(new MovingJoystick());
			}
			else if (touch.fingerId == finger && (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)) {
				finger = -1;
				if (On_JoystickTouchUp != null) On_JoystickTouchUp(new MovingJoystick());
			}
		}
	}
}
