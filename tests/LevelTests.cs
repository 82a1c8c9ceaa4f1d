// Jobs 1-10 and 24: level start, the four levels, score and money, menus, pause, mute, control setup, saving.
using System.Diagnostics;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test inherits the base constructor, so PlayerPrefs are empty, time scale is 1 and console
/// output is captured before the test sets its own keys. Tests run one at a time because they share
/// these globals.
/// </summary>
public class LevelTests : GameTest {
	[Fact]
	public void LevelStartShowsTheChosenTankAndResetsTheScore() {
		// These keys are set before Start so the level reads them on load. The test expects tank 3
		// to show T90A alone, the stored score to reset to 0, and money 7 and light 0.6 to carry
		// over.
		PlayerPrefs.SetInt("TankSelect", 3);
		PlayerPrefs.SetInt("curScore", 40);
		PlayerPrefs.SetInt("curmoney", 7);
		PlayerPrefs.SetFloat("lightIntensity", 0.6f);
		Start("CanyonMySceneLv2", "wait 0.1");
		Assert.NotNull(Find("T90A"));
		// The null-coalescing chain checks all five names in one assert, because any object found
		// would make the result non-null.
		Assert.Null(Find("Abraham") ?? Find("AntiTank") ?? Find("Ozelet") ?? Find("PauseMenu"));
		Assert.Equal(0, PlayerPrefs.GetInt("curScore"));
		Assert.Equal("Score:0", Label("Score"));
		Assert.Equal("$7", Label("Money"));
		Assert.Equal(0.6f, Find("Light").light.intensity);
		// Both level scripts sit on one LevelControl object, and in level 2 only Level2SC is
		// expected to be enabled.
		Assert.True(Get<Level2SC>("LevelControl").enabled);
		Assert.False(Get<level1SC>("LevelControl").enabled);
	}

	[Theory]
	[InlineData("CanyonMySceneLv1", "Toast: Hit target walls with missiles", 1)]
	[InlineData("CanyonMySceneLv2", "Toast: Hit targets with Guided Missiles! Use wisely", 2)]
	public void TimedLevelEndsAtTimeOutWithItsUnlocks(string scene, string toast, int level) {
		PlayerPrefs.SetInt("highScore", 5);
		PlayerPrefs.SetInt("unlocledTank", 4);
		Start(scene);
		// Both scripts get a 2-second mission time because either may be the enabled one,
		// depending on the scene.
		Get<level1SC>("LevelControl").missionTime = Get<Level2SC>("LevelControl").missionTime = 2;
		Run("wait 1");
		Assert.Equal("0:1", Label("Clock"));
		Assert.Equal("SkyLv" + level, RenderSettings.skybox.name);
		// Score 8 is set after the start, so it beats the high score of 5 and must be copied into
		// highScore at time-out.
		PlayerPrefs.SetInt("curScore", 8);
		// 1 + 1.5 = 2.5 s passes the 2-second limit, so the level has ended by the asserts below.
		Run("wait 1.5");
		Assert.Contains(toast, output.ToString());
		Assert.Equal("TIME OUT", Label("Clock"));
		Assert.Equal(0, Time.timeScale);
		Assert.NotNull(Find("GameOverMenu"));
		Assert.False(Get<EasyJoystick>("JoystickRight").enable);
		Assert.Equal(8, PlayerPrefs.GetInt("highScore"));
		Assert.Equal(100, PlayerPrefs.GetInt("leadertUP"));
		// achievmentUP equals the level number and unlocledLevel is one more, so level 1 unlocks
		// level 2; unlocledTank stays at its preset 4.
		Assert.Equal(level, PlayerPrefs.GetInt("achievmentUP"));
		Assert.Equal(level + 1, PlayerPrefs.GetInt("unlocledLevel"));
		Assert.Equal(4, PlayerPrefs.GetInt("unlocledTank"));
	}

