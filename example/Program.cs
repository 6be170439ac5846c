// The host: plays Unity's part. Scene.Load builds the scene as the scene file would; Main turns typed
// commands into clicks, drags and key presses, runs the frames and prints the screen.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds in code the objects a scene file would hold and wires them into the Controller's fields.
/// Tests call Load once per case, and call it again without clearing PlayerPrefs to act as a later
/// launch.
/// </summary>
public static class Scene {
	/// <summary>
	/// A new object starts as a root in Engine.roots; SetParent moves it under parent, so only
	/// objects given a null parent stay roots.
	/// </summary>
	static GameObject Go (string name, GameObject parent, params Type[] components) {
		GameObject g = new GameObject(name, components);
		if (parent != null) {
			g.transform.SetParent(parent.transform);
		}
		return g;
	}

	static Text Txt (string name, GameObject parent = null) {
		return Go(name, parent, typeof(Text)).GetComponent<Text>();
	}

	/// <summary>
	/// Adds one source level under parent. The first flag of tutorialResetSubjectPause is true only
	/// when tutorial text is given, as for the first level below; the second flag is always false.
	/// </summary>
	static void Level (GameObject parent, string subject, string tutorial, params string[] words) {
		Level l = Go(subject, parent, typeof(Level)).GetComponent<Level>();
		l.Subject = subject;
		l.wordsss = words;
		l.tutorialTxt = tutorial;
		l.tutorialResetSubjectPause = new[] { tutorial != "", false };
	}

	/// <summary>
	/// Engine.Clear runs first, so each Load starts with an empty tree and no pending calls or
	/// keys; saved PlayerPrefs are left as they are.
	/// </summary>
	public static Controller Load () {
		Engine.Clear();
		Controller c = Go("Controller", null, typeof(Controller)).GetComponent<Controller>();
		c.word = "";
		c.cam = Go("cam", null, typeof(Camera), typeof(camera), typeof(Animator));
		c.Overlay = Go("Overlay", null);
		c.HexaParents = Go("HexaParents", null);
		// Templates live under an inactive parent, so Engine.Frame never starts or updates them
		// and FindObjectOfType skips them.
		GameObject prefabs = Go("prefabs", null);
		prefabs.SetActive(false);
		// The tile template's children stay in this order: Image at index 0, Text at index 1,
		// which Show and the tests read with GetChild(1).
		c.Hexa = Go("Hexa", prefabs, typeof(Hexa), typeof(CircleCollider2D), typeof(LineRenderer));
		Go("Image", c.Hexa, typeof(Image));
		Txt("Text", c.Hexa);
		c.splash = Go("splash", prefabs);
		c.animoji = Go("animoji", prefabs);
		c.ingool = Go("ingool", prefabs);

		GameObject levels = Go("levels", null);
		Level(levels, "میوه", "حروف را به هم وصل کن", "سیب", "موز", "انار");
		Level(levels, "حیوان", "", "شیر", "خرس", "اسب");
		Level(levels, "رنگ", "", "آبی", "سبز", "زرد", "سیاه");
		// levelNew gets one empty Level per source level; after launch the tests read each one's
		// words, shuffled letters and positions from these.
		c.levels = Go("levelNew", null);
		for (int i = 0; i < levels.transform.childCount; i++) {
			Go("level", c.levels, typeof(Level));
		}
		LevelHexPlacer placer = Go("LevelHexPlacer", null, typeof(LevelHexPlacer)).GetComponent<LevelHexPlacer>();
		placer.levels = levels;
		placer.levelNew = c.levels;
		placer.distance = 1.1f;
		placer.nearPosHighest = new Vector3[6];
		// Axial cells q, r in -3..3 with |q + r| <= 3 form a hexagon of 37 cells, 36 without the
		// origin. Each maps to x = q + r/2, y = r·√3/2, so neighbours lie 1 apart: q=1, r=0 gives
		// (1, 0), and q=0, r=1 gives (0.5, 0.866), at distance 1.
		placer.Cases = Enumerable.Range(-3, 7).SelectMany(q => Enumerable.Range(-3, 7).Where(r => Math.Abs(q + r) <= 3 && (q != 0 || r != 0)).Select(r => new Vector3(q + r / 2f, r * (float)Math.Sqrt(3) / 2))).ToArray();

		c.lvlStart = Go("lvlStart", null);
		c.lvlStart.SetActive(false);
		c.lvlCounter = Go("lvlCounter", null);
		Go("Image", c.lvlCounter, typeof(Image));
		Txt("Text", c.lvlCounter);
		c.lvlCounter.SetActive(false);

		c.Ui = Go("UiPanels", null, typeof(UiPanels)).GetComponent<UiPanels>();
		c.Ui.uiQuit = Go("uiQuit", null, typeof(Animator));
		c.Ui.uiVote = Go("uiVote", null, typeof(Animator));
		c.Ui.uiMenu = Go("uiMenu", null, typeof(Animator));
		c.Ui.uiStore = Go("uiStore", null, typeof(Animator));
		c.Ui.uiNotify = Go("uiNotify", null, typeof(Animator), typeof(Text));
		c.Ui.uiTutorial = Go("uiTutorial", null, typeof(Animator)).GetComponent<Animator>();
		Txt("Text", c.Ui.uiTutorial.gameObject);
		c.Ui.uiResetSubjectPause = new[] { Go("uiReset", null, typeof(Animator)), Go("uiPause", null, typeof(Animator)) };
		c.Ui.uiSubjectTxt = Txt("uiSubjectTxt");
		c.Ui.uiHintShadow = new[] { Txt("uiHint"), Txt("uiHintShadow") };
		c.Ui.uiCoinsStoreTxt = new[] { Txt("uiCoinsStoreTxt") };
		c.Ui.storePage = "myket://comment?id=YOUR_PACKAGE_NAME";

		c.Music = Go("MusicManager", null, typeof(MusicManager), typeof(AudioSource)).GetComponent<MusicManager>();
		c.Music.source = c.Music.GetComponent<AudioSource>();
		// Every public AudioClip field gets a clip named after the field, so a played sound prints
		// as that field's name.
		foreach (FieldInfo f in typeof(MusicManager).GetFields().Where(f => f.FieldType == typeof(AudioClip))) {
			f.SetValue(c.Music, new AudioClip { name = f.Name });
		}
		c.Ads = Go("AD", null, typeof(AD)).GetComponent<AD>();
		c.NoAdsButton = Go("NoAdsButton", null);
		c.freeCoin = Go("freeCoin", null);
		c.freeCoin.SetActive(false);
		c.cafemyket = Go("cafemyket", null);
		// A zero-length frame starts every active behaviour and runs one Update without moving
		// time on.
		Engine.Frame(0);
		return c;
	}
}

