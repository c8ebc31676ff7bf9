/*
 * Checks each level's rules on the example's own scenes: a test builds one with a Program.Build
 * method, moves the player by teleporting (At) or with Program.Drive, and asserts on dialogs,
 * frozen bodies, counts and positions. The engine's scene, timers and prefs are static, so the
 * constructor clears them before every test and parallel runs are off. After pins a delay to its
 * exact frame, and Log captures Console output to compare the calls that reach the ad networks.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each scene is the example's own; the stand-in's loop runs the scripts.
public class GameTests
{
	/// <summary>
	/// xUnit makes a new instance for each test, so each test starts on an empty scene with cleared
	/// prefs and axes, time scale 1 and LinuxPlayer.
	/// </summary>
	public GameTests() => Engine.Clear();

	/// <summary>
	/// Found only while the canvas is active.
	/// </summary>
	static UIScript Ui => GameObject.FindWithTag("Canvas").GetComponent<UIScript>();
	static GameObject Player => GameObject.FindWithTag("Player");

	/// <summary>
	/// Teleports, then runs one frame so the touch test sees the new overlap and sends any enter or
	/// exit.
	/// </summary>
	static void At(GameObject g, float z)
	{
		g.transform.position = new Vector3(0, 0, z);
		Engine.Step(Engine.Frame);
	}

	// Not one frame before the given time, and at it.
	static void After(float seconds, Func<bool> happened)
	{
		// For 2 s this steps 127 frames, checks, then steps the 128th, so the change must land in
		// exactly that frame.
		Engine.Step(seconds - Engine.Frame);
		Assert.False(happened());
		Engine.Step(Engine.Frame);
		Assert.True(happened());
	}

	// A zone at z 5 that acts only when the "Player" enters, and only the first time.
	static void ActsForThePlayerOnce(GameObject g, Func<bool> acted, Action undo)
	{
		g.tag = "Untagged";
		At(g, 5);
		Assert.False(acted());
		// Leaving before retagging makes the next move a fresh entry.
		At(g, 0);
		g.tag = "Player";
		At(g, 5);
		Assert.True(acted());
		// After undo the object leaves and enters again, and a second entry must not act.
		undo();
		At(g, 0);
		At(g, 5);
		Assert.False(acted());
	}

	/// <summary>
	/// Debug.Log writes to Console, so replacing its writer catches every line the networks log.
	/// </summary>
	static string[] Log(Action calls)
	{
		var log = new StringWriter();
		Console.SetOut(log);
		calls();
		return log.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries);
	}

	[Fact]
	public void CowsLoadOntoTheTrailer()
	{
		var ray = Program.Cows();
		var ray2 = ray.cow2.GetComponent<CowRay2>();
		var cows = Program.Loaded(ray.Trailer);
		// Place1 and Place2, at 7.5 and 8.5, moved 2 with the trailer.
		Assert.Equal(new[] { 9.5f, 10.5f }, cows.Select(c => c.position.z));
		// Both cows face -x: their rotation turns forward to an x of -1, to 3 places.
		Assert.All(cows, c => Assert.Equal(-1, (c.rotation * Vector3.forward).x, 3));
		Assert.Equal(ray.cow2.transform, GameObject.FindWithTag("cowcamera").GetComponent<HudCameraScript>().target);
		Assert.True(ray2.IsCowsLoaded && ray2.c.activeSelf && ray2.mainCamera.activeSelf && !ray.gameObject.activeSelf);
		Assert.False(ray.joystic1.activeSelf || ray.joystic2.activeSelf || ray.Trailer.GetComponent<Rigidbody>().isKinematic || ray2.back[0].activeSelf);
	}

	[Fact]
	public void HurdlesCountOnceUntilLeftAndFailTwoSecondsAfterZero()
	{
		var hurdles = Program.BuildHurdles();
		// Enter at 3, stay at 3.5, leave at 0, enter again at 3: two hits from life 3, since a
		// hurdle counts once until the tractor leaves it.
		foreach (var z in new[] { 3, 3.5f, 0, 3, 0 })
			At(hurdles.gameObject, z);
		Assert.Equal(1, GameObject.FindWithTag("Slider").GetComponent<Slider>().value);
		Assert.Equal(2, GameObject.FindGameObjectsWithTag("CrashSound").Length);
		Assert.False(hurdles.GetComponent<Rigidbody>().isKinematic);
		// The hurdle at 6 is the third hit: it freezes the tractor, and the failed dialog follows
		// exactly 2 s later.
		At(hurdles.gameObject, 6);
		Assert.True(hurdles.GetComponent<Rigidbody>().isKinematic);
		After(2, () => Ui.FailedDialog.activeSelf);
	}

	[Fact]
	public void HarvestShowsGrainOnlyForWheatWithinTwoUnitsAndCutsIt()
	{
		var wheat = Program.BuildHarvest();
		// From z 1.6 the first plant's near face, at 3.5, is 1.9 away; from 1.4 it is 2.1 away.
		At(wheat.gameObject, 1.4f);
		Assert.False(wheat.WheatGrain.activeSelf);
		At(wheat.gameObject, 1.6f);
		Assert.True(wheat.WheatGrain.activeSelf);
		// A solid fence at 2.5, between the harvester and the plant, hides the grain and must not
		// count as success.
		Program.Obj("Fence", 2.5f, box: 1);
		Engine.Step(Engine.Frame);
		Assert.False(wheat.WheatGrain.activeSelf || Ui.SuccessDialog.activeSelf);
		// 6 units in 3 s carry the harvester from 1.6 to 7.6, through every plant.
		Program.Drive(wheat.gameObject, 2, 3);
		Assert.True(wheat.crops.All(c => !c.activeSelf) && !wheat.WheatGrain.activeSelf && Ui.SuccessDialog.activeSelf);
	}

	[Fact]
	public void ReturnZoneActsForThePlayerOnce()
	{
		ActsForThePlayerOnce(Program.BuildReturn(), () => Ui.SuccessDialog.activeSelf, () => Ui.SuccessDialog.SetActive(false));
	}

	[Fact]
	public void PloughAttaches()
	{
		var idle = Program.BuildPlough();
		Program.Drive(Player, 5, 1);
		// 1 s at speed 5 puts the tractor at z 5, inside the zone; by then the idle plough has
		// turned 50° about y.
		Assert.Equal(MathF.Sin(50 * MathF.PI / 180), (idle.transform.rotation * Vector3.forward).x, 3);
		Assert.True(idle.Dialouge.activeSelf);
		At(Player, 0);
		Assert.False(idle.Dialouge.activeSelf);
		At(Player, 5);
		idle.btnNo();
		Assert.True(idle.Dialouge.activeSelf && !idle.Plough.activeSelf);
		idle.btnYes();
		// Yes shows the plough, closes the dialog and takes the idle plough out of the scene.
		Assert.True(idle.Plough.activeSelf && !idle.Dialouge.activeSelf && !idle.gameObject.activeInHierarchy);
	}

	[Fact]
	public void PloughingCountsEachPatchOnceUpToLevelHardness()
	{
		var idle = Program.BuildPlough();
		var ploughing = idle.Plough.GetComponent<PloughScript>();
		idle.btnYes();
		// One frame after Yes, no patch is shown.
		At(Player, 0);
		Assert.DoesNotContain(ploughing.ploughs, p => p.GetComponent<MeshRenderer>().enabled);
		// The plough sits 1.5 behind the tractor, at z 10 over the first patch, and half a second
		// there still counts the patch once.
		At(Player, 11.5f);
		Engine.Step(0.5f);
		Assert.Equal(1, ploughing.check);
		Assert.True(ploughing.ploughs[0].GetComponent<MeshRenderer>().enabled);
		Assert.False(Ui.SuccessDialog.activeSelf);
		// 5 more units carry the plough past 12 and 14.
		Program.Drive(Player, 5, 1);
		Assert.Equal(ploughing.levelHardness, ploughing.check);
		Assert.True(ploughing.ploughs.All(p => p.GetComponent<MeshRenderer>().enabled) && Ui.SuccessDialog.activeSelf);
	}

	[Fact]
	public void FeedZoneActsForThePlayerOnceAndLoadsFiveSacksOnTime()
	{
		var loading = Program.BuildFeed();
		var frozen = Player.GetComponent<Rigidbody>();
		// The tractor is the mover here; undo unfreezes it and hides the button, leaving the
		// trailer as it is.
		ActsForThePlayerOnce(Player, () => loading.Button.activeSelf && frozen.isKinematic && loading.Trailer.GetComponent<Rigidbody>().isKinematic,
			() => { loading.Button.SetActive(false); frozen.isKinematic = false; });
		Assert.False(loading.Button.activeSelf || frozen.isKinematic);
		loading.ButtonPressed();
		// All five sacks must be on P1 to P5 exactly 0.5 s after the press, then success exactly
		// 1.5 s later.
		After(0.5f, () => Program.Loaded(loading.Trailer).Length == 5);
		Assert.Equal(new[] { loading.p1, loading.p2, loading.p3, loading.p4, loading.p5 }.Select(p => p.position), Program.Loaded(loading.Trailer).Select(s => s.position));
		After(1.5f, () => Ui.SuccessDialog.activeSelf);
	}

	[Fact]
	public void Level3ShowsMudThenSuccess()
	{
		var level = Program.BuildLevel3();
		Engine.Step(Engine.Frame);
		Assert.False(level.hud.enabled || level.wheat.activeSelf);
		level.Level3Button();
		Assert.True(level.wheat.activeSelf && !level.button.activeSelf);
		After(level.firstWait, () => level.MudOnTruck.activeSelf);
		After(level.secondWait, () => Ui.SuccessDialog.activeSelf);
	}

	[Fact]
	public void AdsStartAtLaunchOnAndroid()
	{
		// Set after the constructor's Clear, which resets it to LinuxPlayer; the launch calls run
		// in loadAdd's Start on the first frame.
		Application.platform = RuntimePlatform.Android;
		Program.Obj("Ads").AddComponent<loadAdd>();
		Assert.Equal(new[] { "Etcetera initTTS", "Leadbolt startSession YOUR_LEADBOLT_APP_ID", "Leadbolt loadModuleToCache inapp", "Chartboost init" },
			Log(() => Engine.Step(Engine.Frame)));
	}

	[Fact]
	public void AdsReachTheirNetworksAndTheStore()
	{
		// Program.Ads clears the engine and sets the platform itself.
		var log = Log(Program.Ads);
		foreach (var call in new[] { "AdMob LoadBannerAd Universal_SmartBanner Bottom_Centered", "AdMob HideBannerAd", "AdMob LoadInterstitialAd False",
			"Chartboost showInterstitial Default", "Chartboost cacheInterstitial Default", "Leadbolt loadModule inapp",
			"Etcetera showAlert Alert: Are You Sure You Want to Exit? [Yes] [Not Now]", "OpenURL market://details?id=" + AdsTest._AppPackage })
			Assert.Contains(call, log);
		Assert.Contains(log, line => line.StartsWith("OpenURL market://search?q=pub:"));
	}

	[Fact]
	public void AdNetworksAlternateThroughAdflag()
	{
		Application.platform = RuntimePlatform.Android;
		// The prefs start cleared, so the first call goes to Leadbolt; the networks then alternate
		// and the flag ends at 1.
		Assert.Equal(new[] { "Leadbolt loadModule inapp", "AdMob LoadInterstitialAd False", "Leadbolt loadModule inapp" },
			Log(() => { AdsTest.LoadAdnetwork(); AdsTest.LoadAdnetwork(); AdsTest.LoadAdnetwork(); }));
		Assert.Equal(1, PlayerPrefs.GetInt("Adflag"));
	}

	[Fact]
	public void AndroidOnlyCallsDoNothingElsewhere()
	{
		// The platform is still LinuxPlayer from Clear.
		Assert.Empty(Log(() => { AdsTest.InitializAds(); AdsTest._ShowAdMobBanner(); AdsTest._HideAdMobBanner(true); AdsTest.LoadAdnetwork(); AdsTest.RateUs(); AdsTest.LoadLeadBolt(); }));
	}
}
