// The host's part: what Unity does with the game's scenes, which can't be loaded here. It builds each
// scene from the game's real classes (names, tags, children, field values, wired buttons), plays frames
// and reads the start's commands: wait S, click NAME, show. Art and sound are blank placeholders: a
// clip is a name and a length.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Commands act on GameObject.all, which lists inactive objects too. A click on a hidden button
/// therefore still reaches Tap, and Tap turns it down.
/// </summary>
public static class Host {
	/// <summary>
	/// Runs each line read from standard input as a command until input ends.
	/// </summary>
	public static void Main (string[] args) {
		Start(args.Length > 0 ? args[0] : "Menu");
		for (string line; (line = Console.ReadLine()) != null; ) Run(line);
	}

	/// <summary>Loads a scene by name or build index and plays its first frame.</summary>
	public static void Start (string scene) {
		// Engine.Load turns a scene name into its index in this array, and build uses that index
		// in the action array below, so the two must keep the same order. For example,
		// "LoadingScene 5" is index 5 and builds the same Battle as index 4.
		Engine.scenes = new[] { "Menu", "Shop", "LevelSelection", "LevelSelection2", "LoadingScene 4", "LoadingScene 5" };
		Engine.build = level => new Action[] { Menu, Shop, Levels, Levels, Battle, Battle }[level]();
		// A name that parses as an integer is a build index, so "4" loads LoadingScene 4.
		// LoadLevel only records the request. The Frame below loads the scene and plays its first
		// frame.
		if (int.TryParse(scene, out int index)) Application.LoadLevel(index);
		else Application.LoadLevel(scene);
		Engine.Frame();
	}

