// Plays each level as the engine would: builds the objects that its scene would hold, runs the
// frames and plays the player's part (joystick, driving, buttons). The scripts do the rest.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	public static void Main(string[] args)
	{
		// Each level starts by clearing the engine (through Scene or Engine.Clear), so levels do
		// not share objects. Cows returns its CowRay for the tests, so a lambda wraps it to fit
		// Action, and "harvest" plays the field and then the drive back to the farm as two scenes.
		var levels = new Dictionary<string, Action>
		{
			["cows"] = () => Cows(), ["hurdles"] = Hurdles, ["harvest"] = () => { Harvest(); Return(); },
			["plough"] = Plough, ["feed"] = Feed, ["level3"] = ThirdLevel, ["ads"] = Ads,
		};
		// With no argument every level runs; otherwise only the level whose key equals args[0]
		// runs, so an unknown name runs none.
		foreach (var level in levels.Where(l => args.Length == 0 || args[0] == l.Key))
		{
			Console.WriteLine("--- " + level.Key);
			level.Value();
		}
	}

	// An object as the editor places it: at (x, 0, z), with a box of that size if any.
	public static GameObject Obj(string name, float z = 0, string tag = "Untagged", float box = 0, bool trigger = false, float x = 0, GameObject parent = null)
	{
		var g = new GameObject(name) { tag = tag };
		g.transform.position = new Vector3(x, 0, z);
		// The parent is set after the position, and setting a parent leaves the position as it is,
		// so z is where the object stands, not an offset; from then on the object moves with its
		// parent.
		g.transform.parent = parent?.transform;
		// With box 0, the default, the object gets no collider, so the frame loop neither touches
		// nor raycasts it; a box of 2 at z 5 spans z 4 to 6.
		if (box > 0)
		{
			var collider = g.AddComponent<BoxCollider>();
			collider.size = new Vector3(box, box, box);
			collider.isTrigger = trigger;
		}
		return g;
	}

	/// <summary>
	/// Hands back the same object so it can wrap Obj inline; a hidden object and its children are
	/// skipped by tag searches and get no Start, Update or touch messages until shown.
	/// </summary>
	public static GameObject Hidden(GameObject g)
	{
		g.SetActive(false);
		return g;
	}

	// A new scene with its Canvas, the UIScript and its two dialogs.
	public static UIScript Scene()
	{
		// Drops the previous level's objects, timers, PlayerPrefs and axes, and resets the time
		// scale and the platform.
		Engine.Clear();
		// Tagged "Canvas" because Say and MyGameController reach the UIScript only through that
		// tag.
		var ui = Obj("Canvas", tag: "Canvas").AddComponent<UIScript>();
		ui.SuccessDialog = Hidden(Obj("SuccessDialog", parent: ui.gameObject));
		ui.FailedDialog = Hidden(Obj("FailedDialog", parent: ui.gameObject));
		return ui;
	}

	public static GameObject Vehicle(string name)
	{
		// A solid unit box, whose front edge is at z + 0.5, lets the vehicle touch zones and
		// hurdles; the Rigidbody lets scripts freeze it through isKinematic, which Drive honours.
		var g = Obj(name, 0, "Player", 1);
		g.AddComponent<Rigidbody>();
		return g;
	}

	// The player drives along z, frame by frame; a frozen (kinematic) vehicle does not move.
	public static void Drive(GameObject vehicle, float speed, float seconds)
	{
		// The frame count is rounded, so 0.6 s is 38 frames, not 38.4, and at speed 2 the vehicle
		// moves 2 × 38 / 64 = 1.1875.
		for (int n = (int)MathF.Round(seconds / Engine.Frame); n > 0; n--)
		{
			// This is checked before each move, so a vehicle frozen during a step stops from the
			// next frame on; with no Rigidbody, as on cow 2, the null counts as not frozen. Each
			// move uses Engine.Frame, not Time.deltaTime, so the time scale does not slow the
			// drive.
			if (vehicle.GetComponent<Rigidbody>()?.isKinematic != true)
				vehicle.transform.position += new Vector3(0, 0, speed * Engine.Frame);
			// Moving before the step lets this frame's touch test see the new position.
			Engine.Step(Engine.Frame);
		}
	}

	/// <summary>
	/// Only copies made by Instantiate carry "(Clone)" in their names, so the places and other
	/// children the builders add are left out.
	/// </summary>
	public static Transform[] Loaded(GameObject trailer) =>
		Enumerable.Range(0, trailer.transform.childCount).Select(trailer.transform.GetChild).Where(t => t.name.EndsWith("(Clone)")).ToArray();

	static void Say(string line)
	{
		// The canvas is looked up anew each time and only while it is active, so a script that
		// hides it makes the line read "canvas hidden".
		var ui = GameObject.FindWithTag("Canvas")?.GetComponent<UIScript>();
		Console.WriteLine($"=> {line}; " + (ui == null ? "canvas hidden" : $"success dialog {ui.SuccessDialog.activeSelf}, failed dialog {ui.FailedDialog.activeSelf}"));
	}

	public static CowRay Cows()
	{
		var canvas = Scene();
		// The trailer and the car start frozen, so Drive cannot move them until a script releases
		// them.
		var trailer = Obj("Trailer", 8);
		trailer.AddComponent<Rigidbody>().isKinematic = true;
		// Each parking spot is a unit box at z 5, spanning 4.5 to 5.5; the second sits 3 to the
		// side, in line with cow 2 at x 3.
		Obj("Parking1", 5, "parking1", 1);
		Obj("Parking2", 5, "parking2", 1, x: 3);
		// The hidden Cow goes to both scripts as CowToIns; Loaded later finds its copies by their
		// names.
		var prefab = Hidden(Obj("Cow"));
		prefab.AddComponent<DirectionWhenIns>();
		var cow1 = Obj("Cow1");
		var walk = cow1.AddComponent<GUIFirstDirect>();
		walk.speed = 2;
		walk.turnSpeed = 90;
		cow1.AddComponent<Animation>();
		var ray = cow1.AddComponent<CowRay>();
		ray.joystic1 = Obj("Joystick1");
		ray.joystic2 = Hidden(Obj("Joystick2"));
		ray.cow2 = Hidden(Obj("Cow2", x: 3));
		ray.IdleAnim = "idle";
		ray.CowToIns = prefab;
		// Place1 and Place2 are children of the trailer at z 7.5 and 8.5, so they ride with it.
		ray.FirstCow = Obj("Place1", 7.5f, parent: trailer);
		ray.Trailer = trailer;
		var ray2 = ray.cow2.AddComponent<CowRay2>();
		ray2.FirstCow = ray.FirstCow;
		ray2.SecondCow = Obj("Place2", 8.5f, parent: trailer);
		ray2.CowToIns = prefab;
		ray2.Car = Obj("Car", 10);
		ray2.Car.AddComponent<Rigidbody>().isKinematic = true;
		ray2.Trailer = trailer;
		ray2.c = canvas.gameObject;
		ray2.joystic1 = ray.joystic1;
		ray2.joystic2 = ray.joystic2;
		ray2.mainCamera = Hidden(Obj("Main Camera"));
		ray2.back = new[] { Obj("Back1"), Obj("Back2") };
		// The HUD camera follows targets[PlayerPrefs "camera"]; Scene has just cleared the prefs,
		// so it starts on cow 1.
		var hud = Obj("CowCamera", tag: "cowcamera").AddComponent<HudCameraScript>();
		hud.targets = new[] { cow1.transform, ray.cow2.transform };
		hud.offSet = new Vector3(0, 3, -5);
		void Status() => Say($"time scale {Time.timeScale}, cow 1 {ray.gameObject.activeSelf}, cow 2 {ray.cow2.activeSelf}, camera {PlayerPrefs.GetInt("camera")} on {hud.target.name}, " +
			$"joysticks {ray.joystic1.activeSelf} {ray.joystic2.activeSelf}, trailer frozen {ray.Trailer.GetComponent<Rigidbody>().isKinematic}, main camera {ray2.mainCamera.activeSelf}, " +
			$"IsCowsLoaded {ray2.IsCowsLoaded}, cows on the trailer at {string.Join(" ", Loaded(ray.Trailer).Select(t => $"{t.position} facing {t.rotation * Vector3.forward}"))}");
		// One frame runs every active script's Start before anything moves.
		Engine.Step(Engine.Frame);
		Status();
		// Holds the joystick forward: GUIFirstDirect walks cow 1 at 2 units a second along its
		// facing, so at time scale 1 the 3 s move it up to 6 units from z 0, past z 4.5 where
		// Parking1 begins.
		Input.axes["Vertical"] = 1;
		Engine.Step(3);
		Status();
		// Cow 2 gets 3 s at 2 units a second, 6 units if it moves every frame, from z 0 toward
		// Parking2 at z 5.
		Drive(ray.cow2, 2, 3);
		// Pulls the trailer 2 units, and its places and any cows on it move too, so Place1 goes
		// from 7.5 to 9.5, where the test expects the first cow.
		Drive(ray.Trailer, 2, 1);
		Status();
		return ray;
	}

	public static HardleScript BuildHurdles()
	{
		Scene();
		// The Life slider, found by its "Slider" tag, starts at 3.
		Obj("Life", tag: "Slider").AddComponent<Slider>().value = 3;
		// Solid unit boxes at z 3, 6 and 9; the tractor's box touches a hurdle while the tractor
		// is within 1 of it, for example between z 2 and 4 for the first.
		foreach (var z in new[] { 3, 6, 9 })
			Obj("Hardle", z, "Hardle", 1);
		var hurdles = Vehicle("Tractor").AddComponent<HardleScript>();
		// Hidden, so a count by the "CrashSound" tag finds only active copies, never this
		// template.
		hurdles.CrashSound = Hidden(Obj("CrashSound", tag: "CrashSound"));
		return hurdles;
	}

	public static void Hurdles()
	{
		var hurdles = BuildHurdles();
		// 128 frames of 5/64 carry the tractor 10 units, through all three hurdles, unless it is
		// frozen on the way.
		Drive(hurdles.gameObject, 5, 2);
		Say($"life {GameObject.FindWithTag("Slider").GetComponent<Slider>().value}, crash sounds {GameObject.FindGameObjectsWithTag("CrashSound").Length}, frozen {hurdles.GetComponent<Rigidbody>().isKinematic} at {hurdles.transform.position}");
		// The tests expect the failed dialog exactly 2 s after the lives run out.
		Engine.Step(2);
		Say("2 s later");
	}

	public static WheatLevel BuildHarvest()
	{
		var canvas = Scene();
		var wheat = Vehicle("Harvester").AddComponent<WheatLevel>();
		wheat.canvasScript = canvas;
		// The same WheatGrain object goes to both WheatLevel and HarvesterFront.
		wheat.WheatGrain = Hidden(Obj("WheatGrain"));
		// Trigger boxes tagged "wheatplant" at z 4, 5 and 6; being triggers, they get OnTrigger
		// messages rather than collisions.
		wheat.crops = new[] { 4, 5, 6 }.Select(z => Obj("Wheat", z, "wheatplant", 1, true)).ToArray();
		wheat.gameObject.AddComponent<HarvesterFront>().WheatGrain = wheat.WheatGrain;
		return wheat;
	}

	public static void Harvest()
	{
		var wheat = BuildHarvest();
		// Each pass is 38 frames, or 1.1875 units, so after five passes the harvester is near z
		// 5.9, its box reaching into all three plants.
		for (int i = 0; i < 5; i++)
		{
			Drive(wheat.gameObject, 2, 0.6f);
			Say($"harvester at {wheat.transform.position}: grain {wheat.WheatGrain.activeSelf}, plants left {wheat.crops.Count(c => c.activeSelf)}");
		}
	}

	public static GameObject BuildReturn()
	{
		Scene();
		// A trigger box 2 wide at z 5, spanning z 4 to 6.
		Obj("Farm", 5, box: 2, trigger: true).AddComponent<CameBackWithHarv>();
		return Vehicle("Harvester");
	}

	public static void Return()
	{
		var harvester = BuildReturn();
		// Each pass is 80 frames, or 2.5 units: at z 2.5 the harvester's box, 2 to 3, falls short
		// of the farm, and at z 5 it is inside, so the zone is entered once z passes 3.5.
		for (int i = 0; i < 2; i++)
		{
			Drive(harvester, 2, 1.25f);
			Say($"harvester coming back at {harvester.transform.position}");
		}
	}

	public static IdlePloughRotate BuildPlough()
	{
		var canvas = Scene();
		// The plough is a hidden trigger child 1.5 behind the tractor; while hidden it sends no
		// messages and runs no scripts, but it still moves with the tractor.
		var ploughing = Hidden(Obj("Plough", -1.5f, box: 1, trigger: true, parent: Vehicle("Tractor"))).AddComponent<PloughScript>();
		// Patches at z 10, 12 and 14 are solid unit boxes; Plough and the tests count the ones
		// whose MeshRenderer is enabled as shown.
		ploughing.ploughs = new[] { 10, 12, 14 }.Select(z => Obj("Patch", z, "PloughPatch", 1)).ToArray();
		foreach (var patch in ploughing.ploughs)
			patch.AddComponent<MeshRenderer>();
		ploughing.GameController = canvas;
		ploughing.levelHardness = 3;
		// A trigger box 2 wide at z 5, spanning 4 to 6, which the tractor's box reaches once the
		// tractor passes z 3.5.
		var idle = Obj("IdlePlough", 5, box: 2, trigger: true).AddComponent<IdlePloughRotate>();
		idle.Plough = ploughing.gameObject;
		idle.Dialouge = Hidden(Obj("PloughDialog", parent: canvas.gameObject));
		return idle;
	}

	public static void Plough()
	{
		var idle = BuildPlough();
		var ploughing = idle.Plough.GetComponent<PloughScript>();
		var tractor = GameObject.FindWithTag("Player");
		// 1 s standing, then 0.8 s at speed 5, which is 51 frames or about 3.98 units and just
		// enters the idle plough's zone: 1.8 s in all.
		Engine.Step(1);
		Drive(tractor, 5, 0.8f);
		Say($"idle plough faces {idle.transform.rotation * Vector3.forward} after 1.8 s, plough dialog {idle.Dialouge.activeSelf}");
		// No, then Yes, with no frame run between them, before a frame runs at all.
		idle.btnNo();
		idle.btnYes();
		Engine.Step(Engine.Frame);
		Say($"plough on tractor {idle.Plough.activeSelf}, plough dialog {idle.Dialouge.activeSelf}, idle plough {idle.gameObject.activeInHierarchy}, " +
			$"patches shown {ploughing.ploughs.Count(p => p.GetComponent<MeshRenderer>().enabled)}");
		// 15 units in 3 s: the plough, 1.5 behind, sweeps from about z 2.5 to 17.5, across all
		// three patches.
		Drive(tractor, 5, 3);
		Say($"patches shown {ploughing.ploughs.Count(p => p.GetComponent<MeshRenderer>().enabled)}, count {ploughing.check} of {ploughing.levelHardness}");
	}

	public static LoadAnimalFood BuildFeed()
	{
		Scene();
		var loading = Obj("FeedZone", 5, box: 2, trigger: true).AddComponent<LoadAnimalFood>();
		// The trailer is 2 behind the tractor and has its own Rigidbody, so it can be frozen on
		// its own; it has no collider.
		loading.Trailer = Obj("Trailer", -2, parent: Vehicle("Tractor"));
		loading.Trailer.AddComponent<Rigidbody>();
		// Sack places P1 to P5 lie at z -2.8, -2.4, -2.0, -1.6 and -1.2, children of the trailer,
		// so they follow the tractor too.
		var p = Enumerable.Range(0, 5).Select(i => Obj("P" + (i + 1), -2.8f + 0.4f * i, parent: loading.Trailer).transform).ToArray();
		(loading.p1, loading.p2, loading.p3, loading.p4, loading.p5) = (p[0], p[1], p[2], p[3], p[4]);
		loading.AnimalFood = Hidden(Obj("AnimalFood"));
		loading.Button = Hidden(Obj("LoadButton"));
		return loading;
	}

	public static void Feed()
	{
		var loading = BuildFeed();
		var tractor = GameObject.FindWithTag("Player");
		// Up to 7.5 units in 1.5 s; the tractor's box reaches the zone once the tractor passes z
		// 3.5, and the tests expect the tractor to freeze there.
		Drive(tractor, 5, 1.5f);
		Say($"tractor at {tractor.transform.position}, frozen {tractor.GetComponent<Rigidbody>().isKinematic} {loading.Trailer.GetComponent<Rigidbody>().isKinematic}, Load button {loading.Button.activeSelf}");
		// Presses Load as the player would; the tests expect the sacks within 0.5 s and success
		// 1.5 s after that.
		loading.ButtonPressed();
		Engine.Step(0.5f);
		Say($"0.5 s after Load, sacks at {string.Join(" ", Loaded(loading.Trailer).Select(t => t.position))}");
		Engine.Step(1.5f);
		Say("1.5 s later");
	}

	public static Level3 BuildLevel3()
	{
		Scene();
		var level = Obj("Level3").AddComponent<Level3>();
		level.GameController = Obj("GameController").AddComponent<MyGameController>();
		level.hud = Obj("HudCamera").AddComponent<HudCameraScript>();
		level.hud.targets = new[] { Obj("Truck").transform };
		level.button = Obj("Level3Button");
		level.wheat = Obj("Wheat");
		// The mud is a hidden child of the truck the HUD follows.
		level.MudOnTruck = Hidden(Obj("MudOnTruck", parent: level.hud.targets[0].gameObject));
		// Seconds before the mud appears, and then before success.
		level.firstWait = 2;
		level.secondWait = 3;
		return level;
	}

	public static void ThirdLevel()
	{
		var level = BuildLevel3();
		// One frame runs Level3's Start.
		Engine.Step(Engine.Frame);
		Say($"hud script on {level.hud.enabled}, wheat {level.wheat.activeSelf}, button {level.button.activeSelf}");
		level.Level3Button();
		Say($"pressed: wheat {level.wheat.activeSelf}, button {level.button.activeSelf}");
		Engine.Step(level.firstWait);
		Say($"{level.firstWait} s later: mud {level.MudOnTruck.activeSelf}");
		Engine.Step(level.secondWait);
		Say($"{level.secondWait} s after that");
	}

	/// <summary>
	/// Prints each method's name before calling it, so the lines the networks log follow the call
	/// that caused them.
	/// </summary>
	static void Calls(params Action[] calls)
	{
		foreach (var call in calls)
		{
			Console.WriteLine("> AdsTest." + call.Method.Name);
			call();
		}
	}

	public static void Ads()
	{
		// No canvas is needed here; Clear resets the platform to LinuxPlayer, so Android is set
		// after it.
		Engine.Clear();
		Application.platform = RuntimePlatform.Android;
		Obj("AdsLoader").AddComponent<loadAdd>();
		// loadAdd's Start runs in this frame and starts the networks.
		Engine.Step(Engine.Frame);
		Calls(AdsTest._ShowAdMobBanner);
		// _HideAdMobBanner takes a bool, so it cannot go through Calls.
		Console.WriteLine("> AdsTest._HideAdMobBanner(true), (false)");
		AdsTest._HideAdMobBanner(true);
		AdsTest._HideAdMobBanner(false);
		// LoadAdnetwork runs three times because the tests expect each call to swap networks
		// through PlayerPrefs "Adflag".
		Calls(AdsTest._ShowAdmobIntertitial, AdsTest._ShowChartboostIntertitial, AdsTest._LoadChartboostGameOver, AdsTest._ShowLeadboltIntertestial,
			AdsTest.LoadAdnetwork, AdsTest.LoadAdnetwork, AdsTest.LoadAdnetwork, AdsTest.StartSessionLeadbolt, AdsTest.LoadLeadbolt, AdsTest.LoadLeadBolt,
			AdsTest.ExitDialog, AdsTest.MoreApps, AdsTest.RateUs);
		// Off Android, the tests expect every call below to log nothing.
		Application.platform = RuntimePlatform.LinuxPlayer;
		Console.WriteLine("> off Android, these log nothing:");
		Calls(AdsTest.InitializAds, AdsTest._ShowAdMobBanner, AdsTest.LoadAdnetwork, AdsTest.RateUs, AdsTest.LoadLeadBolt);
		AdsTest._HideAdMobBanner(true);
	}
}
