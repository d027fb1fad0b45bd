using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using LitJson;
using UnityEngine;

/// <summary>
/// The engine's part: lays out the scene as Unity loads it, runs the frames and hands the player's
/// clicks on as NGUI does. Reads `click NAME` and `wait SECONDS` from standard input.
/// </summary>
public static class Program {
	public const float Frame = 1f / 30;
	static readonly Vector3 Off = new Vector3(1000, 1000, 1000);
	public static GameObject root;
	public static GameManager gm;
	public static UpgradeFriend upgrade;
	public static EndPage end;
	static GameObject[] shown;

	public static void Main() {
		Load();
		Console.WriteLine(Status());
		string line;
		while ((line = Console.ReadLine()) != null) {
			string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
			float seconds = 0;
			if (words.Length == 2 && words[0] == "click") {
				if (!Click(words[1])) Console.WriteLine("nothing named " + words[1] + " is on screen");
			} else if (words.Length == 2 && words[0] == "wait" && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) {
				Wait(seconds);
			} else {
				Console.WriteLine("commands: click NAME, wait SECONDS");
				continue;
			}
			Console.WriteLine(Status());
		}
	}

	/// <summary>Lays the scene out under an inactive root with its fields set, then activates it.</summary>
	public static void Load() {
		root = new GameObject("Root");
		root.SetActive(false);
		GameObject camera = Child("Camera", root);
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		camera.AddComponent<CameraShake>();

		GameObject ui = Child("UI", root);
		GameObject startPage = Child("StartPage", ui), levelPage = Child("LevelPage", ui), gamePage = Child("GamePage", ui);
		GameObject btnStart = Button("btn_start", startPage), btnBack = Button("btn_levelback", levelPage);
		GameObject[] stages = new GameObject[7];
		for (int i = 0; i < stages.Length; i++) stages[i] = Button("stage" + (i + 1), levelPage);

		// GameManager starts before PageManager hides the game page.
		GameObject game = Child("Game", gamePage);
		gm = game.AddComponent<GameManager>();
		GameObjectPool pool = game.AddComponent<GameObjectPool>();
		gm.configTxt = new TextAsset(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "config.json")));
		gm.scene = Child("Scene", game);
		gm.txtHp = Child("lbl_hp", game).AddComponent<UILabel>();
		gm.txtMoney = Child("lbl_money", game).AddComponent<UILabel>();
		gm.stamps = new FriendPostion[4];
		for (int i = 0; i < gm.stamps.Length; i++) {
			GameObject spot = Button("spot" + (i + 1), game);
			spot.transform.localPosition = new Vector3(-330 + 40 * (i % 2), -30 - 50 * i, 0);
			gm.stamps[i] = spot.AddComponent<FriendPostion>();
			gm.stamps[i].id = i;
		}

		// The panels that hide themselves start active but off screen, so that their Start runs.
		GameObject callPanel = Panel("CallFriend", gamePage);
		gm.callFriend = callPanel.AddComponent<CallFriend>();
		List<GameObject> helpers = new List<GameObject>();
		foreach (string key in JsonMapper.ToObject(gm.configTxt.text)["friend"].Keys) helpers.Add(Button(key, callPanel));
		gm.callFriend.characters = helpers.ToArray();
		Child("btn_close", callPanel).AddComponent<BtnCloseParent>();

		GameObject upPanel = Panel("UpgradeFriend", gamePage);
		upgrade = gm.upgradeFriend = upPanel.AddComponent<UpgradeFriend>();
		foreach (FieldInfo f in typeof(UpgradeFriend).GetFields()) {
			if (f.FieldType == typeof(UILabel)) f.SetValue(upgrade, Child(f.Name, upPanel).AddComponent<UILabel>());
		}
		upgrade.friendIcon = Button("friendIcon", upPanel).GetComponent<UISprite>();
		upgrade.btn_upgrade = Button("btn_upgrade", upPanel);
		upgrade.stars = Child("stars", upPanel);
		upgrade.stars.AddComponent<UISpriteAnimation>();
		Child("btn_close", upPanel).AddComponent<BtnCloseParent>();

		GameObject pauseObj = Child("Pause", gamePage);
		PauseComp pause = pauseObj.AddComponent<PauseComp>();
		pause.btn_pause = Button("pausescreen_pause", pauseObj);
		pause.pauseScreen = Panel("pauseScreen", pauseObj);
		pause.bkg = Button("pausescreen_bkg", pause.pauseScreen);
		pause.btn_resume = Button("pausescreen_resume", pause.pauseScreen);
		pause.btn_restart = Button("pausescreen_restart", pause.pauseScreen);
		pause.btn_home = Button("pausescreen_home", pause.pauseScreen);

		GameObject endObj = Panel("EndPage", gamePage);
		end = gm.endPage = endObj.AddComponent<EndPage>();
		end.sprite = endObj.AddComponent<UISprite>();
		end.btn_continue = Button("btn_continue", endObj);
		end.bigwin = Button("bigwin", endObj);
		end.bigwin.SetActive(false);

		// Prefabs under an inactive holder are neither updated nor found.
		GameObject prefabs = Child("Prefabs", root);
		prefabs.SetActive(false);
		Animated<Enemy>("Enemy", prefabs).tag = "enemy";
		Animated<Friend>("Friend", prefabs);
		Child("Bullet", prefabs).AddComponent<Bullet>();
		Child("Catapult", prefabs).AddComponent<Catapult>();
		Child("Dumbbell", prefabs).AddComponent<Dumbbell>();
		Animated<Slipper>("Slipper", prefabs);
		Animated<Craker>("Craker", prefabs);
		Animated<FireBottle>("FireBottle", prefabs);
		GameObject cycle = Button("Cycle", prefabs);
		cycle.AddComponent<TweenAlpha>();
		cycle.AddComponent<TweenScale>();
		cycle.AddComponent<CycleAnim>();
		GameObject txt = Child("txtMoney", prefabs);
		txt.AddComponent<UILabel>();
		txt.AddComponent<TxtAnim>();
		List<GameObject> list = new List<GameObject>();
		foreach (Transform t in prefabs.transform) list.Add(t.gameObject);
		pool.gameObjects = list.ToArray();

		PageManager pages = ui.AddComponent<PageManager>();
		pages.pages = new[] { startPage, levelPage, gamePage };
		pages.btns = new[] { btnStart, btnBack };
		pages.levelBtns = stages;
		shown = new[] { startPage, levelPage, gamePage, callPanel, upPanel, upgrade.stars, pause.pauseScreen, endObj };

		root.SetActive(true);
		Engine.RunFrame(Frame);
	}

	static GameObject Child(string name, GameObject parent) {
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go;
	}

	static GameObject Button(string name, GameObject parent) {
		GameObject go = Child(name, parent);
		go.AddComponent<UISprite>();
		return go;
	}

	/// <summary>An object whose script plays 2D Toolkit animations.</summary>
	static GameObject Animated<T>(string name, GameObject parent) where T : Component, new() {
		GameObject go = Child(name, parent);
		go.AddComponent<tk2dSpriteAnimator>();
		go.AddComponent<T>();
		return go;
	}

	static GameObject Panel(string name, GameObject parent) {
		GameObject go = Child(name, parent);
		go.transform.localPosition = Off;
		return go;
	}

	/// <summary>Active, and not inside a panel moved off screen.</summary>
	static bool OnScreen(GameObject go) {
		for (Transform t = go.transform; t != null; t = t.parent) {
			if (t.localPosition == Off) return false;
		}
		return go.activeInHierarchy;
	}

	static GameObject FindOnScreen(Transform t, string name) {
		if (t.gameObject.name == name && OnScreen(t.gameObject)) return t.gameObject;
		foreach (Transform child in t) {
			GameObject go = FindOnScreen(child, name);
			if (go != null) return go;
		}
		return null;
	}

	/// <summary>Gives a click to the object of that name on screen, as NGUI does, then runs a frame.</summary>
	public static bool Click(string name) {
		GameObject go = FindOnScreen(root.transform, name);
		if (go == null) return false;
		go.SendMessage("OnClick");
		Engine.RunFrame(Frame);
		return true;
	}

	public static void Wait(float seconds) {
		for (int i = (int)Math.Round(seconds / Frame); i > 0; i--) Engine.RunFrame(Frame);
	}

	/// <summary>The pages and panels shown, the labels and the enemies alive.</summary>
	public static string Status() {
		List<string> parts = new List<string>();
		foreach (GameObject go in shown) {
			if (OnScreen(go)) parts.Add(go.name);
		}
		if (OnScreen(end.gameObject)) parts.Add(end.sprite.spriteName + (end.bigwin.activeSelf ? " bigwin" : ""));
		if (OnScreen(upgrade.gameObject)) {
			parts.Add("level " + upgrade.currLv.text + " power " + upgrade.currPow.text + " next " + upgrade.nextPow.text + " cost " + upgrade.cost.text);
		}
		parts.Add("hp " + gm.txtHp.text + " money " + gm.txtMoney.text + " enemies " + GameManager.EnemiesAlive());
		return string.Join(" | ", parts);
	}
}
