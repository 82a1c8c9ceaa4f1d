/*
 * Runs level four like level three, but releases hostiles 15 seconds apart. At the end it records
 * achievement 5 for a new high score or 4 otherwise, and it leaves the stored unlocks unchanged.
 * The level ends when the countdown expires, when gameOver is called, or when the stored
 * GameStatus reads Over.
 */
using UnityEngine;
using System.Collections;

public class Level4SC : MonoBehaviour {
	public float curTime; //actual time
	public float missionTime; //time ment for Mission
	public bool clocked;// count down

	public UILabel displayTime;
	
	public GameObject gameOverMenu;

	public GameObject[] hostile;
	public GameObject hostile2;
	public GameObject hostile3;
	public GameObject hostile4;

	public int hostileSeqNo;
	public Material levSkybox;

	// Use this for initialization
	//Android toast
	void Start () {
		RenderSettings.skybox = levSkybox;

		AndroidToast.ShowToastNotification("Find cover Kill tatically!!!", 2);
		curTime = 0;

		PlayerPrefs.SetString("GameStatus","notOver");
		if (clocked)
		{
			curTime = missionTime;
		}
		hostileSeqNo = hostile.Length-1;
		// The last hostile appears at once; with three hostiles, index 2 activates in Start, index
		// 1 after 15 s and index 0 after 30 s of scaled time.
		if(hostileSeqNo>=0){
			hostile[hostileSeqNo].SetActive(true);
			hostileSeqNo--;
			StartCoroutine(hostileEnableSeq());
		}
	}
	IEnumerator hostileEnableSeq(){
		yield return new WaitForSeconds(15f);
		if(hostileSeqNo>=0){
			hostile[hostileSeqNo].SetActive(true);
			hostileSeqNo--;
			StartCoroutine(hostileEnableSeq());
		}
	}
	
	public void gameOver () {
		clocked = true;
		// A negative time with clocked set makes the next Update meet the end condition.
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
		// Update still runs with a time scale of 0, so while this condition holds the end block
		// repeats each frame with the same writes.
		if ((clocked && curTime <= 0)||PlayerPrefs.GetString("GameStatus").Equals("Over"))
		{
			//Level End
			if(PlayerPrefs.GetInt("curScore") > PlayerPrefs.GetInt("highScore")){
				PlayerPrefs.SetInt("highScore",PlayerPrefs.GetInt("curScore"));
				PlayerPrefs.SetInt("leadertUP",100);
				PlayerPrefs.SetInt("achievmentUP",5);
			}
			else{
				PlayerPrefs.SetInt("achievmentUP",4);
			}

			controlAddSequence deCon = GameObject.FindGameObjectWithTag("Control").GetComponent<controlAddSequence>();
			deCon.deactivateAllControl();
			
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
