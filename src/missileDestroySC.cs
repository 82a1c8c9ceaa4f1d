/*
 * Times a missile's life: after activeTrackTime it enables tracking, then after the rest of
 * destroyTime it explodes the missile if tracking is still on and destroys the object.
 */
using UnityEngine;
using System.Collections;

public class missileDestroySC : MonoBehaviour {
public float destroyTime;
public float activeTrackTime ;
public trackingTargetSC trackingObj;
UIFollowTarget missHud;

void Awake(){
}
void Start(){

// Keeps total life at destroyTime: 5 and 1 give waits of 1 s then 4 s. trackingTargetSC reads this
// reduced value for its fuel bar.
destroyTime = destroyTime- activeTrackTime;
StartCoroutine(activateTracking());
}
public void destMissHud(){
}
IEnumerator activateTracking(){
yield return new WaitForSeconds(activeTrackTime);
trackingObj.enabled =true;

yield return new WaitForSeconds(destroyTime);
	if(trackingObj.enabled){
trackingObj.explode();}
	Destroy(gameObject);
	}//End IEnumerator

}
