/*
 * Coordinates a level scene. Awake shows only the tank chosen by TankSelect, and Start resets the
 * run score, restores money and light intensity, and enables the level script that matches the
 * scene name. Each frame it compares the stored curScore with the last value seen, turning any
 * rise into money, HUD text and updated score labels. Its public methods serve the pause, mute and
 * navigation buttons, and the scene loaders reset the time scale before loading.
 */
using UnityEngine;
using System.Collections;

public class levelControlSC : MonoBehaviour {
	public level1SC level1;
	public Level2SC level2;
	public Level3SC level3;
	public Level4SC level4;
	public int curLevel;
	public int totalLevel;
	public int unlockedLevel;
	public UILabel moneyLable;
	public UILabel[] displayScore;
	public UILabel[] displayHighScore;
	private int curScore;
	private int lastScore;
	public int highScore;
	private HUDText propMoney;
	
	public GameObject AntiTank;
	public GameObject T90A ;
	public GameObject Abraham;
	public GameObject Ozelet;

	public GameObject pauseMenuUI;
	
	public void addMoney(int scoreGain){
			
		// Money is 1.5 times the score gain, truncated: a gain of 7 adds 10.
		PlayerPrefs.SetInt("curmoney",PlayerPrefs.GetInt("curmoney")+(int)(scoreGain*1.5f));
		
		propMoney = GameObject.FindGameObjectWithTag("missHudTag").GetComponent<HUDText>();
		moneyLable.text = "$" + PlayerPrefs.GetInt("curmoney");
		StartCoroutine(addHudText((int)(scoreGain*1.5f)));
	}
	public void addScore(){
		// displayScore needs two labels and displayHighScore one.
		displayScore[0].text = "Score:"+PlayerPrefs.GetInt("curScore");
		displayScore[1].text = "Score:"+PlayerPrefs.GetInt("curScore");
		if(PlayerPrefs.GetInt("highScore") < PlayerPrefs.GetInt("curScore")){
			PlayerPrefs.SetInt("highScore",PlayerPrefs.GetInt("curScore"));
			// The level scripts compare the score with highScore only at the level end, after this
			// has raised it, so the leaderboard flag is set here.
			PlayerPrefs.SetInt("leadertUP",100);
		}
		displayHighScore[0].text = "HighScore:"+PlayerPrefs.GetInt("highScore");
		
	}
	// Update is called once per frame
	void Update () {
		// Score gained since the last frame is converted to money.
		curScore = PlayerPrefs.GetInt("curScore");
		if( curScore > lastScore){
			addMoney(curScore-lastScore);
			addScore();
			lastScore = PlayerPrefs.GetInt("curScore");
		}
	}
	
	IEnumerator addHudText(int money){
		// WaitForSeconds uses scaled time, so this popup is held back while the game is paused.
		yield return new WaitForSeconds(1.2f);
		propMoney.Add("$:"+money, Color.red, 0.5f);
		
	}
	
	
	
	public void launchMainMenu(){
		// The time scale survives a scene load, and a level end or a pause leaves it at 0, so it
		// is reset first.
		Time.timeScale = 1;
		Application.LoadLevel("MenuAll1");
	}
	public void launchMyStore(){
		Time.timeScale = 1;
		Application.LoadLevel("MyStore");
	}
	
	public void launchSelectMenu(){
		Time.timeScale = 1;
		Application.LoadLevel("MenuAll1");
	}
	
	public void restart(){
		Time.timeScale = 1;
		Application.LoadLevel(Application.loadedLevelName);
	}
	
