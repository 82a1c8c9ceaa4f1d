/*
 * Tracks tank health in two modes, chosen from controlAdd.playAsEnemy. For the player, health
 * lives in PlayerPrefs curHealth, which is reset to 100 at start, and hits show on the HUD and the
 * bar; reaching zero writes GameStatus Over for the level script. For an enemy, health is a local
 * field, hits add score to curScore, and at zero the tank is hidden behind a large shock-wave
 * explosion.
 */
using UnityEngine;
using System.Collections;

public class healthManagerSC : MonoBehaviour {
	public int curHealth;
	public int lastHealth;
	public int addHealth;
	public GameObject myTank;
	public bool playAsEnemy;
	
	public controlAddSequence controlAdd;
	
	public UILabel displayHeatlh;
	
	public UISlider barHeatlh;
	
	private HUDText propHealth;
	private bool hitOnce;
	
	public HUDText propScore;
	public int[] rangeScore;
	private int nowScore;
	
	void OnTriggerEnter(Collider col){
		
		// Random.Range with ints excludes the upper bound, so a shock wave takes 15 to 19. Setting
		// hitOnce skips the later checks and blocks any hit for 0.5 s.
		if (col.gameObject.tag=="ShockWave" && hitOnce==false)
		{
			addMoreHealth(- Random.Range(15,20));
			hitOnce = true;
			
			if(playAsEnemy){
				// In enemy mode, rangeScore needs at least two entries.
				addScoreEnemys(Random.Range(0,rangeScore[1]/3));
			}
			
			
			StartCoroutine(resetHitOnce());
		}
		if (col.gameObject.tag=="missile2" && hitOnce==false)
		{
			addMoreHealth(- Random.Range(25,30));
			hitOnce = true;
			if(playAsEnemy){
				addScoreEnemys(Random.Range(rangeScore[0],rangeScore[1]));
			}
			StartCoroutine(resetHitOnce());
		}
		if (col.gameObject.tag=="missile1" && hitOnce==false)
		{
			addMoreHealth(- Random.Range(2,5));
			
			hitOnce = true;
			if(playAsEnemy){
				addScoreEnemys(Random.Range(0,rangeScore[0]/3));
			}
			StartCoroutine(resetHitOnce());
		}
	}
	public void addScoreEnemys(int score){
		propScore = GameObject.FindGameObjectWithTag("missHudTag").GetComponent<HUDText>();
		nowScore = score;
		propScore.Add(nowScore, Color.green, 1f);
		// The added score reaches levelControlSC through curScore, which it polls to award money.
		nowScore =PlayerPrefs.GetInt("curScore") + nowScore;
		PlayerPrefs.SetInt("curScore",nowScore);
	}
	
	void Start () {
		playAsEnemy = controlAdd.playAsEnemy;
		if(!playAsEnemy){
			hitOnce = false;
			PlayerPrefs.SetInt("curHealth",100);
			curHealth = PlayerPrefs.GetInt("curHealth");//100
			lastHealth = PlayerPrefs.GetInt("lastHealth");
			addHealth = PlayerPrefs.GetInt("addHealth");
			propHealth = GameObject.FindGameObjectWithTag("missHudTag").GetComponent<HUDText>();
			addMoreHealth(0);
			
		}
		else{
			hitOnce = false;
			curHealth = 100;//100
			lastHealth = 0;
			addHealth = 0;
			
		}
	}
	
	public void addMoreHealth(int tempHealth){
		if(!playAsEnemy){
			
			if(tempHealth<0){
				propHealth.Add("HP:"+tempHealth, Color.red, 1f);
			}
			else{
				propHealth.Add("HP:"+tempHealth, Color.green, 1f);
			}
			
			tempHealth =PlayerPrefs.GetInt("curHealth") + tempHealth;
			
			if (tempHealth > 100)
			{
				tempHealth = 100;
			}
			if (tempHealth < 0)
			{
				tempHealth = 0;
			}
			
			PlayerPrefs.SetInt("curHealth",tempHealth);
			// lastHealth is stored as 50 plus half the clamped health, so 60 gives 80.
			PlayerPrefs.SetInt("lastHealth",50+ PlayerPrefs.GetInt("curHealth")/2);
			//calc display bar
			barHeatlh.value = tempHealth/100f;
		}
		else{
			//if enemy system
			curHealth = curHealth +(4*(tempHealth));
		}
		
	}
	IEnumerator resetHitOnce(){
		yield return new WaitForSeconds(.5f);
		hitOnce = false;
	}
	// Update is called once per frame
	void Update () {
		if(!playAsEnemy){
			curHealth = PlayerPrefs.GetInt("curHealth");
			displayHeatlh.text = "Health:"+curHealth;
			PlayerPrefs.SetInt("lastScore",curHealth);
			//DEATH:STOP
			if (curHealth <= 0)
			{
				PlayerPrefs.SetInt("leadertUP",100);
				PlayerPrefs.SetString("GameStatus","Over");
				Debug.Log("END MISSION:HEALTH");
			}
		}
		else{
			if(curHealth<= 0){
				GameObject shockWave = Instantiate(GameObject.FindWithTag("ShockWave"),transform.position, Quaternion.identity)as GameObject;
				shockWave.GetComponent<ShockWaveDestroySc>().smallExplodion = false;
				myTank.SetActive(false);
				
			}
			
		}
	}
}
