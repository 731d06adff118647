// Stand-in for the Unity engine's components (not Unity's code): physics, camera, sprites,
// animation and sound, with the members the game calls. There is no renderer and no sound device.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float gravityScale = 1;
	}

	// A box; a trigger, as all of the game's colliders are.
	public class Collider2D : Behaviour
	{
		public Vector2 size = new Vector2(1, 1);

		public Bounds bounds => new Bounds(transform.position, size);

		internal bool Overlaps(Collider2D other)
		{
			Bounds a = bounds, b = other.bounds;
			return a.min.x < b.max.x && b.min.x < a.max.x && a.min.y < b.max.y && b.min.y < a.max.y;
		}
	}

	// Orthographic, over a portrait screen.
	public class Camera : Behaviour
	{
		public static Camera main;
		public float orthographicSize = 5;

		public Camera() { main = this; }

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x / Screen.width * 2 - 1) * orthographicSize * Screen.width / Screen.height,
				c.y + (p.y / Screen.height * 2 - 1) * orthographicSize);
		}
	}

	public class Sprite : Object { }

	// One unit square around its object.
	public class SpriteRenderer : Component
	{
		public Sprite sprite;
		public Color color;
		public int sortingOrder;

		public bool isVisible => gameObject.activeInHierarchy
			&& GeometryUtility.TestPlanesAABB(GeometryUtility.CalculateFrustumPlanes(Camera.main), new Bounds(transform.position, new Vector2(1, 1)));
	}

	// States given by the start: a length, events (a time and a method called by name), a loop flag.
	// The first state is the default, played when the Animator is enabled or its object activated.
	public class Animator : Behaviour
	{
		class State { public string name; public float length; public bool loop; public (float time, string method)[] events; }

		readonly List<State> states = new List<State>();
		State current;
		float time;
		public bool unscaledTime;

		public void AddState(string name, float length, bool loop, params (float, string)[] events) => states.Add(new State { name = name, length = length, loop = loop, events = events });

		public void Play(string name) => Play(name, 0, 0);

		public void Play(string name, int layer, float normalizedTime)
		{
			current = states.Find(s => s.name == name);
			time = normalizedTime * current.length;
		}

		internal override void Enable()
		{
			if (states.Count > 0) Play(states[0].name);
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) => new AnimatorStateInfo { name = current?.name };

		internal void Advance(float dt)
		{
			State s = current;
			if (s == null) return;
			float from = time;
			time += dt;
			foreach (var e in s.events)
				if (e.time >= from && e.time < time && current == s) gameObject.Send(e.method);
			if (s.loop && time > s.length && current == s) time = 0;
		}
	}

	public struct AnimatorStateInfo
	{
		internal string name;
		public bool IsName(string name) => this.name == name;
	}

	public class AudioClip : Object { }

	// Records what plays.
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1;
		public bool isPlaying { get; private set; }
		public List<AudioClip> oneShots = new List<AudioClip>();

		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
		public void PlayOneShot(AudioClip clip) => oneShots.Add(clip);
	}
}

namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		public Sprite sprite;
	}

	public class Text : Behaviour
	{
		public string text;
	}
}
