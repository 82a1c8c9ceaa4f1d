/*
 * Runs an AI tank that roams and fires at the player. Start picks the player's Major_Body as the
 * target, and each Update steers the tank toward a random point around its start position,
 * re-rolled on a jittered timer. The turret and an aim point look at the target, and a forward
 * raycast from that aim point decides where each shot lands. A second jittered timer chooses
 * between the homing missile in fireMissle2 and rate-limited cannon rounds from cannonEnemy. Each
 * fire method drops a marker at the hit, moves lastAim there and spends one round when its ammo
 * count is above zero.
 */
using UnityEngine;

public class enemyLookAtTarget : MonoBehaviour {

	public bool playAsEnemy=true;
	public bool activeMOVE;
	public bool fireCannon; 
	public float rotateSense=3f;
	public Vector2 shootEnemyRange=new Vector2(5f,10f);
	public GameObject turret_Tank;
	public GameObject MajorMain_Tank;
	public GameObject mainBody_Tank;
	public GameObject barrelPointZero;
	public GameObject cameraPointZero;
	public GameObject aimTex;
	public GameObject lastAim;
	public float missileForce;
	public GameObject fireFog;
	public Rigidbody missileType1;
	public Rigidbody missileType2;
	public Rigidbody missileType3;
	public int countType1; 
	public int countType2; 
	public int countType3; 
	private float lastshot;
	public Transform target;
	private int swipeTouch;
	private Vector3 shootPoint;
	public RaycastHit hit;
	public int rangeFinder;
	public int tankMissilRange=1000;
	public Vector3 fwd;
	public bool delta;
	public float yDis;
	public float xDis;
	public Rect disGuiText;
	public GameObject targetPlayer;
	public GameObject[] tempPlayerS;
	private controlAddSequence[] temp2;
	private bool temp;
	public float enemyShootTime;
	public Vector2 enemtArea=new Vector2(200f,200f);
	public float shakeTIME=3f;
	/// <summary>
	/// Starts at 3, so the first roam point is drawn once Time.time passes about 3 +
	/// enemyShootTime. Until then finalPos is zero and the tank heads for local x 0, z 0.
	/// </summary>
	private float lastRoamTime=3f;
	public float speed=500;
	/// <summary>
	/// Local start position of the tank body; roam points are drawn around its x and z.
	/// </summary>
	private Vector3 initialPos;
	private Vector3 finalPos;
	public float rotateSpeed;
	public AudioSource connonExplosion;
	public AudioSource bulletExplosion;

	public bool fire1;
	public bool fire2;
	public bool fire3;
	public float firePerMin;
	public float lastTime;

