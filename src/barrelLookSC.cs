/*
 * Tilts the barrel about its local X axis to match the current target range, which it reads from
 * the player or the enemy aiming script.
 */
using UnityEngine;

public class barrelLookSC : MonoBehaviour {
	public GameObject lookForRange;
	public GameObject lookForRangeEnemy;
	public GameObject controler;
	
	public float range;
	public float maxRange;
	public float bAngle;
	
	
	public Vector2 myAxel;
	public float smoothSlerp = 70f;  // how smooth swiveling over the Y axis
	// Use this for initialization
	void Start () {
		
	}
	
	void LateUpdate(){
		
		if(controler.GetComponentInChildren<controlAddSequence>().playAsEnemy){
			range = lookForRangeEnemy.GetComponentInChildren<enemyLookAtTarget>().rangeFinder;
			maxRange = lookForRangeEnemy.GetComponentInChildren<enemyLookAtTarget>().tankMissilRange;
		}
		else{
			range = lookForRange.GetComponentInChildren<lookAtTarget>().rangeFinder;
			maxRange = lookForRange.GetComponentInChildren<lookAtTarget>().tankMissilRange;
		}
		// Example: range 40 and maxRange 100 give 20, which is clamped to myAxel.x..myAxel.y and
		// then negated to -20 degrees.
		bAngle = -Mathf.Clamp(range/maxRange *50,myAxel.x, myAxel.y);
		// Turns at most deltaTime*smoothSlerp degrees per frame, 1.4 degrees at 70 and 0.02 s.
		transform.localRotation = Quaternion.RotateTowards(transform.localRotation,Quaternion.Euler( bAngle,0,0 ),Time.deltaTime *smoothSlerp);
	}
	
}
