// Stand-in for the Unity engine's run time (not Unity's code): scenes, frames, physics,
// timers, animation, and the screen drawn as text.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine.UI;

namespace UnityEngine
{
	public static class Engine
	{
		internal class Timer { public MonoBehaviour owner; public string method; public float left, rate; }

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Timer> timers = new List<Timer>();
		internal static List<GameObject> dying = new List<GameObject>();
		internal static List<(string name, Action build)> scenes = new List<(string, Action)>();
		internal static int building, loadedLevel = -1, pending = -1;
		static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

		public static void AddScene(string name, Action build) => scenes.Add((name, build));

		// Awake then OnEnable for the active objects from index first on, in the order they were made.
		internal static void Wake(int first)
		{
			for (int i = first; i < objects.Count; i++)
				if (!objects[i].awoken && objects[i].activeInHierarchy) Activate(objects[i]);
		}

		internal static void Activate(GameObject g)
		{
			if (!g.activeInHierarchy) return;
			bool first = !g.awoken;
			g.awoken = true;
			foreach (Component c in g.components.ToArray())
			{
				if (first && c is MonoBehaviour m) m.Call("Awake");
				if (c is Behaviour b && b.enabled) b.Enable();
			}
			foreach (Transform child in g.transform.children.ToArray()) Activate(child.gameObject);
		}

		static List<T> Live<T>() => objects.ToArray().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToList();

		public static void Frame()
		{
			float dt = Time.deltaTime;
			foreach (MonoBehaviour b in Live<MonoBehaviour>())
				if (!b.started && b.enabled) { b.started = true; b.Call("Start"); }
			foreach (MonoBehaviour b in Live<MonoBehaviour>())
				if (b.enabled && b.gameObject.activeInHierarchy) b.Call("Update");

			foreach (Rigidbody2D rb in Live<Rigidbody2D>())
			{
				rb.velocity.y -= 9.81f * rb.gravityScale * dt;
				rb.transform.position += new Vector3(rb.velocity.x * dt, rb.velocity.y * dt);
			}
			List<Collider2D> cols = Live<Collider2D>().Where(c => c.enabled).ToList();
			var now = new HashSet<(Collider2D, Collider2D)>();
			foreach (Collider2D a in cols.Where(c => c.GetComponent<Rigidbody2D>() != null))
				foreach (Collider2D b in cols)
					if (a != b && !now.Contains((b, a)) && a.Overlaps(b)) now.Add((a, b));
			foreach (var p in now.Where(p => !touching.Contains(p)).ToList()) Touch(p, "OnTriggerEnter2D");
			foreach (var p in touching.Where(p => !now.Contains(p)).ToList()) Touch(p, "OnTriggerExit2D");
			touching = now;

			if (dt > 0)
				foreach (Timer t in timers.ToArray())
				{
					if (!timers.Contains(t) || (t.left -= dt) > 0) continue;
					if (t.rate < 0) timers.Remove(t); else t.left += t.rate;
					t.owner.Call(t.method);
				}
			foreach (Animator a in Live<Animator>())
				if (a.enabled) a.Advance(a.unscaledTime ? 1 / 60f : dt);

			foreach (GameObject g in dying.ToArray()) Remove(g);
			dying.Clear();
			if (pending >= 0) Load();
		}

		static void Touch((Collider2D a, Collider2D b) p, string method)
		{
			if (p.a.gameObject.activeInHierarchy) p.a.gameObject.Send(method, p.b);
			if (p.b.gameObject.activeInHierarchy) p.b.gameObject.Send(method, p.a);
		}

		static void Remove(GameObject g)
		{
			// Unity calls OnDisable and OnDestroy on a destroyed object; this stub only drops the
			// object and its timers and calls neither.
			objects.Remove(g);
			timers.RemoveAll(t => t.owner.gameObject == g);
			foreach (Transform child in g.transform.children) Remove(child.gameObject);
		}

		// Removes every object that DontDestroyOnLoad did not keep, builds the scene, then wakes it.
		static void Load()
		{
			foreach (GameObject g in objects.Where(g => g.transform.parent == null && !g.kept).ToList()) Remove(g);
			touching.Clear();
			loadedLevel = pending;
			pending = -1;
			int first = objects.Count;
			building++;
			scenes[loadedLevel].build();
			building--;
			Wake(first);
		}

