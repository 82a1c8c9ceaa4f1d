// Jobs 11-23: sight, ammunition, firing, missiles, shock waves, damage, props, HUD, enemy AI, barrel, turret.
using UnityEngine;
using Xunit;

/// <summary>
/// Drives the combat scenes end to end through the GameTest helpers. Each test stores starting
/// values with PlayerPrefs, starts a scene with a list of script steps (waits, presses, toggles,
/// slider moves, swipes), runs more steps, then checks objects found by name, HUD labels and
/// sliders, saved values and the logged output. Timings in the checks are game seconds added up
/// from the waits. Turned and WaitFor measure turning and wait for spawned clones.
/// </summary>
public class CombatTests : GameTest {
	/// <summary>About how many degrees the object's forward has turned from that direction.</summary>
	static float Turned(Vector3 from, string name) { return (Find(name).transform.forward - from).magnitude * Mathf.Rad2Deg; }

	/// <summary>
	/// Runs 0.02-second waits until the object exists, for at most 300 of them (6 seconds of game
	/// time), and gives null if it never appears.
	/// </summary>
	static GameObject WaitFor(string name) {
		for (int frame = 0; frame < 300 && Find(name) == null; frame++) Run("wait 0.02");
		return Find(name);
	}

	[Fact]
	public void SightZoomsRangesAndTurnsWithASwipeOnceTheJoystickIsTouched() {
		Start("CanyonMySceneLv1", "wait 0.1", "slider Zoom 0.5", "wait 0.02");
		Assert.Equal(30, Find("SightCamera").camera.fieldOfView);
		Assert.Equal("Zoom 31X", Label("ZoomInfo"));
		Assert.Equal("Range:52", Label("Range"));
		// The range bar shows range over 300: 52 / 300 is about 0.1733, compared to four decimal
		// places.
		Assert.Equal(52 / 300f, Get<UISlider>("RangeBar").value, 4);
		Vector3 aim = Find("Sight").transform.forward;
		Run("wait 0.5");
		// Turned is the chord between two unit forwards times Rad2Deg, which is close to degrees
		// for small turns. After half a second with no input, the sight has moved a little but
		// less than one degree.
		Assert.InRange(Turned(aim, "Sight"), 0.0001f, 1);
		aim = Find("Sight").transform.forward;
		Run("swipe 200 0");
		// A swipe before the joystick is held barely turns the sight.
		Assert.InRange(Turned(aim, "Sight"), 0, 1);
		Run("hold 1000 100", "wait 0.1", "swipe 200 0", "lift");
		Assert.DoesNotContain("Exception", output.ToString());
		// Holding at (1000, 100) and then swiping turns the sight by about 9 to 13 degrees from
		// the saved aim.
		Assert.InRange(Turned(aim, "Sight"), 9, 13);
		Run("swipe 200 0", "wait 0.02");
		// A second swipe adds about as much again. At 20 degrees the chord gives 2 sin 10° × 57.3
		// ≈ 19.9, so the range still reads in degrees.
		Assert.InRange(Turned(aim, "Sight"), 19, 25);
		Assert.Equal("Range:off", Label("Range"));
	}

	[Fact]
	public void AmmunitionLoadsCappedAndStoresNegativesAsZero() {
		PlayerPrefs.SetInt("missleT1", 25);
		PlayerPrefs.SetInt("missleT2", -3);
		PlayerPrefs.SetInt("missleT3", 1500);
		Start("CanyonMySceneLv1", "wait 0.1");
		// The stored 25 shows as 10 and 1500 as 1000, so types 1 and 3 have display caps; the
		// stored -3 shows as 0.
		Assert.Equal(new[] { "10", "0", "1000" }, new[] { Label("Ammo1"), Label("Ammo2"), Label("Ammo3") });
		// Only the negative count is rewritten in PlayerPrefs; values above the caps stay stored
		// as they were.
		Assert.Equal(new[] { 25, 0, 1500 }, new[] { PlayerPrefs.GetInt("missleT1"), PlayerPrefs.GetInt("missleT2"), PlayerPrefs.GetInt("missleT3") });
	}

