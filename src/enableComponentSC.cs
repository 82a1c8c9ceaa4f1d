/*
 * Drives the fuel bar and two on-screen target markers. Start hides the bar, pins both markers to
 * the object tagged targetMainMajor as seen by the main camera, and launches a 10-second check
 * that sets GameStatus to Over once no Props-tagged object is left. enableFuelBar moves the square
 * marker onto a camera-carrying missile and the player's last aim point, and disableFuelBar
 * returns it to the player's camera.
 */
using UnityEngine;
using System.Collections;

public class enableComponentSC : MonoBehaviour {

	public GameObject fuelBarComp;
	public UIFollowTarget hudSquaring;
	public UIFollowTarget hudCircle;
	public GameObject[] tempPlayerS;
	controlAddSequence[] temp2;
	public int curTargetNum;
	public int totalTargetNum;
	public GameObject[] misCam;
	public GameObject[] lookAtAim;

	public void Start () {
		tempPlayerS = GameObject.FindGameObjectsWithTag("Props");
		fuelBarComp.SetActive(false);
		hudCircle.enabled=true;
		hudCircle.target=GameObject.FindGameObjectWithTag("targetMainMajor").transform;
		hudCircle.gameCamera=GameObject.FindGameObjectWithTag("MainCamera").camera;

		hudSquaring.enabled=true;
		hudSquaring.target=GameObject.FindGameObjectWithTag("targetMainMajor").transform;
		hudSquaring.gameCamera=GameObject.FindGameObjectWithTag("MainCamera").camera;
        
		StartCoroutine(checkPropsLeft ());
	}
	
	private IEnumerator checkPropsLeft()
	{
		
		yield return new WaitForSeconds(10f);
		tempPlayerS = GameObject.FindGameObjectsWithTag("Props");
		if(tempPlayerS.Length==0)
		{
			PlayerPrefs.SetString("GameStatus","Over");
			hudCircle.enabled=false;
		}
		// Starts a new copy of this coroutine rather than looping, so checks carry on every 10
		// seconds even after the game is marked over.
		StartCoroutine(checkPropsLeft ());
		
	}
	private void Update () 
	{
	}

	public void enableFuelBar()
	{
		fuelBarComp.SetActive(true);
		hudSquaring.enabled=true;
		misCam = GameObject.FindGameObjectsWithTag("missile2");
		foreach(GameObject missile1 in misCam)
		{
			if(missile1.GetComponent<trackingTargetSC>().misTypeCamera)
			{
				// If several camera missiles exist, the last one found wins.
				hudSquaring.gameCamera=missile1.GetComponent<trackingTargetSC>().cameraOnBoard.camera;
			}
		}
		lookAtAim=GameObject.FindGameObjectsWithTag("lookAtAimTag");
		foreach(GameObject look1 in lookAtAim)
		{
			if(!look1.GetComponent<lookAtTarget>().playAsEnemy)
			{
				hudSquaring.target=look1.GetComponent<lookAtTarget>().lastAim.transform;
			}
		}
	}

	public void enableFuelBars()
	{
		fuelBarComp.SetActive(true);
	}
	public void disableFuelBar()
	{
		fuelBarComp.SetActive(false);
		// Walks the lookAtAim array that enableFuelBar fills, so it expects enableFuelBar to have
		// run first.
		foreach(GameObject look1 in lookAtAim)
		{	
			if(!look1.GetComponent<lookAtTarget>().playAsEnemy)
			{
				hudSquaring.gameCamera = look1.GetComponent<lookAtTarget>().myCamera.camera;
			}
		}
	}
}
