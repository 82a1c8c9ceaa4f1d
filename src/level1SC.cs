/*
 * Runs level one: it sets the skybox, shows a hint and keeps a minutes:seconds timer, counting
 * down from missionTime when clocked or up from zero otherwise. When a countdown reaches zero it
 * updates the stored high score, sets achievement 1, raises the stored level and tank unlocks to
 * at least 2, disables controls, shows the end menu and freezes time.
 */
using UnityEngine;

public class level1SC : MonoBehaviour {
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
		
		curTime = 0;
		if (clocked)
		{
			curTime = missionTime;
		}
		AndroidToast.ShowToastNotification("Hit target walls with missiles",2);
		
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
		if (clocked && curTime <= 0)
		{
			//Level End
			if(PlayerPrefs.GetInt("curScore") > PlayerPrefs.GetInt("highScore")){
				PlayerPrefs.SetInt("highScore",PlayerPrefs.GetInt("curScore"));
				PlayerPrefs.SetInt("leadertUP",100);
			}
			PlayerPrefs.SetInt("achievmentUP",1);

			controlAddSequence deCon = GameObject.FindGameObjectWithTag("Control").GetComponent<controlAddSequence>();
			deCon.deactivateAllControl();
			PlayerPrefs.SetInt("unlocledLevel",Mathf.Max(2,PlayerPrefs.GetInt("unlocledLevel")));
			PlayerPrefs.SetInt("unlocledTank",Mathf.Max(2,PlayerPrefs.GetInt("unlocledTank")));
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
	/// Strips whole minutes by repeated subtraction: 125.4 gives 5, and with minCon's 2 the label
	/// reads 2:5, without zero padding.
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