	[Fact]
	public void FireLaunchesTheFirstSelectedTypeThatHasAmmunition() {
		PlayerPrefs.SetInt("missleT2", 5);
		PlayerPrefs.SetInt("missleT3", 5);
		Start("CanyonMySceneLv1", "wait 0.1");
		FireGuided();
		Assert.Equal("4", Label("Ammo2"));
		Assert.Equal(4, PlayerPrefs.GetInt("missleT2"));
		// The guided missile's aim is the LastAim position, which sits about 52.5 along z.
		Assert.Equal(Find("LastAim").transform.position, Get<trackingTargetSC>("Missile2(Clone)").aim);
		Assert.InRange(Find("LastAim").transform.position.z, 52.4f, 52.6f);
		Assert.True(Find("Sight").animation.IsPlaying("RecoilcanCam"));
		Assert.NotNull(Find("AimDecal(Clone)"));
		// With Type2 switched off and Type3 on, the same press spends a Type3 round (5 to 4) and
		// spawns a Shell tagged with missile type 3.
		Run("wait 0.5", "toggle Type2 off", "toggle Type3 on", "press Sight fireInTheHole");
		Assert.Equal("4", Label("Ammo3"));
		Assert.Equal(3, Get<trackingTargetSC>("Shell(Clone)").myMissileType);
	}

	[Fact]
	public void NothingFiresWithoutAmmunitionOrWhenTheRayMisses() {
		PlayerPrefs.SetInt("missleT2", 2);
		Start("CanyonMySceneLv1", "wait 0.1", "press Sight fireInTheHole");
		// Only Type2 holds ammunition here, and this press spawns neither a Type1 missile nor a
		// shell.
		Assert.Null(Find("Missile1(Clone)") ?? Find("Shell(Clone)"));
		Find("Sight").transform.rotation = Quaternion.Euler(0, 90, 0);
		FireGuided();
		// Turned 90 degrees away, the sight's ray misses within 300. The miss is logged, no
		// missile spawns, and the stored count stays at 2.
		Assert.Contains("OUT OF RANGE :300", output.ToString());
		Assert.Null(Find("Missile2(Clone)"));
		Assert.Equal(2, PlayerPrefs.GetInt("missleT2"));
	}

	[Fact]
	public void CannonFiresShellsAtMostOncePerFirePerMin() {
		PlayerPrefs.SetInt("missleT3", 5);
		Start("CanyonMySceneLv1", "wait 0.6", "press Sight cannonShooter", "press Sight cannonShooter");
		// Two presses in the same step spend only one shell (5 to 4).
		Assert.Equal("4", Label("Ammo3"));
		Run("wait 0.5", "press Sight cannonShooter");
		// Half a second later a press fires again (4 to 3), and the count is saved.
		Assert.Equal("3", Label("Ammo3"));
		Assert.Equal(3, PlayerPrefs.GetInt("missleT3"));
	}

	[Fact]
	public void GuidedMissileTracksAfterActiveTrackTimeAndExplodesOnContact() {
		PlayerPrefs.SetInt("missleT2", 1);
		Start("CanyonMySceneLv1", "wait 0.1");
		FireGuided();
		GameObject missile = Find("Missile2(Clone)");
		Run("wait 0.4");
		// Tracking is still off 0.4 seconds after launch and on by one second, when the missile
		// points within a degree of LastAim at a speed between 40 and 62.
		Assert.False(missile.GetComponent<trackingTargetSC>().enabled);
		Run("wait 0.6");
		Assert.True(missile.GetComponent<trackingTargetSC>().enabled);
		Assert.InRange(Quaternion.Angle(missile.transform.rotation, Quaternion.LookRotation(Find("LastAim").transform.position - missile.transform.position)), 0, 1);
		Assert.InRange(missile.rigidbody.velocity.magnitude, 40, 62);
		Assert.NotNull(WaitFor("ShockWave(Clone)"));
		// The implicit bool is false once the missile has been destroyed by its explosion.
		Assert.False(missile);
		Assert.Contains("MissileExplode:2", output.ToString());
	}