	void Start () 
	{
		tempPlayerS = GameObject.FindGameObjectsWithTag("Control");
		foreach(GameObject tank in tempPlayerS)
		{
			// Any non-enemy controller's body becomes the target; with several, the last one in
			// the search order wins.
			if(!tank.GetComponentInChildren<controlAddSequence>().playAsEnemy)
			{
				targetPlayer=tank.GetComponentInChildren<controlAddSequence>().Major_Body;			
			}
			Debug.Log("FOUND");
		}
		initialPos=MajorMain_Tank.transform.localPosition;
	}
	void Update () 
	{
		// finalPos is set from a Vector2, so its y holds the world-plane z, which is why finalPos.y
		// sits in the z slot here.
		Vector3 targetDir = new Vector3(finalPos.x,MajorMain_Tank.transform.localPosition.y,finalPos.y) - MajorMain_Tank.transform.localPosition;
		// RotateTowards turns forward by at most rotateSpeed radians per second and, with a zero
		// magnitude step, keeps its length.
		float step=rotateSpeed*Time.deltaTime;
		Vector3 newDir=Vector3.RotateTowards(
		MajorMain_Tank.transform.forward,targetDir,step,0f);
		MajorMain_Tank.transform.localRotation=Quaternion.LookRotation(newDir);
		MajorMain_Tank.transform.localPosition=Vector3.Lerp(MajorMain_Tank.transform.localPosition,
		new Vector3(finalPos.x,MajorMain_Tank.transform.localPosition.y,finalPos.y) , shakeTIME * Time.deltaTime);
		
		// Re-rolls the roam point every enemyShootTime seconds, give or take half a second drawn
		// anew each frame. Example: initialPos x 10, z 20 with enemtArea (200, 200) yields x in
		// -190..210 and z in -180..220.
		if(Time.time - lastRoamTime > enemyShootTime+Random.Range(-0.5f,0.5f))
	    {
	        lastRoamTime = Time.time;
	        // Rate = distance/speed, so 250 units at speed 500 gives 0.5 per second; distance is
	        // measured to the roam point on the ground plane, as the tank heads for it above.
	        shakeTIME = Vector3.Magnitude(MajorMain_Tank.transform.localPosition-new Vector3(finalPos.x,MajorMain_Tank.transform.localPosition.y,finalPos.y))/speed;
	        // The Vector2's y holds the ground-plane z, so its base is initialPos.z.
	        finalPos = new Vector2( initialPos.x + Random.Range(-enemtArea.x,enemtArea.x) , initialPos.z + Random.Range(-enemtArea.y,enemtArea.y));
	    }

		fwd = cameraPointZero.transform.TransformDirection(Vector3.forward);
		// A hit refreshes rangeFinder with the whole-unit distance, and a miss leaves the last
		// value in place.
		if(Physics.Raycast(cameraPointZero.transform.position, fwd, out hit, tankMissilRange ) )
		{
			rangeFinder = (int)hit.distance;
		}
		else
		{
			Debug.Log("OUT OF RANGE :" + tankMissilRange );
		}
		
		// This object follows the tank body's position and the turret's rotation. The aim point is
		// then placed yDis up and xDis forward in its parent's space, and both it and the turret
		// are pointed at the player, so the raycasts below run toward the target.
		transform.position = MajorMain_Tank.transform.position;
		transform.rotation = turret_Tank.transform.rotation;
		cameraPointZero.transform.localPosition = new Vector3(0,yDis,xDis);
		cameraPointZero.transform.LookAt(targetPlayer.transform);
		turret_Tank.transform.LookAt(targetPlayer.transform);
		// The threshold adds a fresh 5..10 second draw each frame. With the default range,
		// enemyShootTime 2 and the last shot at 0, a missile goes out once Time.time passes
		// somewhere between 7 and 12. Frames that fire here skip the cannon, and every other frame
		// tries cannonEnemy while fire3 is set.
		if(Time.time> enemyShootTime+lastshot+Random.Range(shootEnemyRange.x,shootEnemyRange.y))
		{
			lastshot=Time.time;
			if(fire2==true)
			{
				fireMissle2();
			}
		}
		else
		{
			if(fire3)
			{
				cannonEnemy();
			}
		}
	}

	public void fireMissle1()
	{	
		// fire1 is cleared whenever this runs, even without a hit or ammo.
		fire1=false;
		fwd = cameraPointZero.transform.TransformDirection(Vector3.forward);
		shootPoint = cameraPointZero.transform.position;
		Debug.DrawRay(shootPoint, fwd*tankMissilRange , Color.red);
			
		if(Physics.Raycast(shootPoint, fwd, out hit, tankMissilRange ) )
		{
			// The marker's -Z axis is turned along the surface normal, and it is spawned even when
			// the ammo count is empty.
			Instantiate(aimTex,hit.point,Quaternion.FromToRotation(Vector3.back,hit.normal) );
			lastAim.transform.position=hit.point;
			if(countType1>0)
			{
				Rigidbody missile = Instantiate(missileType1,barrelPointZero.transform.position,barrelPointZero.transform.rotation) as Rigidbody;
				missile.AddForce(barrelPointZero.transform.forward * missileForce);
				missile.GetComponent<trackingTargetSC>().targetMajor=lastAim;
				missile.GetComponent<trackingTargetSC>().aim=lastAim.transform.position;
				missile.GetComponent<trackingTargetSC>().misTypeEnemy=true;
				missile.GetComponent<trackingTargetSC>().misTypeCamera=false;
				missile.GetComponent<trackingTargetSC>().misTypeControle=false;
				missile.GetComponent<trackingTargetSC>().myMissileType=2;
				connonExplosion.Play();
				countType1-=1;
				Instantiate (fireFog,barrelPointZero.transform.position,barrelPointZero.transform.rotation);
			}
		}
	}

