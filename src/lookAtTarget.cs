/*
 * Aims a tank's sight from touch swipes, shows zoom and range readouts, and launches missiles
 * along the sight line. Each Update does four things: it copies the tank's position, measures
 * range by raycast from cameraPointZero, turns this object by the swiping finger plus a random
 * sway, and enables the scope camera only while PlayerPrefs "fireMis" is 0. fireInTheHole and
 * cannonShooter cast the same ray, move lastAim to the hit, and launch the first selected type
 * that has rounds left, setting up its trackingTargetSC before its Start runs. PlayerPrefs
 * "newMis" counts shots so each missile can tell whether it is the latest, and a type 1 missile's
 * Start raises "fireMis". Joystick events pick which finger steers.
 */
using UnityEngine;

public class lookAtTarget : MonoBehaviour {

public bool activeMOVE;
public bool playAsEnemy;
public GameObject turret_Tank;
public GameObject MajorMain_Tank;
public GameObject mainBody_Tank;
public GameObject barrelPointZero;
public GameObject cameraPointZero;
public GameObject myCamera;
public GameObject aimTex;
public GameObject lastAim;
public float missileForce;
public GameObject fireFog;
public float rotateSense = 3.0f;
public Rigidbody missileType1;
public Rigidbody missileType2;
public Rigidbody missileType3;
public int countType1;
public int countType2;
public int countType3;
public UILabel lableType1;
public UILabel lableType2;
public UILabel lableType3;
public UIToggle selectType1 ;
public UIToggle selectType2 ;
public UIToggle selectType3 ;

public float inacoracyA = 3.0f;
public float inacoracyB = 3.0f;
/// <summary>
/// Current sway rates, redrawn in Update within ±inacoracyA and ±inacoracyB; the sight turns by
/// them times rotateSense degrees per second.
/// </summary>
private float inacoracyAA = 3.0f;
private float inacoracyBB = 3.0f;
public float shakeTIME = 3.0f;

/// <summary>
/// Time.time of the last sway redraw.
/// </summary>
private float lastshot = 0.0f;
 public float zoomAngle;
 public UISlider zoomSlider;
 public UILabel zoomInfo;

/// <summary>
/// Used as the minimum gap in seconds between cannonShooter shots, compared against Time.time -
/// lastTime.
/// </summary>
public float firePerMin;
public float lastTime;

public Transform target;
/// <summary>
/// Index of the touch that steers: 0 normally, 1 while the joystick holds the first finger.
/// </summary>
private int swipeTouch;
private Vector3 shootPoint;
public RaycastHit hit;
public int rangeFinder;
public UISlider rangeSlider;
public UILabel rangeInfo;
public int tankMissilRange = 1000;
public Vector3 fwd;
public bool delta;
public float yDis;
public float xDis;
public Rect disGuiText;
public AudioSource connonExplosion;
public AudioSource bulletExplosion;

/// <summary>
/// Real time spent in the last Update, in tenths of a millisecond.
/// </summary>
public float timeElapsed;
private void Update ()
{
float timeInitial= Time.realtimeSinceStartup;
// While "fireMis" is 0 the scope camera is on; a type 1 missile sets it to 1 so its onboard camera
// takes over. Zoom: slider 0 gives 60° and "Zoom 1X", slider 0.5 gives 30° and "Zoom 31X", and
// slider 1 clamps to 10° and "Zoom 51X".
if (PlayerPrefs.GetInt("fireMis")==0){
	myCamera.camera.enabled = true;
	zoomAngle = Mathf.Clamp((1.0f-zoomSlider.value)*60, 10.0f, 60.0f);
	myCamera.camera.fieldOfView = zoomAngle;
	zoomInfo.text = "Zoom "+(61-zoomAngle)+"X";
}else{
	myCamera.camera.enabled = false;
}


fwd = cameraPointZero.transform.TransformDirection(Vector3.forward);
Debug.DrawRay(cameraPointZero.transform.position, fwd *tankMissilRange, Color.green);    
	// Range is the raycast distance up to tankMissilRange, and the slider holds it as a fraction:
	// 250 of 1000 gives 0.25. On a miss the slider keeps its last value and only the label
	// changes.
	if (Physics.Raycast (cameraPointZero.transform.position, fwd, out hit, tankMissilRange)) {
     rangeFinder =(int) hit.distance;
	rangeSlider.value = Mathf.Clamp((float)rangeFinder/tankMissilRange,0.0f, 1.0f);
	rangeInfo.text="Range:"+rangeFinder;
	} else {
  rangeInfo.text="Range:off";
	}
// Follows the tank's position but keeps its own rotation, so the sight turns independently of the
// hull.
transform.position = MajorMain_Tank.transform.position;
cameraPointZero.transform.localPosition = new Vector3(0,yDis,xDis);
		
		
		// This bound keeps GetTouch from being asked for a touch index that does not exist.
		if (Input.touchCount>swipeTouch){
		
		// swipeTouch is 1 while the joystick is held, so the swipe is read from the second finger,
		// once there is one.
		if(Input.GetTouch(swipeTouch).phase ==TouchPhase.Moved){
		Vector2 screenPosition =  Input.GetTouch(swipeTouch).position;
			 
		if(activeMOVE){
		if(screenPosition.x < Screen.width && screenPosition.y <Screen.height  ){
		
		Vector2 xAndy =  Input.GetTouch(swipeTouch).deltaPosition;
			 
		// Yaw is applied in world space so horizontal swipes turn about the vertical axis, and
		// pitch in local space. Sensitivity falls with range by the factor 1.1 - slider value: a
		// target at 500 of 1000 gives 0.6, one at full range gives 0.1.
		transform.Rotate(0.0f, xAndy.x* rotateSense *(1.1f-rangeSlider.value) * Time.deltaTime , 0.0f,Space.World);
		transform.Rotate(-xAndy.y* rotateSense *(1.1f-rangeSlider.value) * Time.deltaTime, 0.0f, 0.0f);
		}
	}
		}
	}
	
// Mathf.Lerp clamps its t to 1, so with shakeTIME at 1 or more the full sway rate applies every
// frame. The rates are redrawn about every shakeTIME/2 seconds, jittered by ±0.05 s; with
// shakeTIME 3 that is about every 1.5 s.
transform.Rotate (0.0f, Mathf.Lerp (0,   inacoracyAA*rotateSense*Time.deltaTime,   shakeTIME), 0.0f,Space.World);
transform.Rotate (-Mathf.Lerp (0,  inacoracyBB*rotateSense*Time.deltaTime,  shakeTIME), 0.0f, 0.0f) ;
	if (Time.time > shakeTIME/2 + lastshot + Random.Range(-0.05f, 0.05f))
	{
		lastshot = Time.time;
		inacoracyAA = Random.Range(-inacoracyA, inacoracyA);
		inacoracyBB = Random.Range(-inacoracyB, inacoracyB);
	}

float timeFinal= Time.realtimeSinceStartup;
timeElapsed = (timeFinal- timeInitial)*10000;
}
	//end update
	
private void OnGUI(){
}//end OnGUI

void Start(){

// Resets the shared shot counter and view flag so missiles from an earlier run don't count as
// current.
PlayerPrefs.SetInt("newMis", 0);
PlayerPrefs.SetInt("fireMis", 0);
loadMissle();
lableType1.text= ""+countType1;
lableType2.text= ""+countType2;
lableType3.text= ""+countType3;

}//End Start


/// <summary>
/// Clamps the stored round counts: type 1 to 0..10, type 2 to 0..20, type 3 to 0..1000. A stored 25
/// for type 1 becomes 10 in memory while PlayerPrefs keeps 25; only a negative count is written
/// back, as 0.
/// </summary>
public void loadMissle(){
//load countType1
countType1 = PlayerPrefs.GetInt("missleT1");
if(countType1 >10)
{	while(countType1>10){
	countType1 = countType1-10;}
	countType1 = 10;
}else if(countType1 < 0){
	countType1 = 0;
	PlayerPrefs.SetInt("missleT1", countType1);
}

//load countType2
countType2 = PlayerPrefs.GetInt("missleT2");
if(countType2 >20)
{	while(countType2>20){
	countType2 = countType2-20;}
	countType2 = 20;
}else if(countType2 < 0){
	countType2 = 0;
	PlayerPrefs.SetInt("missleT2", countType2);
}

//load countType3
countType3 = PlayerPrefs.GetInt("missleT3");
if(countType3 >1000)
{	while(countType3>1000){
	countType3 = countType3-1000;}
	countType3 = 1000;
}else if(countType3 < 0){
	countType3 = 0;
	PlayerPrefs.SetInt("missleT3", countType3);
}

}

/// <summary>
/// Fires only when the ray hits within tankMissilRange; on a miss nothing launches and a log line
/// is written. A hit leaves a decal facing the surface normal and moves lastAim there. The toggles
/// are checked in order 1, 2, 3, and the first selected type with rounds left fires; if none
/// qualifies, the shot only marks the point.
/// </summary>
public void fireInTheHole(){

fwd = cameraPointZero.transform.TransformDirection(Vector3.forward);
shootPoint = cameraPointZero.transform.position;
		Debug.DrawRay(shootPoint, fwd *tankMissilRange, Color.red);    
	if (Physics.Raycast (shootPoint, fwd, out hit, tankMissilRange)) {
	Instantiate(aimTex, hit.point, Quaternion.FromToRotation(Vector3.back, hit.normal));
	lastAim.transform.position= hit.point;
		
		// Type 1 is the steered camera missile. Its trackingTargetSC fields are set right after
		// Instantiate and read by its Start, which then raises "fireMis". "newMis" is raised first
		// so the missile records itself as the newest shot.
		if(selectType1.value && countType1>0){
			PlayerPrefs.SetInt("newMis", PlayerPrefs.GetInt("newMis")+1);
			PlayerPrefs.SetInt("MissleType",  1);
			PlayerPrefs.SetInt("fireMis", 0);
	// The stored count and the in-memory count are decremented separately, one each per shot.
	PlayerPrefs.SetInt("missleT1", PlayerPrefs.GetInt("missleT1")-1);
	Rigidbody trackingMissile  = (Rigidbody)Instantiate(missileType1, barrelPointZero.transform.position, barrelPointZero.transform.rotation);
	trackingMissile.AddForce(barrelPointZero.transform.forward * missileForce );
	trackingMissile.GetComponent<trackingTargetSC>().misTypeEnemy= false;
	trackingMissile.GetComponent<trackingTargetSC>().misTypeCamera= true;
	trackingMissile.GetComponent<trackingTargetSC>().misTypeControle= true;
	trackingMissile.GetComponent<trackingTargetSC>().targetVelocity = 200;
	trackingMissile.GetComponent<trackingTargetSC>().sideThrust = 1000.0F;
	trackingMissile.GetComponent<trackingTargetSC>().mainThrust = 500.0F;
	
	trackingMissile.GetComponent<trackingTargetSC>().myMissileType = 1;
	
			connonExplosion.Play();
			AndroidToast.ShowToastNotification("Swipe to control",1);
	
	countType1-= 1;
	lableType1.text= ""+countType1;
	Instantiate(fireFog, barrelPointZero.transform.position, barrelPointZero.transform.rotation);
		
		}else if(selectType2.value && countType2>0){
			PlayerPrefs.SetInt("newMis", PlayerPrefs.GetInt("newMis")+1);
			PlayerPrefs.SetInt("fireMis",  0);
	PlayerPrefs.SetInt("missleT2", PlayerPrefs.GetInt("missleT2")-1);
	Rigidbody trackingMissile  = (Rigidbody)Instantiate(missileType2, barrelPointZero.transform.position, barrelPointZero.transform.rotation);
	trackingMissile.AddForce(barrelPointZero.transform.forward * missileForce );
	
	trackingMissile.GetComponent<trackingTargetSC>().targetMajor = lastAim;
	trackingMissile.GetComponent<trackingTargetSC>().aim= lastAim.transform.position;
	trackingMissile.GetComponent<trackingTargetSC>().misTypeEnemy= false;
	trackingMissile.GetComponent<trackingTargetSC>().misTypeCamera= false;
	trackingMissile.GetComponent<trackingTargetSC>().misTypeControle= false;
	
	trackingMissile.GetComponent<trackingTargetSC>().targetToFollow = lastAim;
	trackingMissile.GetComponent<trackingTargetSC>().myMissileType = 2;
	trackingMissile.rigidbody.AddRelativeTorque(0,0,-trackingMissile.rigidbody.mass*1000);
	
			connonExplosion.Play();
	countType2-= 1;
	lableType2.text= ""+countType2;
	// Stopping first restarts the recoil clip from the beginning even if it is still playing.
	animation.Stop("RecoilcanCam");
	animation.Play("RecoilcanCam");
	Instantiate(fireFog, barrelPointZero.transform.position, barrelPointZero.transform.rotation);
		}else if(selectType3.value && countType3 >0 ){
			PlayerPrefs.SetInt("newMis", PlayerPrefs.GetInt("newMis")+1);
			PlayerPrefs.SetInt("fireMis",  0);
			PlayerPrefs.SetInt("missleT3", PlayerPrefs.GetInt("missleT3")-1);
			Rigidbody trackingMissile  = (Rigidbody)Instantiate(missileType3, barrelPointZero.transform.position, barrelPointZero.transform.rotation);
			trackingMissile.AddForce(barrelPointZero.transform.forward * missileForce );
			trackingMissile.GetComponent<trackingTargetSC>().targetMajor = lastAim;
			trackingMissile.GetComponent<trackingTargetSC>().aim= lastAim.transform.position;
			trackingMissile.GetComponent<trackingTargetSC>().misTypeEnemy= false;
			trackingMissile.GetComponent<trackingTargetSC>().myMissileType = 3;
			trackingMissile.rigidbody.AddRelativeTorque(0,0,-trackingMissile.rigidbody.mass*1000);
			
			bulletExplosion.Play();
			countType3-= 1;
			lableType3.text= ""+countType3;
		}
// The hull kick applies on every hit, whether or not a missile was launched.
MajorMain_Tank.rigidbody.AddRelativeTorque(turret_Tank.transform.right*3000);
	}else{
	Debug.Log("OUT OF RANGE :"+tankMissilRange);
	}
}//end fireintheHole
/// <summary>
/// Rapid fire for type 3 only, limited by firePerMin. lastTime is reset even when the ray misses,
/// so a miss still uses up the interval. Unlike fireInTheHole, this places no decal and gives no
/// hull kick.
/// </summary>
public void cannonShooter()
{
if(Time.time- lastTime >= firePerMin){
	lastTime = Time.time;
	fwd = cameraPointZero.transform.TransformDirection(Vector3.forward);
	shootPoint = cameraPointZero.transform.position;
		Debug.DrawRay(shootPoint, fwd *tankMissilRange, Color.red);    
	if (Physics.Raycast (shootPoint, fwd, out hit, tankMissilRange)) {
		
	lastAim.transform.position= hit.point;
	
	if(selectType3.value && countType3 >0){
			PlayerPrefs.SetInt("newMis", PlayerPrefs.GetInt("newMis")+1);
		
			PlayerPrefs.SetInt("fireMis", 0);
			PlayerPrefs.SetInt("missleT3", PlayerPrefs.GetInt("missleT3")-1);
			Rigidbody trackingMissile  = (Rigidbody)Instantiate(missileType3, barrelPointZero.transform.position, barrelPointZero.transform.rotation);
			trackingMissile.AddForce(barrelPointZero.transform.forward * missileForce );
			trackingMissile.GetComponent<trackingTargetSC>().targetMajor = lastAim;
			trackingMissile.GetComponent<trackingTargetSC>().aim= lastAim.transform.position;
			trackingMissile.GetComponent<trackingTargetSC>().misTypeEnemy= false;
			trackingMissile.GetComponent<trackingTargetSC>().myMissileType = 3;
			trackingMissile.rigidbody.AddRelativeTorque(0,0,-trackingMissile.rigidbody.mass*1000);
			
			bulletExplosion.Play();
			countType3-= 1;
			lableType3.text= ""+countType3;
		}
	}
	
	
}
}

/// <summary>
/// The joystick events are static, so unsubscribing in OnDisable stops them calling into a disabled
/// or destroyed component.
/// </summary>
void OnEnable(){
        //Linking Events
  EasyJoystick.On_JoystickTouchStart += On_JoystickTouchStart;
  EasyJoystick.On_JoystickTouchUp += On_JoystickTouchUp;
}

void OnDisable(){
  EasyJoystick.On_JoystickTouchStart -= On_JoystickTouchStart;
  EasyJoystick.On_JoystickTouchUp -= On_JoystickTouchUp;
}

/// <summary>
/// While the joystick is held, finger 0 belongs to it, so swipes come from touch index 1; on
/// release index 0 steers again. Both handlers set activeMOVE true.
/// </summary>
void On_JoystickTouchStart(MovingJoystick move){
activeMOVE = true;
	swipeTouch =1;
}
void On_JoystickTouchUp(MovingJoystick move){
activeMOVE = true;

	swipeTouch =0;
}




}
