/*
 * Spawns a missile HUD prefab at the UIRoot position on start and makes it follow this object,
 * using the main camera for the world and the uiCamera camera for the UI.
 */
using UnityEngine;

public class hudMissileSC : MonoBehaviour {

	public GameObject hudMisllie;
	public GameObject uiTrans;
	private UIFollowTarget missHud;

	private void Start () 
	{
		GameObject hudInstance = Instantiate(hudMisllie,GameObject.FindWithTag("UIRoot").transform.position , Quaternion.identity) as GameObject;
		missHud=hudInstance.GetComponent<UIFollowTarget>();
		missHud.target=gameObject.transform;
		missHud.gameCamera=GameObject.FindWithTag("MainCamera").camera;
		missHud.uiCamera=GameObject.FindWithTag("uiCamera").camera;
	}
}