	[Fact]
	public void SteerableMissileOwnsTheViewUntilANewerShotAndItsEnd() {
		PlayerPrefs.SetInt("missleT1", 2);
		PlayerPrefs.SetFloat("lightIntensity", 1);
		Start("CanyonMySceneLv1", "wait 0.1", "press Sight fireInTheHole", "wait 0.6");
		Assert.Contains("Toast: Swipe to control", output.ToString());
		trackingTargetSC first = Get<trackingTargetSC>("Missile1(Clone)");
		Assert.True(first.cameraOnBoard.activeSelf);
		// The stored light intensity of 1 reads 1.2 while the steerable missile's camera is in
		// use.
		Assert.Equal(1.2f, Find("Light").light.intensity, 4);
		Assert.False(Find("SightCamera").camera.enabled);
		Assert.InRange(Get<UISlider>("FuelBar").value, 0.9f, 0.99f);
		Assert.Same(first.cameraOnBoard.camera, Get<UIFollowTarget>("SquareMarker").gameCamera);
		Assert.Same(Find("LastAim").transform, Get<UIFollowTarget>("SquareMarker").target);
		float fuel = Get<UISlider>("FuelBar").value;
		Run("press Sight fireInTheHole");
		foreach (GameObject prop in GameObject.FindGameObjectsWithTag("Props")) Object.Destroy(prop);
		Run("wait 0.02");
		// A newer shot takes the view away from the first missile: its camera and joystick are
		// off, and the fuel bar stops where it was.
		Assert.False(first.cameraOnBoard.activeSelf || first.joyStickControle.enabled);
		Assert.Equal(fuel, Get<UISlider>("FuelBar").value);
		Object.Destroy(first.gameObject);
		Run("wait 7");
		// Seven seconds after the first missile is destroyed, no missile or fuel bar is left. The
		// light, sight camera and square marker are back as before the shot.
		Assert.Null(Find("Missile1(Clone)") ?? Find("FuelBar"));
		Assert.Equal(1, Find("Light").light.intensity);
		Assert.True(Find("SightCamera").camera.enabled);
		Assert.Same(Find("SightCamera").camera, Get<UIFollowTarget>("SquareMarker").gameCamera);
	}

	[Fact]
	public void ShockWaveGrowsThenExplodesAndIsGone() {
		PlayerPrefs.SetInt("missleT2", 1);
		PlayerPrefs.SetInt("missleT3", 1);
		Start("CanyonMySceneLv1", "wait 0.1", "toggle Type1 off", "press Sight fireInTheHole");
		GameObject wave = WaitFor("ShockWave(Clone)");
		Run("wait 0.2");
		// The first wave, from the press with Type1 switched off, is still at scale 1 after 0.2
		// seconds and has logged a size 5 explosion without fireball or smoke.
		Assert.Equal(1, wave.transform.localScale.x);
		Assert.Contains("Explosion: size 5, fireball off, smoke off", output.ToString());
		Run("wait 1");
		FireGuided();
		wave = WaitFor("ShockWave(Clone)");
		float size = wave.transform.localScale.x;
		Run("wait 0.1");
		// The guided shot's wave grows 0.5 in 0.1 seconds, that is 5 per second, checked to three
		// decimals.
		Assert.Equal(size + 0.5f, wave.transform.localScale.x, 3);
		Assert.DoesNotContain("size 10", output.ToString());
		Run("wait 0.1");
		// Between 0.1 and 0.2 seconds after it is found, the second wave logs a size 10 explosion
		// with fireball and smoke, and it is gone 0.9 seconds after that.
		Assert.Contains("Explosion: size 10, fireball on, smoke on", output.ToString());
		Run("wait 0.9");
		Assert.False(wave);
	}

	[Fact]
	public void PlayerLosesHealthOncePerHalfSecondAndTheGameIsOverAtZero() {
		Start("CanyonMySceneLv1", "wait 0.1");
		Vector3 body = Find("Body").transform.position;
		Probe("missile2", body);
		Probe("ShockWave", body);
		Run("wait 0.02");
		int health = PlayerPrefs.GetInt("curHealth");
		// A missile and a shock wave at the body in the same step together take 25 to 29 points
		// from 100.
		Assert.InRange(health, 71, 75);
		Assert.Equal("Health:" + health, Label("Health"));
		// The bar is health / 100, compared exactly: for example health 73 gives 0.73, and the HUD
		// logs HP:-27.
		Assert.Equal(health / 100f, Get<UISlider>("HealthBar").value);
		Assert.Contains("HUD: HP:-" + (100 - health), output.ToString());
		Run("wait 0.6");
		Probe("missile1", body);
		Run("wait 0.02");
		// After 0.6 seconds a Type1 missile takes only 2 to 4 more points.
		Assert.InRange(PlayerPrefs.GetInt("curHealth"), health - 4, health - 2);
		Get<healthManagerSC>("Body").addMoreHealth(50);
		// Adding 50 caps health at 100.
		Assert.Equal(100, PlayerPrefs.GetInt("curHealth"));
		Get<healthManagerSC>("Body").addMoreHealth(-150);
		Run("wait 0.02");
		Assert.Equal("Health:0", Label("Health"));
		// Taking 150 drives health to 0, shown as Health:0, and saves GameStatus as Over.
		Assert.Equal("Over", PlayerPrefs.GetString("GameStatus"));
	}

