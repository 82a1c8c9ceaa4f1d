/*
 * Drives one shock-wave object: it destroys itself after destroyTime and grows each frame by
 * bloatSpeed unless it is the small variant. 0.15 s after start it spawns and fires a Detonator
 * explosion and plays its sound.
 */
using UnityEngine;
using System.Collections;

public class ShockWaveDestroySc : MonoBehaviour {
	public float destroyTime;
	public float activeTrackTime;
	public trackingTargetSC trackingObj;
	public float bloatSpeed;
	public GameObject explosion; //large explosion
	
	public bool smallExplodion;
	public GameObject explosionSmall; //small explosion
	private int myMissileType;
	private GameObject explo;
	public AudioSource smallExplodionSFX;
	public AudioSource largeExplodionSFX;
	
	// Use this for initialization
	void Start () {
		Destroy(gameObject,destroyTime);
		// Start runs after Instantiate returns, so a spawner can still set smallExplodion on the
		// new instance, as healthManagerSC does.
		if(smallExplodion){
			bloatSpeed = 0;
		}
		//yield for explosion sound
		StartCoroutine(explosionNow());
	}
	
	IEnumerator explosionNow () {
		yield return new WaitForSeconds(0.15f);
		if(smallExplodion){
			explo = Instantiate(explosionSmall,transform.position, Quaternion.identity)as GameObject;
			explo.GetComponent<DetonatorFireball>().on = false;
			explo.GetComponent<DetonatorSmoke>().on = false;
			explo.GetComponent<Detonator>().destroyTime = 0.1f;
			explo.GetComponent<Detonator>().size = 5f;
			smallExplodionSFX.Play();
		}
		else {
			explo = Instantiate(explosion,transform.position, Quaternion.identity)as GameObject;
			largeExplodionSFX.Play();
		}
		//Fire Miss
		if(PlayerPrefs.GetInt("fireMis")==1){
			explo.GetComponent<DetonatorFireball>().on = false;
			explo.GetComponent<DetonatorSmoke>().on = false;
			explo.GetComponent<Detonator>().destroyTime = 0.1f;
			explo.GetComponent<Detonator>().Explode();
		}
		else{
			explo.GetComponent<Detonator>().Explode();
		}
		
	}
	
	// Update is called once per frame
	void Update () {
		// Growth is added per frame, not per second, so the size reached depends on the frame
		// rate.
		gameObject.transform.localScale += new Vector3(bloatSpeed,bloatSpeed,bloatSpeed);
	}
}
