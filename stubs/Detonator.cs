// Stand-in for Detonator, the asset-store explosion plug-in: an explosion prints its size and which
// of its fireball and smoke parts are on, and its object is gone destroyTime seconds later.
using System;
using UnityEngine;

public class Detonator : MonoBehaviour {
	public float size;
	public float destroyTime;

	public void Explode() {
		DetonatorFireball fireball = GetComponent<DetonatorFireball>();
		DetonatorSmoke smoke = GetComponent<DetonatorSmoke>();
		Console.WriteLine("Explosion: size " + size + ", fireball " + (fireball != null && fireball.on ? "on" : "off")
			+ ", smoke " + (smoke != null && smoke.on ? "on" : "off"));
		Destroy(gameObject, destroyTime);
	}
}

public class DetonatorFireball : MonoBehaviour {
	public bool on = true;
}

public class DetonatorSmoke : MonoBehaviour {
	public bool on = true;
}
