/*
 * Scores a prop once when a "missile2"-tagged collider enters it: a random score is shown as
 * floating text and added to PlayerPrefs "curScore", and the prop is destroyed after
 * explosionTime.
 */
using UnityEngine;
using System.Collections;


public class propsExplosionSC : MonoBehaviour {
 public bool yesExplosionType;
public float explosionTime;
 public HUDText propScore;
private bool hitOnce;
public int[] rangeScore; 
private int nowScore;
	void Start () {
hitOnce = false;
	}
	
	void OnTriggerEnter(Collider col){
		if(col.gameObject.tag== "missile2" && hitOnce == false){
		Debug.Log("Colliding Body : "+col.gameObject.tag );
		propScore = GameObject.FindGameObjectWithTag("missHudTag").GetComponent<HUDText>();
		// Integer Random.Range excludes the maximum, so {10, 20} yields 10 to 19.
		nowScore = Random.Range(rangeScore[0], rangeScore[1]);
		
		propScore.Add (nowScore, Color.green, 1.0F);
			nowScore = PlayerPrefs.GetInt("curScore")+ nowScore;
			PlayerPrefs.SetInt("curScore",  nowScore);
			col.gameObject.collider.isTrigger =false;
		
			// Blocks scoring again while the destroy wait runs.
			hitOnce = true;
			StartCoroutine(destroyGameObject());
		}
	}
	IEnumerator destroyGameObject(){
		yield return new WaitForSeconds(explosionTime);
			Destroy(gameObject);
	}
}
