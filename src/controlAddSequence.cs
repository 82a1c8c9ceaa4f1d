/*
 * Switches a scene between player and enemy control. Start reads the stored handedness and minimap
 * choices from PlayerPrefs. In player mode it turns on one side's joystick and two buttons plus
 * the player aim script; in enemy mode it shuts all input off and hands aiming to the enemy
 * script. Later, deactivateAllControl and activateControl toggle every control's enable flag,
 * gated by the shared pauseStatus string in PlayerPrefs.
 */
using UnityEngine;

public class controlAddSequence : MonoBehaviour {

	public bool playAsEnemy;
	public VirtualScreen singletonA;
	public EasyTouch touchB;
	public EasyJoystick joyStickCLHS;
	public EasyButton button1LHS;
	public EasyButton button2LHS;
	public EasyJoystick joyStickCRHS;
	public EasyButton button1RHS;
	public EasyButton button2RHS;
	/// <summary>
	/// Start overwrites this from the controlLHS pref: a stored 1 selects the left set, and any
	/// other value or a missing key selects the right set.
	/// </summary>
	public bool controlLHS=true;
	public lookAtTarget lookSC;
	public enemyLookAtTarget enemyLookSC;
	public healthManagerSC healthEnemey;
	public enableComponentSC enableMarker;
	public GameObject Major_Body;
	public GameObject miniMap;
	public GameObject cameraEnemy;
	public GameObject test1;
	
	public static void fireMissile(bool missileTypeEnemy,bool missileTypeControlCamera, int missileNum, int missileType)
	{
	
	}

	public void reStartLevel()
	{
		Application.LoadLevel("MenuAll1");
	}
	public void testAct1()
	{
		test1.SetActive(true);
	}

	public void Start () 
	{
		if(PlayerPrefs.GetInt("controlLHS")==1)
		{	
			controlLHS=true;
		}
		else
		{	
			controlLHS=false;
		}

		if(!playAsEnemy)
		{
			cameraEnemy.camera.enabled=true;
			singletonA.enabled=true;
			touchB.enabled=true;
			if(controlLHS)
			{
				joyStickCLHS.enabled=true;
				button1LHS.enabled=true;
				button2LHS.enabled=true;
			}
			else
			{
				joyStickCRHS.enabled=true;
				button1RHS.enabled=true;
				button2RHS.enabled=true;
			}
			lookSC.enabled=true;
			GameObject.FindGameObjectWithTag("lookAtAimTag").GetComponentInParent<lookAtTarget>().playAsEnemy=false;
			// Start is called directly here, which makes the fuel-marker script find the props and
			// bind its HUD markers to the main target at this point.
			enableMarker = GameObject.FindGameObjectWithTag("rockFuel").GetComponentInParent<enableComponentSC>();
			enableMarker.Start();
			if(PlayerPrefs.GetInt("miniMap")==1)
			{
				miniMap.SetActive(true);
			}
			else
			{
				miniMap.SetActive(false);
			}
		}
		else
		{
			cameraEnemy.camera.enabled=false;
			miniMap.SetActive(false);
			singletonA.enabled=false;
			touchB.enabled=false;
			joyStickCLHS.enabled=false;
			button1LHS.enabled=false;
			button2LHS.enabled=false;
			joyStickCRHS.enabled=false;
			button1RHS.enabled=false;
			button2RHS.enabled=false;
			enemyLookSC.enabled=true;
			GameObject.FindGameObjectWithTag("lookAtAimTag").GetComponentInParent<enemyLookAtTarget>().playAsEnemy=true;
		}
	}
	public void deactivateAllControl()
	{
		// Acts only while pauseStatus is exactly "false", and writes "true" afterwards. The enable
		// flags are cleared on both sides whatever controlLHS is, while the enabled states Start
		// chose for the components stay as they were.
		if(PlayerPrefs.GetString("pauseStatus").Equals("false"))
		{
			// Only the first object tagged missile2 is reached, and its child joystick is frozen
			// too.
			if(GameObject.FindGameObjectWithTag("missile2"))
			{
				GameObject.FindGameObjectWithTag("missile2").GetComponentInChildren<EasyJoystick>().enable=false;
			}

			joyStickCLHS.enable=false;
			button1LHS.enable=false;
			button2LHS.enable=false;
			joyStickCRHS.enable=false;
			button1RHS.enable=false;
			button2RHS.enable=false;

			PlayerPrefs.SetString("pauseStatus","true");
		}
	}

	public void activateControl()
	{
		if(PlayerPrefs.GetString("pauseStatus").Equals("false"))
		{
			if(GameObject.FindGameObjectWithTag("missile2"))
			{
				GameObject.FindGameObjectWithTag("missile2").GetComponentInChildren<EasyJoystick>().enable=true;
			}

			joyStickCLHS.enable=true;
			button1LHS.enable=true;
			button2LHS.enable=true;
			joyStickCRHS.enable=true;
			button1RHS.enable=true;
			button2RHS.enable=true;
		
			if(PlayerPrefs.GetInt("miniMap")==1)
			{
				miniMap.SetActive(true);
			}
			else
			{
				miniMap.SetActive(false);
			}
		}
	}
}