	[Fact]
	public void EnemyTakesFourfoldDamageScoresForThePlayerAndIsGoneAtZero() {
		PlayerPrefs.SetInt("missleT2", 1);
		Start("CanyonMySceneLv3", "wait 0.2");
		FireGuided();
		Run("wait 0.5");
		GameObject enemy = Find("Enemy1 Body");
		enemy.transform.position = Find("Missile2(Clone)").transform.position;
		int score = PlayerPrefs.GetInt("curScore");
		Run("wait 0.3");
		// The enemy placed on the missile ends between -16 and 0 health, and its tank object is
		// gone.
		Assert.InRange(enemy.GetComponent<healthManagerSC>().curHealth, -16, 0);
		Assert.Null(Find("Enemy1 Tank"));
		score = PlayerPrefs.GetInt("curScore") - score;
		Assert.InRange(score, 10, 19);
		// The HUD logs the score gained from this kill, 10 to 19.
		Assert.Contains("HUD: " + score, output.ToString());
		Assert.Contains("Explosion: size 10, fireball on, smoke on", output.ToString());
	}

	[Fact]
	public void PropScoresOnlyItsFirstMissileHitAndIsDestroyedLater() {
		PlayerPrefs.SetInt("missleT2", 1);
		Start("CanyonMySceneLv1", "wait 0.1");
		FireGuided();
		WaitFor("ShockWave(Clone)");
		int score = PlayerPrefs.GetInt("curScore");
		Assert.InRange(score, 10, 19);
		// Here the HUD logs the whole saved score, which is 10 to 19 after the first prop hit.
		Assert.Contains("HUD: " + score, output.ToString());
		Probe("missile2", Find("Wall1").transform.position);
		Run("wait 0.02");
		// A second missile probe on the same prop adds nothing and leaves it standing; it is gone
		// one second later.
		Assert.Equal(score, PlayerPrefs.GetInt("curScore"));
		Assert.NotNull(Find("Wall1"));
		Run("wait 1");
		Assert.Null(Find("Wall1"));
	}

	[Fact]
	public void RoundIsOverWithin10SecondsOfTheLastProp() {
		Start("CanyonMySceneLv1", "wait 0.1");
		foreach (GameObject prop in GameObject.FindGameObjectsWithTag("Props")) Object.Destroy(prop);
		Run("wait 5");
		Assert.Equal("", PlayerPrefs.GetString("GameStatus"));
		Run("wait 5");
		// With every prop destroyed, the status is still empty after 5 seconds and Over by 10
		// seconds, when the circle marker is switched off.
		Assert.Equal("Over", PlayerPrefs.GetString("GameStatus"));
		Assert.False(Get<UIFollowTarget>("CircleMarker").enabled);
	}

	[Fact]
	public void EnemyRoamsAroundItsStartAimsAtThePlayerAndFires() {
		Start("MenuAll1", "wait 6", "load CanyonMySceneLv3", "wait 0.08");
		enemyLookAtTarget enemy = Get<enemyLookAtTarget>("Enemy1 Sight");
		enemy.fire2 = enemy.fire3 = false;
		Run("wait 0.2");
		// With the enemy's guns held off, its range finder reads 150 to 170 and its barrel angle
		// is -5.
		Assert.InRange(enemy.rangeFinder, 150, 170);
		Assert.Equal(-5, Get<barrelLookSC>("Enemy1 Barrel").bAngle);
		enemy.fire2 = enemy.fire3 = true;
		Run("wait 10");
		Vector3 start = Find("Enemy1 Body").transform.localPosition;
		// After 10 seconds the enemy body has stayed within 20 of x = 0 and between 40 and 80
		// along z.
		Assert.InRange(start.x, -20, 20);
		Assert.InRange(start.z, 40, 80);
		Vector3 turret = Find("Enemy1 Turret").transform.forward, toPlayer = Find("Body").transform.position - Find("Enemy1 Turret").transform.position;
		// Both directions are flattened to y = 0 before LookRotation, so only the turret's yaw
		// toward the player is compared, within 3 degrees.
		Assert.InRange(Quaternion.Angle(Quaternion.LookRotation(new Vector3(turret.x, 0, turret.z)), Quaternion.LookRotation(new Vector3(toPlayer.x, 0, toPlayer.z))), 0, 3);
		Assert.True(enemy.countType2 < 3 && enemy.countType3 < 20);
	}

