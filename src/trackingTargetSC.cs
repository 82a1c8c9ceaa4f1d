/*
 * Flies a missile, holding its forward speed near targetVelocity with thrusters, and ties player
 * shots to shared PlayerPrefs state. Start records "newMis" as this missile's shot number; a
 * camera missile also raises "fireMis" and brightens the light. Update drops the onboard camera
 * and joystick once a newer shot exists, feeds the fuel bar for the newest steered missile, and
 * turns non-steered ones toward aim. missileDestroySC calls explode on timeout; explode and a
 * trigger hit both spawn a shockwave and destroy the missile.
 */
using UnityEngine;

public class trackingTargetSC : MonoBehaviour {
public float mySpeed;
public bool misTypeCamera;
public bool misTypeControle;
UISlider rocketFuel;
public bool misTypeEnemy;
public enableComponentSC rockUiSLider;
public GameObject targetMajor;
public missileDestroySC missDestroySC;
public Vector3 v3Velocity;
public GameObject SphereShockWave;
public GameObject explosion;
public GameObject cameraOnBoard;
public  EasyJoystick joyStickControle ;
public Vector3 aim;
public int isNewMis;
public float targetVelocity =50f;
public float mainThrust = 10.0F;
public float activeDestroyTime = 0.5f;
public float sideThrust = 10.0F;
public GameObject targetToFollow;
public int myMissileType;
public GameObject rockFuelPreFab;
UIFollowTarget missHud;

public void  explode (){
		// Only the newest player type 1 missile restores the light and clears "fireMis", so an
		// older missile ending does not take the view from a newer one.
		if( misTypeEnemy ==false && isNewMis== PlayerPrefs.GetInt("newMis") &&myMissileType==1 ){
		GameObject.FindGameObjectWithTag("dirLight").light.intensity =PlayerPrefs.GetFloat("lightIntensity");
		PlayerPrefs.SetInt("fireMis",0);
		}
   GameObject SphereWave = Instantiate(SphereShockWave,transform.position,Quaternion.identity) as GameObject;
   			// Types 1 and 2 give the large shockwave; type 3 and any other value give the small
   			// one.
   			if(myMissileType==1 || myMissileType==2){
   				SphereWave.GetComponent<ShockWaveDestroySc>().smallExplodion =false;
   			}else{
   				SphereWave.GetComponent<ShockWaveDestroySc>().smallExplodion =true;
   			}
   	
   
	// rockUiSLider is assigned in Start under this same condition, so it is set whenever it is
	// used here.
	if(misTypeEnemy==false && misTypeControle== true){
	rockUiSLider.disableFuelBar();
	
			}
    Destroy(gameObject);
	Debug.Log("MissileExplode:"+myMissileType);
    }
    
/// <summary>
/// A trigger hit does the same work as explode.
/// </summary>
void OnTriggerEnter (Collider other){
		if(misTypeEnemy==false && isNewMis== PlayerPrefs.GetInt("newMis") &&myMissileType==1 ){
		GameObject.FindGameObjectWithTag("dirLight").light.intensity =PlayerPrefs.GetFloat("lightIntensity");
		PlayerPrefs.SetInt("fireMis",0);
		}
   GameObject SphereWave = Instantiate(SphereShockWave,transform.position,Quaternion.identity) as GameObject;
   			if(myMissileType==1 || myMissileType==2){
   				SphereWave.GetComponent<ShockWaveDestroySc>().smallExplodion =false;
   			}else{
   				SphereWave.GetComponent<ShockWaveDestroySc>().smallExplodion =true;
   			}
   	
   
	if(misTypeEnemy==false && misTypeControle== true){
	rockUiSLider.disableFuelBar();
	
			}
    Destroy(gameObject);
	Debug.Log("MissileExplode:"+myMissileType);
    }

void Start(){
	if(misTypeEnemy == false){
			isNewMis=PlayerPrefs.GetInt("newMis");
		if(misTypeCamera){
			PlayerPrefs.SetInt("fireMis", 1);
			
		cameraOnBoard.SetActive(true);
			// The 1.2 factor brightens the scene while the onboard camera is in use; the end of a
			// newest type 1 missile restores the stored intensity.
			GameObject.FindGameObjectWithTag("dirLight").light.intensity =PlayerPrefs.GetFloat("lightIntensity") *1.2f;
		}else{	PlayerPrefs.SetInt("fireMis", 0);
		cameraOnBoard.SetActive(false);
		}
		if(misTypeControle){
			joyStickControle.enabled=true;
			// Steered missiles share the single fuel bar found by the "rockFuel" tag.
			rockUiSLider = GameObject.FindGameObjectWithTag("rockFuel").GetComponentInChildren<enableComponentSC>();
			 rockUiSLider.enableFuelBar();
		}else if(myMissileType!=3){joyStickControle.enabled=false;
																Debug.Log("myMissileType!=3");}
	
	}
	
}
float flightTime;

void Update () {
	if(misTypeEnemy == false ){
		
		// Once a newer shot raises "newMis", this missile loses its camera and joystick and flies
		// on.
		if(isNewMis != PlayerPrefs.GetInt("newMis")){ 
		cameraOnBoard.SetActive(false);
		joyStickControle.enabled=false;
			misTypeCamera =false;
			
		}
		
		if(misTypeControle){
			flightTime += Time.deltaTime;
			// Only the newest shot drives the shared fuel bar.
			if(isNewMis == PlayerPrefs.GetInt("newMis")){
			rockUiSLider.enableFuelBars();
			// The fuel bar shows the remaining fraction of life: destroyTime 4 and flightTime 1 give
			// 0.75.
			rockUiSLider.GetComponentInChildren<UISlider>().value = (missDestroySC.destroyTime-flightTime)/missDestroySC.destroyTime;
			}
			
			}else if(myMissileType!=3){
			joyStickControle.enabled=false;
																Debug.Log("myMissileType!=3");}
		
		if(misTypeControle==false){
			// Only missiles without misTypeControle are turned toward aim here.
			rigidbody.transform.LookAt(aim);
		}
		
		
		
		}else if(misTypeEnemy == true){
	
		rigidbody.transform.LookAt(aim);
	
		}
	
	
	
	
v3Velocity = transform.InverseTransformDirection(rigidbody.velocity);
// Speed in the local XZ plane, ignoring vertical speed: x 3 and z 4 give 5.
mySpeed = new Vector2(v3Velocity.x, v3Velocity.z ).sqrMagnitude;

mySpeed = Mathf.Sqrt(mySpeed);
	// local velocity
	

	if (v3Velocity.z >  targetVelocity+1)
    rigidbody.AddRelativeForce(-Vector3.forward * mainThrust);
	if (v3Velocity.z < targetVelocity-1)
    rigidbody.AddRelativeForce(Vector3.forward * mainThrust);
		if (v3Velocity.x > 1)
    rigidbody.AddRelativeForce(Vector3.left * sideThrust);
	if (v3Velocity.x < -1)
    rigidbody.AddRelativeForce(Vector3.right * sideThrust);
	if (v3Velocity.y> 1)
    rigidbody.AddRelativeForce(Vector3.down * sideThrust);
	if (v3Velocity.y < -1)
    rigidbody.AddRelativeForce(Vector3.up * sideThrust);

}
	
}