	[Fact]
	public void Level3SendsHostilesFromTheLastAndEndsAtGameOver() {
		// Status Over is stored before the start, yet timeScale is still 1 at 0.08 s, so in level
		// 3 the status alone does not end play.
		PlayerPrefs.SetString("GameStatus", "Over");
		// Only Enemy2 Tank exists at 0.06 s, and Enemy1 Tank has appeared by 0.08 s.
		Start("CanyonMySceneLv3", "wait 0.06");
		Assert.NotNull(Find("Enemy2 Tank"));
		Assert.Null(Find("Enemy1 Tank"));
		Run("wait 0.02");
		Assert.NotNull(Find("Enemy1 Tank"));
		Assert.Equal(1, Time.timeScale);
		// gameOver is called directly, and one short wait lets the end show on the clock and in
		// PlayerPrefs.
		Get<Level3SC>("LevelControl").gameOver();
		Run("wait 0.02");
		Assert.Equal("TIME OUT", Label("Clock"));
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(3, PlayerPrefs.GetInt("achievmentUP"));
		Assert.Equal(4, PlayerPrefs.GetInt("unlocledLevel"));
		Assert.Equal(4, PlayerPrefs.GetInt("unlocledTank"));
	}

	[Fact]
	public void Level4SendsAHostileEvery15SecondsAndRewardsANewHighScore() {
		PlayerPrefs.SetInt("highScore", 5);
		Start("CanyonMySceneLv4", "wait 0.06");
		Assert.NotNull(Find("Enemy3 Tank"));
		// 0.06 + 14.8 = 14.86 s is still before 15, so no second hostile yet; 0.3 more gives 15.16
		// s.
		Run("wait 14.8");
		Assert.Null(Find("Enemy2 Tank"));
		Run("wait 0.3");
		Assert.NotNull(Find("Enemy2 Tank"));
		PlayerPrefs.SetInt("curScore", PlayerPrefs.GetInt("highScore") + 1);
		// Here Over is set during play and ends level 4 within 0.02 s.
		PlayerPrefs.SetString("GameStatus", "Over");
		Run("wait 0.02");
		Assert.Equal("TIME OUT", Label("Clock"));
		// On the first check after the end, achievmentUP is 5 for the new high score and
		// unlocledLevel stays 0; one wait later it reads 4.
		Assert.Equal(5, PlayerPrefs.GetInt("achievmentUP"));
		Assert.Equal(0, PlayerPrefs.GetInt("unlocledLevel"));
		Run("wait 0.02");
		Assert.Equal(4, PlayerPrefs.GetInt("achievmentUP"));
	}

	[Fact]
	public void ClockShowsMinutesAndSeconds() {
		Start("CanyonMySceneLv1", "wait 0.1");
		// 125.72 s is 2 minutes and 5.72 seconds, and the expected 2:5 shows the seconds truncated
		// and not zero-padded.
		Get<level1SC>("LevelControl").curTime = 125.72f;
		Run("wait 0.02");
		Assert.Equal("2:5", Label("Clock"));
	}

	[Fact]
	public void ScoreGainAddsOneAndAHalfTimesItAsMoney() {
		PlayerPrefs.SetInt("curmoney", 3);
		Start("CanyonMySceneLv1", "wait 0.1");
		// 1.5 × 7 = 10.5, and money goes from 3 to 13, so the added 10 has its fraction dropped.
		PlayerPrefs.SetInt("curScore", 7);
		Run("wait 0.02");
		Assert.Equal(13, PlayerPrefs.GetInt("curmoney"));
		Assert.Equal("$13", Label("Money"));
		Assert.Equal("Score:7", Label("Score"));
		Assert.Equal("HighScore:7", Label("HighScore"));
		// The HUD message is expected only after a delay: absent at once, present after 1.3 s
		// more.
		Assert.DoesNotContain("HUD: $:10", output.ToString());
		Run("wait 1.3");
		Assert.Contains("HUD: $:10", output.ToString());
	}

	[Fact]
	public void LevelButtonsNeedTheLevelUnlocked() {
		PlayerPrefs.SetInt("unlocledLevel", 2);
		Start("CanyonMySceneLv1", "wait 0.1");
		// With unlocledLevel 2 the scene stays put; at 3 it loads level 3 and records currentLevel
		// and the scene it left.
		Run("press LevelControl launchLv3");
		Assert.Equal("CanyonMySceneLv1", Application.loadedLevelName);
		PlayerPrefs.SetInt("unlocledLevel", 3);
		Run("press LevelControl launchLv3");
		Assert.Equal("CanyonMySceneLv3", Application.loadedLevelName);
		Assert.Equal(3, PlayerPrefs.GetInt("currentLevel"));
		Assert.Equal("CanyonMySceneLv1", PlayerPrefs.GetString("previousLevel"));
	}

