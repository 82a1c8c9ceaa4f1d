/*
 * Runs level three: it sets the skybox, shows a hint, then activates the hostile objects one by
 * one from the end of the array. Each frame a timer counts down from missionTime or up from zero
 * into the label. The level ends when a countdown reaches zero, when gameOver is called, or when
 * the stored GameStatus reads Over, which healthManagerSC writes when player health runs out. The
 * end stores score, achievement and unlock values and freezes time.
 */
using UnityEngine;
using System.Collections;

public class Level3SC : MonoBehaviour {
	public float curTime; //actual time
	public float missionTime; //time ment for Mission
	public bool clocked;// count down

	public UILabel displayTime;

	public GameObject[] hostile;
	public GameObject hostile2;
	public GameObject hostile3;
	public GameObject hostile4;

	public GameObject gameOverMenu;

	public int hostileSeqNo;
	public Material levSkybox;

	// Use this for initialization
	//Android toast
	void Start () {
		RenderSettings.skybox = levSkybox;


		AndroidToast.ShowToastNotification("Destroy enemy tank!", 2);
		curTime = 0;
		// Clears any Over left from an earlier run, so the end check in Update does not fire on
		// the first frame.
		PlayerPrefs.SetString("GameStatus","notOver");
		if (clocked)
		{
			curTime = missionTime;
		}
		// Counts down from the last index; an empty array gives -1, and then no hostile is
		// activated.
		hostileSeqNo = hostile.Length -1;
		StartCoroutine(hostileEnableSeq());
	}
	IEnumerator hostileEnableSeq(){
		yield return new WaitForSeconds(0f);
		if(hostileSeqNo>=0){
			hostile[hostileSeqNo].SetActive(true);
			hostileSeqNo--;
			StartCoroutine(hostileEnableSeq());
		}
	}

	public void gameOver () {
		clocked = true;
		curTime = -99f;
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
		if ((clocked && curTime <= 0)||PlayerPrefs.GetString("GameStatus").Equals("Over"))
		{
			
			//Level End
			if(PlayerPrefs.GetInt("curScore") > PlayerPrefs.GetInt("highScore")){
				PlayerPrefs.SetInt("highScore",PlayerPrefs.GetInt("curScore"));
				PlayerPrefs.SetInt("leadertUP",100);
			}
			PlayerPrefs.SetInt("achievmentUP",3);

			controlAddSequence deCon = GameObject.FindGameObjectWithTag("Control").GetComponent<controlAddSequence>();
			deCon.deactivateAllControl();
			PlayerPrefs.SetInt("unlocledLevel",4);
			PlayerPrefs.SetInt("unlocledTank",4);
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