	public static void Run (string line) {
		// Split with a count of 2 keeps any spaces inside the argument. For example, "click Buy3"
		// gives the word "click" and the argument "Buy3". A bare "show" gives an empty argument.
		var words = line.Trim().Split(' ', 2);
		string arg = words.Length > 1 ? words[1] : "";
		var target = GameObject.all.FirstOrDefault(g => g.name == arg);
		// The number is read with the invariant culture, so "wait 0.5" works under any locale and
		// plays 30 frames at 60 per second. A number that doesn't parse falls through to
		// "unknown".
		if (words[0] == "wait" && float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds)) Engine.Play(seconds);
		else if (line.Trim() == "show") Console.WriteLine(Engine.Show());
		else if (words[0] == "click" && target != null) {
			// A tap that reacts plays one frame, so a level load or an activation that the tap
			// asked for takes effect before the next command.
			if (target.GetComponent<Selectable>()?.Tap() == true) Engine.Frame();
			else Console.WriteLine(arg + " does not react");
		}
		else Console.WriteLine("unknown: " + line);
	}

	/// <summary>
	/// An object made inactive here also hides its children, because activeInHierarchy checks every
	/// parent.
	/// </summary>
	static GameObject Obj (string name, GameObject parent = null, bool active = true) {
		var g = new GameObject(name);
		g.transform.parent = parent?.transform;
		g.SetActive(active);
		return g;
	}

	static GameObject At (GameObject g, float x, float y, float z) {
		g.transform.position = new Vector3(x, y, z);
		return g;
	}

	static T Add<T> (string name, GameObject parent = null) where T : Component, new() => Obj(name, parent).AddComponent<T>();

	/// <summary>
	/// Tap refuses a selectable unless it has an enabled Image, so every UI element gets one.
	/// </summary>
	static T Ui<T> (string name, GameObject parent = null) where T : Selectable, new() {
		var g = Obj(name, parent);
		g.AddComponent<Image>();
		return g.AddComponent<T>();
	}

	static Button Btn (string name, Action onClick, GameObject parent = null) {
		var b = Ui<Button>(name, parent);
		b.onClick = onClick;
		return b;
	}

	static AudioClip Clip (string name, float length = 1) => new AudioClip { name = name, length = length };

	static MultipleSoundControl Music (string name) {
		var music = Add<AudioSource>("Music").gameObject.AddComponent<MultipleSoundControl>();
		// The intro lasts 3 seconds. The menu test's 3.1-second wait relies on this length to get
		// past it.
		music.Sounds = new[] { Clip(name + "Loop", 60), Clip(name + "Intro", 3) };
		return music;
	}

	static void Menu () {
		var music = Music("Menu");
		music.sounds = Ui<Toggle>("Sound");
		music.sounds.onValueChanged = on => music.ToggleSound();
		var maps = Add<SceneManager>("Maps");
		maps.Scene = Enumerable.Range(1, 3).Select(n => Obj("Map" + n, null, false)).ToArray();
		maps.next = Btn("next", maps.nextBtn);
		maps.prev = Btn("prev", maps.prevBtn);
		Btn("play", maps.SelectScene);
		maps.Message = Obj("Message", null, false);
		maps.ClickBtn = Clip("Click");
	}

	static void Shop () {
		var shop = Add<WeaponShop>("WeaponShop");
		shop.guns = Enumerable.Range(0, 5).Select(i => Obj("Gun" + i, null, false)).ToArray();
		// Makes one button per gun, named kind plus index and parented to that gun. A button can
		// only react while its gun is active. The shown flag sets its Image, which Tap also
		// checks. The Lock, UnLock and Equiped rows have no handler, so a tap on them reacts but
		// does nothing.
		Button[] Row (string kind, Action onClick, bool shown) => shop.guns.Select((gun, i) => {
			var b = Btn(kind + i, onClick, gun);
			b.image.enabled = shown;
			return b;
		}).ToArray();
		shop.Buy = Row("Buy", shop.buy, true);
		shop.Lock = Row("Lock", null, true);
		shop.UnLock = Row("UnLock", null, false);
		shop.equip = Row("Equip", shop.equipBtn, false);
		shop.equiped = Row("Equiped", null, false);
		shop.next = Btn("next", shop.NextBtn);
		shop.prev = Btn("prev", shop.PrevBtn);
		shop.CurrentScore = Add<Text>("CurrentScore");
		shop.RequiredScore = Add<Text>("RequiredScore");
		shop.message = Obj("message");
		shop.ClickBtn = Clip("Click");
	}

	static void Levels () {
		for (int n = 1; n <= 5; n++) {
			var button = Btn(n.ToString(), null);
			var level = button.gameObject.AddComponent<levelSelection>();
			// The lambda captures this copy rather than n. Every button would otherwise see the
			// loop's final value, 6.
			int number = n;
			button.onClick = () => level.Selectlevel(number);
			level.ClickBtn = Clip("Click");
		}
		Add<GoogleMobileAdsDemoScript>("AddMob");
		Add<unityAddShow>("UnityAds");
	}

	static void Battle () {
		At(Obj("Player"), 0, 0, -10).tag = "Player";
		Add<GameManager>("GameManager");
		var cam = At(Obj("Main Camera"), 0, 1, -10);
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		var soldier = Add<WayPoint>("SoldierNPC");
		soldier.Points = new[] { At(Obj("Waypoint1"), 0, 0, 6), At(Obj("Waypoint2"), 6, 0, 6), At(Obj("Waypoint3"), 6, 0, 0) };
		soldier.canon = Obj("canon", soldier.gameObject);
		Obj("Rifle", soldier.gameObject);
		Add<Animation>("Soldier", soldier.gameObject);
		soldier.EnemyFire = Clip("EnemyFire");
		soldier.stop = 0.5f;
		var heli = Add<heliAI>("Helicopter");
		heli.heli = At(heli.gameObject, 0, 20, 0).transform;
		heli.destination = new[] { At(Obj("Destination1"), 0, 20, 60), At(Obj("Destination2"), 60, 20, 60), At(Obj("Destination3"), 60, 20, 0) };
		heli.Cannon = Obj("Cannon", heli.gameObject);
		heli.EnemyFire = Clip("EnemyFire");
		heli.stop = 5;
		// The board test expects type 1 at the camera's bottom-left corner and type 2 at its
		// bottom-right.
		Add<bord>("Board1").type = 1;
		Add<bord>("Board2").type = 2;
		var objective = Add<TextTyper>("Objective");
		objective.images = Enumerable.Range(1, 3).Select(n => Obj("ObjectiveImage" + n, objective.gameObject, false)).ToArray();
		var explosion = Add<TimedObjectDestructor>("Explosion");
		explosion.detachChildren = true;
		Obj("Smoke", explosion.gameObject);
		var fire = Btn("Fire", null);
		// The Fire button's handler is the Fire method of the InputControl on the button's own
		// object.
		fire.onClick = fire.gameObject.AddComponent<InputControl>().Fire;
		Music("Battle");
		var pause = Add<SoundManager>("PausePanel");
		// The pause music source sits on the PausePanel object itself, which is where the tests
		// look it up.
		pause.audioSound = pause.gameObject.AddComponent<AudioSource>();
		pause.audioSound.clip = Clip("PauseMusic", 60);
		pause.sound = Ui<Toggle>("PauseSound", pause.gameObject);
		pause.sound.onValueChanged = on => pause.ToggleSound();
	}
}
