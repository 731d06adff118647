// Stand-in for the Unity engine's value types (not Unity's code), with the members the game calls.
namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public static Vector3 zero => new Vector3(0, 0);
		public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
	}

	// Nothing reads a colour: there is no renderer.
	public struct Color { }

	public struct Color32
	{
		public Color32(byte r, byte g, byte b, byte a) { }
		public static implicit operator Color(Color32 c) => new Color();
	}

	// An axis-aligned box in the plane.
	public struct Bounds
	{
		internal Vector3 min, max;
		internal Bounds(Vector3 center, Vector2 size)
		{
			min = new Vector3(center.x - size.x / 2, center.y - size.y / 2);
			max = new Vector3(center.x + size.x / 2, center.y + size.y / 2);
		}
	}

	// A side of the view: the points p with normal . p + distance >= 0 are inside.
	public struct Plane
	{
		internal Vector2 normal;
		internal float distance;
		internal Plane(float x, float y, float distance) { normal = new Vector2(x, y); this.distance = distance; }
	}

	public static class GeometryUtility
	{
		public static Plane[] CalculateFrustumPlanes(Camera camera)
		{
			Vector3 low = camera.ScreenToWorldPoint(Vector3.zero), high = camera.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height));
			return new[] { new Plane(1, 0, -low.x), new Plane(-1, 0, high.x), new Plane(0, 1, -low.y), new Plane(0, -1, high.y) };
		}

		public static bool TestPlanesAABB(Plane[] planes, Bounds bounds)
		{
			foreach (Plane p in planes)
			{
				float x = p.normal.x > 0 ? bounds.max.x : bounds.min.x, y = p.normal.y > 0 ? bounds.max.y : bounds.min.y;
				if (p.normal.x * x + p.normal.y * y + p.distance < 0) return false;
			}
			return true;
		}
	}
}