	public void fireMissle2()
	{
		fwd = cameraPointZero.transform.TransformDirection(Vector3.forward);
		shootPoint = cameraPointZero.transform.position;
		Debug.DrawRay(shootPoint, fwd*tankMissilRange , Color.red);
		if(Physics.Raycast(shootPoint, fwd, out hit, tankMissilRange ) )
		{
			Instantiate(aimTex,hit.point,Quaternion.FromToRotation(Vector3.back,hit.normal) );
			lastAim.transform.position=hit.point;
			if(countType2>0)
			{
				Rigidbody missile = Instantiate(missileType2,barrelPointZero.transform.position,barrelPointZero.transform.rotation) as Rigidbody;
				missile.AddForce(barrelPointZero.transform.forward * missileForce);
				missile.GetComponent<trackingTargetSC>().targetMajor=lastAim;
				missile.GetComponent<trackingTargetSC>().aim=lastAim.transform.position;
				missile.GetComponent<trackingTargetSC>().misTypeEnemy=true;
				missile.GetComponent<trackingTargetSC>().misTypeCamera=false;
				missile.GetComponent<trackingTargetSC>().misTypeControle=false;
				missile.GetComponent<trackingTargetSC>().myMissileType=2;
				// A spin about the missile's own forward axis, scaled by its mass.
				missile.rigidbody.AddRelativeTorque(0,0, -missile.rigidbody.mass * 1000);
				connonExplosion.Play();
				countType2-=1;
				Instantiate (fireFog,barrelPointZero.transform.position,barrelPointZero.transform.rotation);
			}
		}
	}

	public void fireMissle3()
	{	
		// Clearing fire3 also stops Update from calling cannonEnemy until it is set again.
		fire3=false;
		fwd = cameraPointZero.transform.TransformDirection(Vector3.forward);
		shootPoint = cameraPointZero.transform.position;
		Debug.DrawRay(shootPoint, fwd*tankMissilRange , Color.red);
			
		if(Physics.Raycast(shootPoint, fwd, out hit, tankMissilRange ) )
		{
			Instantiate(aimTex,hit.point,Quaternion.FromToRotation(Vector3.back,hit.normal) );
			lastAim.transform.position=hit.point;
			if(countType3>0)
			{
				Rigidbody missile = Instantiate(missileType3,barrelPointZero.transform.position,barrelPointZero.transform.rotation) as Rigidbody;
				missile.AddForce(barrelPointZero.transform.forward * missileForce);
				missile.GetComponent<trackingTargetSC>().targetMajor=lastAim;
				missile.GetComponent<trackingTargetSC>().aim=lastAim.transform.position;
				missile.GetComponent<trackingTargetSC>().misTypeEnemy=true;
				missile.GetComponent<trackingTargetSC>().myMissileType=3;
				missile.rigidbody.AddRelativeTorque(0,0, -missile.rigidbody.mass * 1000);
				bulletExplosion.Play();
				countType3-=1;
			}
		}
	}
	public void cannonEnemy()
	{	
		// Rate limit: with firePerMin 1.5, a round may leave every 1.3 to 1.7 seconds, with the
		// jitter drawn on each call.
		if(Time.time-lastTime>=firePerMin+Random.Range(-0.2f,0.2f))
		{
			lastTime=Time.time;
			fwd = cameraPointZero.transform.TransformDirection(Vector3.forward);
			shootPoint = cameraPointZero.transform.position;
			Debug.DrawRay(shootPoint, fwd*tankMissilRange , Color.red);
				
			if(Physics.Raycast(shootPoint, fwd, out hit, tankMissilRange ) )
			{
				Instantiate(aimTex,hit.point,Quaternion.FromToRotation(Vector3.back,hit.normal) );
				lastAim.transform.position=hit.point;
				if(countType3>0)
				{
					Rigidbody missile = Instantiate(missileType3,barrelPointZero.transform.position,barrelPointZero.transform.rotation) as Rigidbody;
					missile.AddForce(barrelPointZero.transform.forward * missileForce);
					missile.GetComponent<trackingTargetSC>().targetMajor=lastAim;
					missile.GetComponent<trackingTargetSC>().aim=lastAim.transform.position;
					missile.GetComponent<trackingTargetSC>().misTypeEnemy=true;
					missile.GetComponent<trackingTargetSC>().myMissileType=3;
					missile.rigidbody.AddRelativeTorque(0,0, -missile.rigidbody.mass * 1000);
					bulletExplosion.Play();
					countType3-=1;
				}
			}
		}
	}
}