	[Fact]
	public void BarrelPitchFollowsRangeWithinMyAxel() {
		Start("CanyonMySceneLv1", "wait 0.1");
		barrelLookSC barrel = Get<barrelLookSC>("Barrel");
		barrel.myAxel = new Vector2(0, 20);
		Run("wait 1");
		// The barrel angle is range / 300 × 50, negated: 52 / 300 × 50 ≈ 8.667, so -8.667, which
		// lies within the axle's 20.
		Assert.Equal(-52 / 300f * 50, barrel.bAngle, 3);
		// eulerAngles wraps into 0..360, so a pitch of -8.667 reads 351.333.
		Assert.Equal(360 - 52 / 300f * 50, Find("Barrel").transform.localRotation.eulerAngles.x, 1);
		barrel.myAxel = new Vector2(0, 5);
		Run("wait 1");
		// Narrowing the axle to 5 clamps the pitch to -5, which reads 355.
		Assert.Equal(355, Find("Barrel").transform.localRotation.eulerAngles.x, 1);
	}

	[Fact]
	public void TurretFollowsTheSightsYawAndTheBodyAlignsWhenAsked() {
		Start("CanyonMySceneLv1", "wait 0.1");
		Get<lookAtTarget>("Sight").inacoracyA = Get<lookAtTarget>("Sight").inacoracyB = 0;
		Find("Sight").transform.rotation = Quaternion.Euler(10, 40, 0);
		Run("wait 1");
		Transform turret = Find("Turret").transform;
		// With the sight's spread set to 0, the turret takes the sight's 40 degree yaw but not its
		// 10 degree pitch, staying level.
		Assert.InRange(turret.rotation.eulerAngles.y, 39, 41);
		Assert.InRange(turret.forward.y, -0.01f, 0.01f);
		Run("press ReferencePoint saveTurretTrans", "press ReferencePoint slerpTurretTrans", "wait 2");
		// Saving the turret and then aligning turns the body to the turret's yaw within 2 seconds.
		Assert.InRange(Find("Body").transform.rotation.eulerAngles.y, 39, 41);
		// Body and turret end on either side of yaw 0, 0.7 degrees apart: the alignment stops there.
		Find("Sight").transform.rotation = Quaternion.Euler(0, 0.4f, 0);
		Run("wait 1", "press ReferencePoint saveTurretTrans");
		Find("Sight").transform.rotation = Quaternion.Euler(0, -0.3f, 0);
		Run("wait 0.1", "press ReferencePoint slerpTurretTrans", "wait 2");
		Find("Sight").transform.rotation = Quaternion.Euler(0, -20, 0);
		Run("wait 1", "press ReferencePoint saveTurretTrans", "wait 1");
		// Saving again at -20 without aligning leaves the body where the last alignment stopped,
		// near 0.4.
		Assert.InRange(Find("Body").transform.rotation.eulerAngles.y, 0.3f, 0.5f);
	}

	[Fact]
	public void MissileHudMarkerIsSpawnedAndPointedAtTheMissile() {
		PlayerPrefs.SetInt("missleT2", 1);
		Start("CanyonMySceneLv1", "wait 0.1");
		FireGuided();
		UIFollowTarget marker = Get<UIFollowTarget>("MissileMarker(Clone)");
		Assert.Same(Find("Missile2(Clone)").transform, marker.target);
		Assert.Same(Find("MainCamera").camera, marker.gameCamera);
		// The spawned marker follows the missile, mapping through the main camera into the UI
		// camera.
		Assert.Same(Find("UICamera").camera, marker.uiCamera);
	}
}
