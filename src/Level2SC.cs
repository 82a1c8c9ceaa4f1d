using UnityEngine;

/// <summary>
/// Each level script is enabled by levelControlSC only in its own scene, so its Start and Update
/// run just there.
/// </summary>
public class Level2SC : MonoBehaviour {
	public float curTime; //actual time
	public float missionTime; //time ment for Mission
	public bool clocked;// count down

	public UILabel displayTime;
	public GameObject gameOverMenu; 
	
	
	public Material levSkybox;
	// Use this for initialization
	//Android toast
	void Start () {
		RenderSettings.skybox = levSkybox;

		AndroidToast.ShowToastNotification("Hit targets with Guided Missiles! Use wisely", 2);
		curTime = 0;
		if (clocked)
		{
			// When counting down the clock starts at missionTime and ends the level at zero;
			// otherwise it counts up from zero and never ends the mission here.
			curTime = missionTime;
		}

	}
	
	// Update is called once per frame
	void Update () {
		
		if (clocked)
		{
			curTime -= Time.deltaTime;
		}
		else {
			curTime += Time.deltaTime;
		}
		displayTime.text = minCon(curTime) + ":" + secCon(curTime);
		// The end block runs every frame while the condition holds, but Time.timeScale is 0 by
		// then, so the clock stops changing.
		if (clocked && curTime <= 0)
		{
			//Level End
			if(PlayerPrefs.GetInt("curScore") > PlayerPrefs.GetInt("highScore")){
				PlayerPrefs.SetInt("highScore",PlayerPrefs.GetInt("curScore"));
				PlayerPrefs.SetInt("leadertUP",100);
			}
			PlayerPrefs.SetInt("achievmentUP",2);

			controlAddSequence deCon = GameObject.FindGameObjectWithTag("Control").GetComponent<controlAddSequence>();
			deCon.deactivateAllControl();
			// Unlocks only rise, so replaying an earlier level keeps a higher stored unlock.
			PlayerPrefs.SetInt("unlocledLevel",Mathf.Max(3,PlayerPrefs.GetInt("unlocledLevel")));
			PlayerPrefs.SetInt("unlocledTank",Mathf.Max(3,PlayerPrefs.GetInt("unlocledTank")));
			gameOverMenu.SetActive(true);

			displayTime.text="TIME OUT";

			Time.timeScale=0;
			Debug.Log("END MISSION:TIMEOUT");
		}
		else if (!clocked)
		{
			//Nothing Updatin
		}
	}

	/// <summary>
	/// Seconds part of the clock, e.g. 125.7 gives 5; values of 60 or less are only truncated, so
	/// 60.0 shows as 0:60.
	/// </summary>
	public int secCon(float seconds){
		if (seconds>60)
		{
			while(seconds>=60){
				seconds-=60;
			}
		}
		return (int)seconds;
	}
	/// <summary>
	/// Whole minutes, e.g. 125.7 gives 2; negative times give 0.
	/// </summary>
	public int minCon(float seconds){
		int minutes = 0;
		if (seconds>60)
		{
			while(seconds>=60){
				seconds-=60;
				minutes++;
			}
		}
		return minutes;
	}
}