		// The renderer's stand-in: the view in half-unit cells, each sprite as its name's first letter, then the UI.
		public static string Draw()
		{
			var screen = new StringBuilder();
			List<SpriteRenderer> sprites = Live<SpriteRenderer>().Where(s => s.sprite != null && s.isVisible).OrderBy(s => s.sortingOrder).ToList();
			if (sprites.Count > 0)
			{
				Vector3 low = Camera.main.ScreenToWorldPoint(Vector3.zero), high = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height));
				int rows = (int)Math.Ceiling((high.y - low.y) * 2), columns = (int)Math.Ceiling((high.x - low.x) * 2);
				char[][] grid = Enumerable.Range(0, rows).Select(_ => new string('.', columns).ToCharArray()).ToArray();
				foreach (SpriteRenderer s in sprites)
				{
					int row = (int)Math.Floor((high.y - s.transform.position.y) * 2), column = (int)Math.Floor((s.transform.position.x - low.x) * 2);
					grid[Math.Clamp(row, 0, rows - 1)][Math.Clamp(column, 0, columns - 1)] = s.sprite.name[0];
				}
				foreach (char[] line in grid) screen.AppendLine(new string(line));
			}
			foreach (GameObject g in objects.Where(g => g.activeInHierarchy))
			{
				if (g.GetComponent<Text>() is Text t) screen.AppendLine(g.name + ": " + t.text);
				if (g.GetComponent<Image>() is Image i) screen.AppendLine(g.name + ": " + i.sprite?.name);
			}
			return screen.ToString();
		}
	}

	public static class Application
	{
		public static int loadedLevel => Engine.loadedLevel;

		// The load happens at the end of the frame, or of the next one when asked for between frames.
		public static void LoadLevel(int index) => Engine.pending = index;

		public static void LoadLevel(string name) => Engine.pending = Engine.scenes.FindIndex(s => s.name == name);

		/// <summary>
		/// Prints the link instead of opening it in a browser as Unity does.
		/// </summary>
		public static void OpenURL(string url) => Console.WriteLine("open " + url);
	}

	public static class Time
	{
		public static float timeScale = 1;
		/// <summary>
		/// Fixed at 60 frames a second of scaled time; Unity measures each real frame.
		/// </summary>
		public static float deltaTime => timeScale / 60;
	}

	public static class Screen
	{
		/// <summary>
		/// A fixed portrait size, where Unity reads the real screen.
		/// </summary>
		public static int width = 540, height = 960;
	}

	// Set by the start for each frame, from the typed touches.
	public static class Input
	{
		public static bool touching;
		public static Vector3 mousePosition;
		/// <summary>
		/// The button number is ignored: any button reads as the one typed touch, whereas Unity
		/// tells the buttons apart.
		/// </summary>
		public static bool GetMouseButton(int button) => touching;
	}

	public static class Random
	{
		static System.Random random = new System.Random();
		public static void InitState(int seed) => random = new System.Random(seed);
		public static int Range(int min, int max) => random.Next(min, max);
		public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
		public static int RandomRange(int min, int max) => Range(min, max);
	}

	// Kept as key=value lines in a text file in the working folder, so that they last between runs.
	public static class PlayerPrefs
	{
		const string File = "PlayerPrefs.txt";
		static Dictionary<string, int> prefs;

		static Dictionary<string, int> Prefs => prefs ??= System.IO.File.Exists(File)
			? System.IO.File.ReadAllLines(File).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
			: new Dictionary<string, int>();

		public static int GetInt(string key) => Prefs.TryGetValue(key, out int value) ? value : 0;

		public static void SetInt(string key, int value)
		{
			Prefs[key] = value;
			System.IO.File.WriteAllLines(File, Prefs.Select(p => p.Key + "=" + p.Value));
		}

		public static void DeleteAll()
		{
			Prefs.Clear();
			System.IO.File.Delete(File);
		}
	}

	public class HeaderAttribute : Attribute
	{
		/// <summary>
		/// The header text is dropped; Unity shows it in the Inspector.
		/// </summary>
		public HeaderAttribute(string header) { }
	}

	public class HideInInspector : Attribute { }
}
