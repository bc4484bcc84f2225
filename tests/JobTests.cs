// One test a job of ../shared/jobs.md, through the scenes that the host builds, as a user plays them:
// start a scene, wait, tap by name, and read what the screen and the printed lines show.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// xUnit builds a new instance for each test, so each test starts from an empty world. Test
/// parallelization is turned off because Engine, PlayerPrefs and Console are shared statics.
/// </summary>
public class JobTests {
	readonly StringWriter printed = new StringWriter();

	/// <summary>
	/// Reset clears objects, coroutines and saved prefs. Console output is captured so that printed
	/// lines such as "sound: Click" or "does not react" can be asserted.
	/// </summary>
	public JobTests () {
		Engine.Reset();
		Console.SetOut(printed);
	}

	static void Play (params string[] lines) {
		foreach (var line in lines) Host.Run(line);
	}

	/// <summary>
	/// Find only sees active objects, so calling Get on a hidden or missing name throws instead of
	/// returning null.
	/// </summary>
	static T Get<T> (string name) => GameObject.Find(name).GetComponent<T>();

	/// <summary>
	/// The &amp;&amp; short-circuits, so an object that is inactive, even one under an inactive
	/// gun, gives false before Get is ever called.
	/// </summary>
	static bool Shown (string name) => GameObject.Find(name) && Get<Image>(name).enabled;

	[Fact]
	public void FirstLaunchPlaysIntroThenLoopAndTheMenuToggleKeepsSoundOffInTheBattle () {
		Host.Start("Menu");
		Assert.True(Get<Toggle>("Sound").isOn);
		Assert.True(Get<AudioSource>("Music").isPlaying);
		Assert.Equal("MenuIntro", Get<AudioSource>("Music").clip.name);
		// 3.1 seconds is 186 frames, just past the 3-second intro clip.
		Play("wait 3.1");
		Assert.Equal("MenuLoop", Get<AudioSource>("Music").clip.name);
		Play("click Sound");
		Assert.False(Get<AudioSource>("Music").isPlaying);
		Assert.Equal(0, PlayerPrefs.GetInt("Sound"));
		// Reset only runs in the constructor, so the Sound value of 0 saved in the menu carries
		// over into the battle scene.
		Host.Start("LoadingScene 4");
		Assert.False(Get<Toggle>("PauseSound").isOn);
		Assert.False(Get<AudioSource>("PausePanel").isPlaying);
		Assert.False(Get<AudioSource>("Music").isPlaying);
	}

	[Fact]
	public void PausePanelToggleStopsAndPlaysTheMusicAndSavesIt () {
		Host.Start("LoadingScene 4");
		Assert.True(Get<Toggle>("PauseSound").isOn);
		Assert.True(Get<AudioSource>("PausePanel").isPlaying);
		Play("click PauseSound");
		Assert.False(Get<AudioSource>("PausePanel").isPlaying);
		Assert.Equal(0, PlayerPrefs.GetInt("Sound"));
		Play("click PauseSound");
		Assert.True(Get<AudioSource>("PausePanel").isPlaying);
		Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
	}

	[Fact]
	public void CarouselBrowsesShowsTheMessagePastTwoAndPlaysTheSecondMap () {
		Host.Start("Menu");
		// Two taps go from Map1 to Map3.
		Play("click next", "click next");
		Assert.False(GameObject.Find("Map2"));
		Assert.True(GameObject.Find("Map3"));
		// The next two taps try to go past the last map, and the printed log shows that "next"
		// turned them down.
		Play("click next", "click next", "click play");
		Assert.Contains("next does not react", printed.ToString());
		Assert.True(GameObject.Find("Message"));
		Play("wait 5");
		Assert.False(GameObject.Find("Message"));
		Assert.Equal("Menu", Application.loadedLevelName);
		Play("click prev", "click play");
		Assert.Equal(2, PlayerPrefs.GetInt("Scene"));
		Assert.Equal("LevelSelection2", Application.loadedLevelName);
		Assert.Contains("sound: Click", printed.ToString());
	}

	[Fact]
	public void LevelSelectionPlaysOnlyLevelsBelowTheMarkAndLoadsTheSavedScenesBattle () {
		Host.Start("Menu");
		Play("click play");
		Assert.Equal("LevelSelection", Application.loadedLevelName);
		// The load comes between 2.4 and 2.6 seconds after the tap. It has not happened after the
		// first wait but has after the second.
		Play("click 2", "click 1", "wait 2.4");
		Assert.Contains("2 does not react", printed.ToString());
		Assert.Equal(1, PlayerPrefs.GetInt("Level_"));
		Assert.Equal("LevelSelection", Application.loadedLevelName);
		Play("wait 0.2");
		Assert.Equal("LoadingScene 4", Application.loadedLevelName);
	}

