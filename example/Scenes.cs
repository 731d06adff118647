// The Menu and Game scenes, built from the game's own classes as the editor would wire them,
// with placeholder sprites and clips (named, no art).
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds each scene in code, in place of a scene file. Engine.Load calls a builder while it counts
/// as building, so nothing wakes until the whole scene exists.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// The order sets the level indices: Menu is 0 and Game is 1, the numbers Program's screen
	/// checks and its LoadLevel(0) rely on. Registration must come before any load, which Program's
	/// static constructor ensures.
	/// </summary>
	public static void Register()
	{
		Engine.AddScene("Menu", BuildMenu);
		Engine.AddScene("Game", BuildGame);
	}

	/// <summary>
	/// Places the object at the parent's position plus (x, y). The parent is set first, so the
	/// later position write is taken as world coordinates. For example, a flower made at (0.45,
	/// 0.5) under a pie at (1, 2) lands at (1.45, 2.5).
	/// </summary>
	static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0)
	{
		GameObject g = new GameObject(name);
		g.transform.SetParent(parent);
		g.transform.position = (parent == null ? Vector3.zero : parent.position) + new Vector3(x, y);
		return g;
	}

	/// <summary>
	/// Sprites and clips carry only a name: the text screen prints sprite names, and the music line
	/// prints the clip name.
	/// </summary>
	static Sprite Art(string name) => new Sprite { name = name };

	static AudioClip[] Clips(params string[] names) => names.Select(n => new AudioClip { name = n }).ToArray();

	static Text Label(string name, GameObject parent = null) => Make(name, parent?.transform).AddComponent<Text>();

	/// <summary>
	/// A panel starts hidden and uses its own name as its image. An open panel is then listed as,
	/// for example, "paused: paused", which is what the tests look for.
	/// </summary>
	static GameObject Panel(string name)
	{
		GameObject panel = Make(name);
		panel.AddComponent<Image>().sprite = Art(name);
		panel.SetActive(false);
		return panel;
	}

	static void BuildMenu()
	{
		Make("camera").AddComponent<Camera>();
		Menu menu = Make("menu").AddComponent<Menu>();
		menu.helpObject = Panel("help");
		menu.helpObject.AddComponent<Help>();
		menu.helpAnim = menu.helpObject.AddComponent<Animator>();
		// The first state added, help, is played whenever the panel is activated. helpok calls
		// HelpDone on the panel's behaviours a tenth of a second in.
		menu.helpAnim.AddState("help", 0.1f, false);
		menu.helpAnim.AddState("helpok", 0.1f, false, (0.1f, "HelpDone"));
		menu.soundImage = Make("sound").AddComponent<Image>();
		menu.soundSpr = new[] { Art("sound on"), Art("sound off") };
		SoundManager sound = Make("sound manager").AddComponent<SoundManager>();
		sound.source = sound.gameObject.AddComponent<AudioSource>();
		// The tests see these names on the music line: menu in the menu, game in play, and game
		// over at the end.
		sound.backgroundClip = Clips("menu", "game", "game over");
		sound.effectClip = Clips("bounce", "coin", "flower");
	}

	static void BuildGame()
	{
		GameObject view = Make("camera");
		// The camera comes first because its constructor makes it Camera.main, which the player's
		// placement reads. At the origin, with size 5 on the 540 by 960 screen, the view's left
		// edge is at -2.8125, so the player starts at x 0.4875.
		view.AddComponent<Camera>();
		view.AddComponent<CameraFollow>();

		// Above the fourth pie of the first row, which lies along the bottom of the view, and below
		// the coins of the second.
		GameObject player = Make("player", null, Camera.main.ScreenToWorldPoint(Vector3.zero).x + 3.3f, -3.5f);
		player.tag = "Player";
		SpriteRenderer look = player.AddComponent<SpriteRenderer>();
		look.sprite = Art("player");
		// Draw paints sprites in rising sortingOrder, so 100 puts the player over any pie or coin
		// in the same cell.
		look.sortingOrder = 100;
		player.AddComponent<Animator>().AddState("fly1", 0.5f, true);
		// Only the player has a Rigidbody2D. Gravity therefore moves only the player, and every
		// trigger contact the engine finds has the player on one side.
		player.AddComponent<Rigidbody2D>();
		player.AddComponent<Collider2D>().size = new Vector2(0.4f, 1);
		PlayerController controller = player.AddComponent<PlayerController>();
		// One value per speed level; the tests show a distance of 150 selecting the second.
		controller.speed = new[] { 0.05f, 0.06f, 0.07f };
		controller._gravityScale = new[] { 1f, 1.1f, 1.2f };
		controller.idleSpr = Art("player");
		// Half a unit below the player, and hidden until the tests see an orange-pie bounce turn
		// it on.
		controller.powerEffect = Make("power effect", player.transform, 0, -0.5f);
		controller.powerEffect.AddComponent<SpriteRenderer>().sprite = Art("effect");
		controller.powerEffect.SetActive(false);

		ObjectPooling pool = Make("pooling").AddComponent<ObjectPooling>();
		// Prefab builds each template once and drops it from the scene's objects, so templates
		// never update. Instantiate calls the same builder for every copy. The lists start empty;
		// once the scene runs, the tests find 100 pies and 50 coins in them.
		pool.greenPie = GameObject.Prefab(PiePrefab);
		pool.coin = GameObject.Prefab(CoinPrefab);
		pool.pooledPie = new List<GameObject>();
		pool.pooledCoin = new List<GameObject>();

		GameManager manager = Make("game manager").AddComponent<GameManager>();
		manager.player = player;
		manager.coinText = Label("coins");
		manager.distanceText = Label("distance");
		manager.endPanel = Panel("game over");
		manager.endPanel.AddComponent<ShowAds>();
		Animator endAnim = manager.endPanel.AddComponent<Animator>();
		// Time.deltaTime is timeScale / 60, so if time is stopped this animator still moves at one
		// sixtieth of a second per frame. GameOverShowAds then comes after 0.5 s, which is 30
		// frames.
		endAnim.unscaledTime = true;
		endAnim.AddState("show", 0.5f, false, (0.5f, "GameOverShowAds"));
		manager.coinText1 = Label("end coins", manager.endPanel);
		manager.distanceEnd = Label("end distance", manager.endPanel);
		// Three labels for the best distances, all named top; the screen prints each as a "top:"
		// line.
		manager.topScore = new[] { Label("top", manager.endPanel), Label("top", manager.endPanel), Label("top", manager.endPanel) };
		manager.pausePanel = Panel("paused");

		manager.skyObj = Make("sky");
		GameObject balloon = Make("balloon", manager.skyObj.transform);
		balloon.AddComponent<Image>();
		SkyObject balloonSky = balloon.AddComponent<SkyObject>();
		balloonSky.type = ObjectType.balloon;
		balloonSky.balloonSpr = new[] { Art("balloon 1"), Art("balloon 2"), Art("balloon 3") };
		Animator balloonAnim = balloon.AddComponent<Animator>();
		// Each path calls RandomBalloon on its first frame, because an event at time 0 fires on
		// the first advance. It calls NextBallo at its end. The two paths last 4 and 5 seconds and
		// do not loop.
		balloonAnim.AddState("balloon0", 4, false, (0, "RandomBalloon"), (4, "NextBallo"));
		balloonAnim.AddState("balloon1", 5, false, (0, "RandomBalloon"), (5, "NextBallo"));
		GameObject craft = Make("spacecraft", manager.skyObj.transform);
		craft.AddComponent<Image>().sprite = Art("spacecraft");
		craft.AddComponent<SkyObject>().type = ObjectType.spacecraft;
		// Because it loops, the state resets to 0 once past 6 s, and the event at 0 fires again on
		// the next frame. The spacecraft is placed anew every 6 seconds.
		craft.AddComponent<Animator>().AddState("spacecraft", 6, true, (0, "RandomSpaceCraftPos"));

		// The ads object comes last; its Awake makes it AdsControl.Instance.
		Make("ads").AddComponent<AdsControl>();
	}

	// A pie: its box lets a falling player meet it while more than 0.5 above its centre; the
	// flower's small box stands beside its top, out of reach of a centred landing.
	static GameObject PiePrefab()
	{
		GameObject g = Make("pie");
		Pie pie = g.AddComponent<Pie>();
		pie.spr = g.AddComponent<SpriteRenderer>();
		pie.anim = g.AddComponent<Animator>();
		// The looping pie state is first, so it plays whenever a pooled pie is activated. Each
		// colour state calls PushPlayer at 0.2 s.
		pie.anim.AddState("pie", 1, true);
		foreach (string state in new[] { "green", "orange", "red" })
			pie.anim.AddState(state, 0.2f, false, (0.2f, "PushPlayer"));
		pie.anim.AddState("cflower", 0.5f, false);
		// The flower's warning state runs 0.5 s; cflower1 calls CflowerAttack 0.3 s in.
		pie.anim.AddState("cflower1", 0.3f, false, (0.3f, "CflowerAttack"));
		pie.col = g.AddComponent<Collider2D>();
		pie.col.size = new Vector2(1, 0.8f);
		// Indexed green, orange, red.
		pie.pieSprite = new[] { Art("green pie"), Art("orange pie"), Art("red pie") };
		pie.cflower = Make("cflower", g.transform, 0.45f, 0.5f);
		pie.cflower.tag = "cflower";
		// The flower box spans x from 0.4 to 0.5 past the pie's centre, while the player's box
		// reaches 0.2 to each side of its own centre.
		pie.cflower.AddComponent<Collider2D>().size = new Vector2(0.1f, 0.4f);
		SpriteRenderer flower = pie.cflower.AddComponent<SpriteRenderer>();
		flower.sprite = Art("flower");
		// Order 1 draws the flower over its pie when they share a cell.
		flower.sortingOrder = 1;
		return g;
	}

	static GameObject CoinPrefab()
	{
		GameObject g = Make("coin");
		g.tag = "coin";
		Coin coin = g.AddComponent<Coin>();
		coin.spr = g.AddComponent<SpriteRenderer>();
		coin.spr.sprite = Art("coin");
		coin.anim = g.AddComponent<Animator>();
		// Disappear is called 0.2 s into take.
		coin.anim.AddState("take", 0.2f, false, (0.2f, "Disappear"));
		coin.col = g.AddComponent<Collider2D>();
		coin.col.size = new Vector2(0.5f, 0.5f);
		return g;
	}
}
