// Stand-in for Unity: raycasts and triggers against unit boxes, cameras, lights, renderers and meshes.
// Nothing is drawn; what would be drawn is what `tree` prints.
using System;
using System.Linq;

namespace UnityEngine
{
	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo) => Raycast(ray.origin, ray.direction, out hitInfo);

		// The nearest active collider on the ray; a ray that starts inside a box does not hit it.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit();
			Vector3 d = direction.normalized;
			foreach (Collider c in Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider>()))
			{
				float t = c.Entry(origin, d);
				if (t >= 0 && (hitInfo.collider == null || t < hitInfo.distance))
					hitInfo = new RaycastHit { collider = c, distance = t, point = origin + d * t };
			}
			return hitInfo.collider != null;
		}
	}

	// A box of size one in its object's space.
	public class Collider : Component
	{
		public bool isTrigger;

		internal bool Contains(Vector3 p)
		{
			Vector3 l = transform.InverseTransformPoint(p);
			return Math.Abs(l.x) <= 0.5f && Math.Abs(l.y) <= 0.5f && Math.Abs(l.z) <= 0.5f;
		}

		// Distance along the ray to where it enters the box, or -1.
		internal float Entry(Vector3 origin, Vector3 d)
		{
			Vector3 s = transform.lossyScale;
			if (s.x == 0 || s.y == 0 || s.z == 0) return -1;
			Vector3 o = transform.InverseTransformPoint(origin);
			Vector3 v = Vector3.Divide(Quaternion.Inverse(transform.rotation) * d, s);
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(v[i]) < 1e-9f)
				{
					if (Math.Abs(o[i]) > 0.5f) return -1;
					continue;
				}
				float a = (-0.5f - o[i]) / v[i], b = (0.5f - o[i]) / v[i];
				near = Math.Max(near, Math.Min(a, b));
				far = Math.Min(far, Math.Max(a, b));
			}
			return near <= far && near >= 0 ? near : -1;
		}

		internal override string Describe() => "Collider" + (isTrigger ? " (trigger)" : "");
	}

	public class Rigidbody : Component
	{
		/// <summary>
		/// Holds only freezeRotation; Unity's Rigidbody members such as velocity, mass and AddForce
		/// are absent from this stub.
		/// </summary>
		public bool freezeRotation;
	}

	// A fixed screen of 800 x 600 and a vertical field of view of 60 degrees.
	public class Camera : Behaviour
	{
		internal const float Width = 800, Height = 600, Near = 0.3f;
		static readonly float tan = (float)Math.Tan(Math.PI / 6);

		public static Camera main => Engine.objects.Where(g => g.activeInHierarchy && g.tag == "MainCamera")
			.Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

		Vector3 View(Vector3 screen) =>
			new Vector3((2 * screen.x / Width - 1) * tan * Width / Height, (2 * screen.y / Height - 1) * tan, 1);

		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 d = transform.rotation * View(position);
			return new Ray(transform.position + d * Near, d);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			return new Vector3((l.x / l.z / (tan * Width / Height) + 1) * Width / 2, (l.y / l.z / tan + 1) * Height / 2, l.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position) =>
			transform.position + transform.rotation * (View(position) * position.z);
	}

	public class Light : Behaviour
	{
		internal override string Describe() => "Light " + (enabled ? "on" : "off");
	}

	public class Renderer : Component
	{
		/// <summary>
		/// A plain field, shared by every renderer given the same Material; Unity's
		/// renderer.material instead gives each renderer its own copy on first read.
		/// </summary>
		public Material material = new Material();
		internal override string Describe() => $"Renderer color {material.color}" + (material.mainTexture == null ? "" : $" texture {material.mainTexture.Describe()}");
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
		public Material() { }
		public Material(Material source) { name = source.name; color = source.color; mainTexture = source.mainTexture; }
	}

	public class Texture : Object
	{
		public int width, height;
		internal string Describe() => $"{name} {width}x{height}";
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Sprite : Object { }

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public int[] triangles = new int[0];
	}

	public class MeshFilter : Component
	{
		public Mesh mesh;
		internal override string Describe() => mesh == null ? "MeshFilter (no mesh)" : $"MeshFilter {mesh.vertices.Length} vertices, {mesh.triangles.Length / 3} triangles";
	}
}