public static class Program {
	static void Main () {
		Controller c = Scene.Load();
		Show(c);
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null) {
			// Commands are 'click Type.Method [arg]', 'drag i j ...' with tile indexes, and 'key
			// Name' with a KeyCode name.
			string[] a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (a.Length > 1 && a[0] == "click") {
				string[] m = a[1].Split('.');
				Type type = typeof(Controller).Assembly.GetType(m[0]);
				MethodInfo method = type.GetMethod(m[1]);
				// Runs on the first active instance of the type. Every parameter is converted from
				// the one argument a[2], so 'click UiPanels.uiStoreInitialize false' opens the
				// store; a method with no parameters never reads a[2].
				method.Invoke(UnityEngine.Object.FindObjectOfType(type), method.GetParameters().Select(p => Convert.ChangeType(a[2], p.ParameterType)).ToArray());
			}
			if (a.Length > 1 && a[0] == "drag") {
				Drag(c, a.Skip(1).Select(int.Parse).ToArray());
			}
			if (a.Length > 1 && a[0] == "key") {
				Engine.Press(Enum.Parse<KeyCode>(a[1]));
			}
			// Each command is followed by up to 50 frames of 0.1 s, five seconds of game time, cut
			// short if the game quits.
			for (int i = 0; i < 50 && !Engine.quit; i++) {
				Engine.Frame(0.1f);
			}
			if (!Engine.quit) {
				Show(c);
			}
		}
	}

	// Presses the first tile, moves over the others with the button held, and lets go; like Unity, only
	// active tiles with their collider on get the mouse.
	public static void Drag (Controller c, params int[] tiles) {
		Engine.MouseButton = true;
		for (int i = 0; i < tiles.Length; i++) {
			GameObject tile = c.HexaParents.transform.GetChild(tiles[i]).gameObject;
			if (tile.activeInHierarchy && tile.GetComponent<CircleCollider2D>().enabled) {
				tile.SendMessage(i == 0 ? "OnMouseDown" : "OnMouseEnter");
			}
		}
		Engine.MouseButton = false;
		// The release goes to the first tile after the button is up, even if that tile was skipped
		// above.
		c.HexaParents.transform.GetChild(tiles[0]).gameObject.SendMessage("OnMouseUp");
	}

	static void Show (Controller c) {
		Console.WriteLine("---- subject: " + c.Ui.uiSubjectTxt.text);
		Console.WriteLine("hints: " + c.Ui.uiHintShadow[0].text);
		Console.WriteLine("coins: " + c.Ui.uiCoinsStoreTxt[0].text.Replace("\n", " "));
		// Each tile prints as index:letter from its second child's Text, or as index:- once it is
		// inactive.
		Console.WriteLine("tiles: " + string.Join(" ", Enumerable.Range(0, c.HexaParents.transform.childCount).Select(i => c.HexaParents.transform.GetChild(i)).Select((t, i) => i + ":" + (t.gameObject.activeSelf ? t.GetChild(1).GetComponent<Text>().text : "-"))));
		Console.WriteLine("notification: " + c.Ui.uiNotify.GetComponent<Text>().text);
		// Lists every object anywhere in the tree, active or not, whose Animator has anim set.
		Console.WriteLine("open: " + string.Join(" ", Engine.All(Engine.roots).Where(g => g.GetComponent<Animator>() != null && g.GetComponent<Animator>().GetBool("anim")).Select(g => g.name)));
		if (c.lvlCounter.activeSelf) {
			Console.WriteLine("level counter: " + c.lvlCounter.transform.GetChild(1).GetComponent<Text>().text);
		}
		if (c.lvlStart.activeSelf) {
			Console.WriteLine("start screen");
		}
	}
}