	public void pauseMenu(){
		pauseMenuUI.SetActive(true);
		
		controlAddSequence deCon = GameObject.FindGameObjectWithTag("Control").GetComponent<controlAddSequence>();
		deCon.deactivateAllControl();
		// Pausing stops scaled time, but Update still runs, so score polling continues.
		Time.timeScale = 0;
	}
	public void resumeGame(){
		pauseMenuUI.SetActive(false);
		PlayerPrefs.SetString("pauseStatus","false");
		
		controlAddSequence deCon = GameObject.FindGameObjectWithTag("Control").GetComponent<controlAddSequence>();
		deCon.activateControl();
		
		Time.timeScale = 1;
	}
	
	
	public void muteToggle(){
		// Pausing AudioListener silences all audio; a second call resumes it.
		if (AudioListener.pause)
		{
			AudioListener.pause = false;
		}else{
			AudioListener.pause = true;
		}
		
	}
	public void launchLv1(){
		// Each launcher loads its scene only when the stored unlock reaches that level number, and
		// it records the level and the scene it came from.
		if(PlayerPrefs.GetInt("unlocledLevel")>=1){
			PlayerPrefs.SetInt("currentLevel",1);
			PlayerPrefs.SetString("previousLevel",Application.loadedLevelName);
			Application.LoadLevel("CanyonMySceneLv1");
		}
	}
	
	public void launchLv2(){
		if(PlayerPrefs.GetInt("unlocledLevel")>=2){
			PlayerPrefs.SetInt("currentLevel",2);
			PlayerPrefs.SetString("previousLevel",Application.loadedLevelName);
			Application.LoadLevel("CanyonMySceneLv2");}      
	}
	
	public void launchLv3(){
		if(PlayerPrefs.GetInt("unlocledLevel")>=3){
			PlayerPrefs.SetInt("currentLevel",3);
			PlayerPrefs.SetString("previousLevel",Application.loadedLevelName);
			Application.LoadLevel("CanyonMySceneLv3");}    
	}
	
	public void launchLv4(){
		if(PlayerPrefs.GetInt("unlocledLevel")>=4){
			PlayerPrefs.SetInt("currentLevel",4);
			PlayerPrefs.SetString("previousLevel",Application.loadedLevelName);
			Application.LoadLevel("CanyonMySceneLv4");}    
	}
	
	void Start () {
		// Restores normal time in case the previous scene left it at 0.
		Time.timeScale = 1;
		
		pauseMenuUI.SetActive(false);
		PlayerPrefs.SetInt("curScore",0);
		lastScore = 0;
		PlayerPrefs.SetInt("lastScore",0);
		displayScore[0].text =  "Score:"+PlayerPrefs.GetInt("curScore");
		displayScore[1].text = "Score:"+PlayerPrefs.GetInt("curScore");
		
		PlayerPrefs.SetString("pauseStatus","false");
		
		moneyLable.text = "$" + PlayerPrefs.GetInt("curmoney");
		
		// lastScore starts equal to curScore, so Update does not count a gain on the first frame.
		lastScore = PlayerPrefs.GetInt("curScore");
		curScore = PlayerPrefs.GetInt("curScore");
		
		GameObject.FindGameObjectWithTag("dirLight").light.intensity = PlayerPrefs.GetFloat("lightIntensity");
		
		
		// Any other scene name enables no level script here.
		if( Application.loadedLevelName == "CanyonMySceneLv1"){
			level1.enabled = true;
		}
		else if( Application.loadedLevelName == "CanyonMySceneLv2"){
			level2.enabled = true;
		}
		else if( Application.loadedLevelName == "CanyonMySceneLv3"){
			level3.enabled = true;
		}
		else if( Application.loadedLevelName == "CanyonMySceneLv4"){
			level4.enabled = true;
		}
	}
	
	void Awake(){
		AntiTank.SetActive(false);
		T90A.SetActive (false);
		Ozelet.SetActive (false);
		Abraham.SetActive (false);
		
		// TankSelect values outside 1 to 4 leave every tank inactive.
		if(PlayerPrefs.GetInt("TankSelect")==2){
			AntiTank.SetActive(true);
		}
		else if(PlayerPrefs.GetInt("TankSelect")==3){
			T90A.SetActive (true);
		}
		else if(PlayerPrefs.GetInt("TankSelect")==4){
			Ozelet.SetActive (true);
		}
		else if(PlayerPrefs.GetInt("TankSelect")==1){
			Abraham.SetActive (true);
		}
	}
	
	
	void OnApplicationQuit () {
		// Save writes the stored values to disk before the app exits.
		PlayerPrefs.Save();
	}
}