	[Fact]
	public void ShopSellsForTheSavedScoreUnlocksGunsUpToThePurchaseAndEquips () {
		// The score is saved before the shop starts, so the shop reads 10000 when it opens.
		PlayerPrefs.SetFloat("Totalscore", 10000);
		Host.Start("Shop");
		// Three taps on next reach Gun3. Its price of 15000 is more than 10000, so the purchase is
		// refused and the message shows.
		Play("click next", "click next", "click next", "click Buy3");
		Assert.Equal("15000", Get<Text>("RequiredScore").text);
		Assert.True(GameObject.Find("message"));
		Play("click prev", "click Buy2");
		// Buying Gun2 brings the balance from 10000 down to 3000.
		Assert.Equal("3000", Get<Text>("CurrentScore").text);
		Play("click prev", "click prev", "click next");
		Assert.Equal("3000", Get<Text>("RequiredScore").text);
		Assert.False(Shown("Lock1"));
		Assert.True(Shown("UnLock1"));
		Play("click next");
		Assert.False(Shown("Lock2"));
		Play("click next");
		Assert.True(Shown("Lock3"));
		Assert.False(Shown("Equip3"));
		Play("click next", "click prev");
		Assert.False(Shown("Equip3"));
		Play("click prev", "click Equip2");
		Assert.Equal(2, PlayerPrefs.GetInt("EquipedWeapon"));
		Assert.True(Shown("Equiped2"));
	}

	[Fact]
	public void SoldierPatrolsRunsWhenThePlayerFiresShootsAndRestartsTheLevel () {
		Host.Start("LoadingScene 4");
		Play("wait 1");
		Assert.True(Get<Animation>("Soldier").IsPlaying("Walk"));
		Play("click Fire", "wait 0.1");
		Assert.True(Get<Animation>("Soldier").IsPlaying("Run_Rifle"));
		Play("wait 1");
		Assert.True(GameObject.Find("canon"));
		Assert.True(Get<Animation>("Soldier").IsPlaying("Shot_Rifle"));
		Assert.Contains("sound: EnemyFire", printed.ToString());
		Play("wait 5");
		Assert.False(GameObject.Find("canon"));
		Assert.DoesNotContain("no receiver", printed.ToString());
		Play("wait 3");
		// Splitting on a string gives one more piece than it has matches, so 3 pieces mean two
		// loads: the start and the restart.
		Assert.Equal(2, printed.ToString().Split("scene loaded: LoadingScene 4").Length - 1);
		// Takes the printed text between the first and the second "fire" line. Exactly three enemy
		// shots must fall in it.
		string volley = printed.ToString().Split("\nfire\n")[1];
		Assert.Equal(3, volley.Split("sound: EnemyFire").Length - 1);
		Play("wait 0.5");
		Assert.True(Get<Animation>("Soldier").IsPlaying("Walk"));
	}

	[Fact]
	public void HelicopterLoopsThroughItsDestinationsAndFiresFromTheFirstArrival () {
		Host.Start("LoadingScene 4");
		var heli = Get<heliAI>("Helicopter");
		Play("wait 4");
		Assert.False(GameObject.Find("Cannon"));
		string visited = "";
		// Samples every 0.5 seconds, for up to 60 seconds, and appends each new destination name.
		// Each name is 12 characters, so the loop stops after the fourth name.
		for (int i = 0; i < 120 && visited.Length < 40; i++) {
			Play("wait 0.5");
			if (!visited.EndsWith(heli.currentPoint.name)) visited += heli.currentPoint.name;
		}
		Assert.True(GameObject.Find("Cannon"));
		Assert.StartsWith("Destination2Destination3Destination1Destination2", visited);
	}

	[Fact]
	public void ObjectiveImagesAppearOneByOneFrom1_9Seconds () {
		Host.Start("LoadingScene 4");
		// 1.85 seconds is 111 frames, and each 0.1-second step after it is 6 frames.
		Play("wait 1.85");
		Assert.False(GameObject.Find("ObjectiveImage1"));
		Play("wait 0.1");
		Assert.True(GameObject.Find("ObjectiveImage1"));
		Assert.False(GameObject.Find("ObjectiveImage2"));
		Play("wait 0.1");
		Assert.True(GameObject.Find("ObjectiveImage2"));
		Assert.False(GameObject.Find("ObjectiveImage3"));
		Play("wait 0.1");
		Assert.True(GameObject.Find("ObjectiveImage3"));
	}

	[Fact]
	public void LevelSelectionShowsUnityAdsAndTheRequestedInterstitial () {
		Host.Start("LevelSelection");
		Play("wait 1.5");
		// Unity Ads becomes ready one second after Initialize, and the ad must be shown exactly
		// once in 1.5 seconds.
		Assert.Single(printed.ToString().Split('\n'), line => line == "Unity Ads: ad shown");
		Play("click 1", "wait 2");
		Assert.Contains("AdMob: interstitial shown", printed.ToString());
	}

	[Fact]
	public void ExplosionGoesAfterItsTimeOutAndLeavesItsDetachedChild () {
		Host.Start("LoadingScene 4");
		// The explosion's timeout falls between 0.9 and 1.1 seconds. Its detached Smoke child must
		// outlive it.
		Play("wait 0.9");
		Assert.True(GameObject.Find("Explosion"));
		Play("wait 0.2");
		Assert.False(GameObject.Find("Explosion"));
		Assert.True(GameObject.Find("Smoke"));
	}

	[Fact]
	public void BoardsPinToTheCamerasBottomCornersEightUnitsAhead () {
		Host.Start("LoadingScene 4");
		// Camera at (0,1,-10) with a 60° field of view, points 8 units ahead: h = 8·tan 30° ≈ 4.62
		// and w = h·1280/720 ≈ 8.21. The corners are therefore x = ±8.2, y = 1 − 4.62 ≈ −3.6 and z
		// = −10 + 8 = −2.
		Assert.Equal("(-8.2, -3.6, -2.0)", GameObject.Find("Board1").transform.position.ToString());
		Assert.Equal("(8.2, -3.6, -2.0)", GameObject.Find("Board2").transform.position.ToString());
	}
}
