using UnityEngine;

/// <summary>
/// Spawns a missile HUD marker and points it at this object.
/// </summary>
public class hudMissileSC : MonoBehaviour {

	public GameObject hudMisllie;
	public GameObject uiTrans;
	private UIFollowTarget missHud;

	private void Start () 
	{
		Instantiate(hudMisllie,GameObject.FindWithTag("UIRoot").transform.position , Quaternion.identity);
		// Finds the marker by tag, so with several markers alive this one may be bound to
		// another's instance.
		missHud=GameObject.FindGameObjectWithTag("missHudTag").GetComponent<UIFollowTarget>();
		missHud.target=gameObject.transform;
		missHud.gameCamera=GameObject.FindWithTag("MainCamera").camera;
		missHud.uiCamera=GameObject.FindWithTag("uiCamera").camera;
	}
}
