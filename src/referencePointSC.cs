/*
 * Keeps a tank's turret following the aim object and can bring the hull round to a saved heading.
 * Each LateUpdate turns the turret toward lookAtTarget, then keeps only its yaw and takes pitch
 * and roll from the body. saveTurretTrans stores the turret's rotation in this object. After
 * slerpTurretTrans sets aligning, the hull turns toward that stored rotation until turret and hull
 * yaw differ by less than 1 degree.
 */
using UnityEngine;

public class referencePointSC : MonoBehaviour {
public GameObject turret_Tank;
public GameObject majorMain_Tank;
public GameObject mainBody_Tank;
public GameObject saveTrans;
public GameObject lookAtTarget;
public float lookTimeSlerp;
public float smoothSlerp;
public Rect disGuiText;

private float angleDifference;
private bool aligning;

void LateUpdate(){
	if(aligning){
		// contSlerpTurret repeats these three steps, so while aligning each runs twice per frame.
		// The hull turns at up to smoothSlerp degrees per second and the turret at 1.
		majorMain_Tank.transform.localRotation = Quaternion.RotateTowards(majorMain_Tank.transform.localRotation, transform.rotation, Time.deltaTime*smoothSlerp);
	turret_Tank.transform.rotation = Quaternion.RotateTowards(turret_Tank.transform.rotation, lookAtTarget.transform.rotation, Time.deltaTime*1);
	turret_Tank.transform.localRotation = Quaternion.Euler(transform.localRotation.eulerAngles.x, turret_Tank.transform.localRotation.eulerAngles.y,mainBody_Tank.transform.localRotation.eulerAngles.z);
	}
// Signed yaw difference in -180..180, folded to 0..180 by the sign product: 350 and 10 give 20.
angleDifference= Mathf.DeltaAngle(turret_Tank.transform.rotation.eulerAngles.y, majorMain_Tank.transform.rotation.eulerAngles.y);
angleDifference= Mathf.Sign(angleDifference)* angleDifference;

if(aligning){
	contSlerpTurret();
	}
	
	// The test uses the difference measured before this frame's contSlerpTurret step.
	if(angleDifference<1)aligning=false;
// At most smoothSlerp*2 degrees per second: 30 at 60 fps gives 1° per frame.
turret_Tank.transform.rotation = Quaternion.RotateTowards(turret_Tank.transform.rotation, lookAtTarget.transform.rotation, Time.deltaTime*smoothSlerp*2);
// Pitch and roll are replaced by the body's, so the turret only yaws relative to it.
turret_Tank.transform.localRotation = Quaternion.Euler(mainBody_Tank.transform.localRotation.eulerAngles.x, turret_Tank.transform.localRotation.eulerAngles.y,mainBody_Tank.transform.localRotation.eulerAngles.z);
	
}

void saveTurretTrans(){
transform.rotation = turret_Tank.transform.rotation;
turret_Tank.transform.position= majorMain_Tank.transform.position;

	}
	void saveTurretAling(){
	
	}
void slerpTurretTrans(){
aligning=true;

	}
	void contSlerpTurret(){
			majorMain_Tank.transform.localRotation = Quaternion.RotateTowards(majorMain_Tank.transform.localRotation, transform.rotation, Time.deltaTime*smoothSlerp);
		turret_Tank.transform.rotation = Quaternion.RotateTowards(turret_Tank.transform.rotation, lookAtTarget.transform.rotation, Time.deltaTime*1);
		turret_Tank.transform.localRotation = Quaternion.Euler(transform.localRotation.eulerAngles.x, turret_Tank.transform.localRotation.eulerAngles.y,mainBody_Tank.transform.localRotation.eulerAngles.z);
		
	}
}