	[Theory]
	[InlineData("launchMainMenu", "MenuAll1")]
	[InlineData("launchSelectMenu", "MenuAll1")]
	[InlineData("launchMyStore", "MyStore")]
	[InlineData("restart", "CanyonMySceneLv2")]
	public void MenuButtonsLoadTheirSceneWithTimeRunning(string button, string scene) {
		// The pause sets timeScale to 0 first, so the check for 1 shows each button restores time.
		Start("CanyonMySceneLv2", "wait 0.1", "press LevelControl pauseMenu", "press LevelControl " + button);
		Assert.Equal(scene, Application.loadedLevelName);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void PauseStopsTimeAndControlsAndResumeRestoresThem() {
		Start("CanyonMySceneLv1", "wait 0.1", "press LevelControl pauseMenu");
		string clock = Label("Clock");
		Run("wait 1");
		Assert.Equal(clock, Label("Clock"));
		Assert.NotNull(Find("PauseMenu"));
		Assert.Equal(0, Time.timeScale);
		Assert.False(Get<EasyJoystick>("JoystickLeft").enable || Get<EasyButton>("Button2Right").enable);
		// While paused, activateControl must leave the joystick disabled.
		Get<controlAddSequence>("Control").activateControl();
		Assert.False(Get<EasyJoystick>("JoystickLeft").enable);
		// miniMap is set only now, so resuming must read it and show the MiniMap.
		PlayerPrefs.SetInt("miniMap", 1);
		Run("press LevelControl resumeGame");
		Assert.Null(Find("PauseMenu"));
		Assert.Equal(1, Time.timeScale);
		Assert.True(Get<EasyJoystick>("JoystickLeft").enable && Get<EasyButton>("Button2Right").enable);
		Assert.NotNull(Find("MiniMap"));
	}

	[Fact]
	public void MuteFlipsTheAudioListener() {
		Start("CanyonMySceneLv1", "wait 0.1", "press LevelControl muteToggle");
		Assert.True(AudioListener.pause);
		Run("press LevelControl muteToggle");
		Assert.False(AudioListener.pause);
	}

	[Fact]
	public void ControlSetupTurnsOnThePlayersSideAndTheEnemysSight() {
		// controlLHS 1 is expected to enable the left joystick and button and leave the right ones
		// off.
		PlayerPrefs.SetInt("controlLHS", 1);
		PlayerPrefs.SetInt("miniMap", 1);
		Start("CanyonMySceneLv3", "wait 0.2");
		Assert.True(Get<EasyJoystick>("JoystickLeft").enabled && Get<EasyButton>("Button2Left").enabled);
		Assert.False(Get<EasyJoystick>("JoystickRight").enabled || Get<EasyButton>("Button1Right").enabled);
		Assert.True(Find("Camera").camera.enabled && Get<VirtualScreen>("Control").enabled && Get<EasyTouch>("Control").enabled);
		Assert.True(Get<lookAtTarget>("Sight").enabled);
		Assert.NotNull(Find("MiniMap"));
		Assert.Same(Find("Target").transform, Get<UIFollowTarget>("CircleMarker").target);
		Assert.Same(Find("MainCamera").camera, Get<UIFollowTarget>("SquareMarker").gameCamera);
		Assert.True(Get<enemyLookAtTarget>("Enemy1 Sight").enabled);
		Assert.Null(Find("Enemy1 MiniMap"));
		Run("press Control testAct1");
		Assert.NotNull(Find("Test1"));
		Run("press Control reStartLevel");
		Assert.Equal("MenuAll1", Application.loadedLevelName);
	}

	[Fact]
	public void QuitSavesPlayerPrefsForTheNextRun() {
		PlayerPrefs.SetInt("curmoney", 40);
		Start("CanyonMySceneLv1", "wait 0.1");
		PlayerPrefs.SetInt("unlocledLevel", 3);
		// After the quit, a new process takes commands on standard input; its show output must
		// report the saved money, and reaching level 3 proves the unlock was kept.
		Host.Quit();
		var next = new ProcessStartInfo("dotnet", "Example.dll") { RedirectStandardInput = true, RedirectStandardOutput = true };
		using (Process run = Process.Start(next)) {
			run.StandardInput.Write("wait 0.1\npress LevelControl launchLv3\nwait 0.1\nshow\n");
			run.StandardInput.Close();
			string shown = run.StandardOutput.ReadToEnd();
			Assert.Contains("Scene CanyonMySceneLv3", shown);
			Assert.Contains("Money: $40", shown);
		}
	}
}
