// Stand-in for Unity's rendering, camera, 2D/3D colliders and rigidbodies: only what the game's
// scripts call. Nothing is drawn; bounds and visibility are computed so the scripts see the screen.
using System;
using System.Linq;

namespace UnityEngine
{
	public class Texture : Object
	{
		public int width, height;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Font : Object { }

	public class Material : Object
	{
		public Color color = Color.white;
	}

	/// <summary>A blank placeholder sprite: only its size and name matter.</summary>
	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }
		public Vector2 pivot { get; private set; }
		public float pixelsPerUnit { get; private set; }

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
		{
			return new Sprite { texture = texture, rect = rect, pivot = pivot, pixelsPerUnit = pixelsPerUnit, name = texture == null ? null : texture.name };
		}

		/// <summary>Local bounds: rect / pixelsPerUnit, placed by the normalised pivot.</summary>
		public Bounds bounds
		{
			get
			{
				var size = new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0);
				return new Bounds(new Vector3((0.5f - pivot.x) * size.x, (0.5f - pivot.y) * size.y, 0), size);
			}
		}
	}

	/// <summary>A renderer that shows no sprite: a unit square scaled by its transform, in its material's colour.</summary>
	public class Renderer : Component
	{
		public bool enabled = true;
		public string sortingLayerName = "Default";
		public int sortingOrder;
		[NonSerialized] internal bool visible;
		[NonSerialized] private Material ownMaterial;

		public Material material { get { return ownMaterial ?? (ownMaterial = new Material()); } set { ownMaterial = value; } }

		/// <summary>Whether the renderer was visible to the main camera at the end of the last frame.</summary>
		public bool isVisible { get { return visible; } }

		internal virtual bool ShowsSomething { get { return true; } }
		internal virtual Bounds LocalBounds { get { return new Bounds(Vector3.zero, new Vector3(1, 1, 0)); } }

		public Bounds bounds { get { return Placed(transform, LocalBounds); } }

		/// <summary>Local bounds placed in the world by the transform's position and scale.</summary>
		internal static Bounds Placed(Transform transform, Bounds local)
		{
			var s = transform.lossyScale;
			var size = Vector3.Scale(local.size, s);
			return new Bounds(transform.position + Vector3.Scale(local.center, s), new Vector3(Math.Abs(size.x), Math.Abs(size.y), Math.Abs(size.z)));
		}
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;

		internal override bool ShowsSomething { get { return sprite != null; } }
		internal override Bounds LocalBounds { get { return sprite == null ? new Bounds(Vector3.zero, Vector3.zero) : sprite.bounds; } }
	}

	/// <summary>Shows its particles while the object's ParticleSystem emits.</summary>
	public class ParticleSystemRenderer : Renderer
	{
		internal override bool ShowsSomething { get { var ps = GetComponent<ParticleSystem>(); return ps != null && ps.enableEmission; } }
	}

	public class ParticleSystem : Component
	{
		public bool enableEmission = true;
		public float startSize = 1f;
	}

	/// <summary>An orthographic camera; the main one is the first enabled camera tagged MainCamera.</summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;

		public static Camera main { get { return Engine.FindObjects(typeof(Camera)).Cast<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera")); } }

		private Vector3 HalfView { get { return new Vector3(orthographicSize * Screen.width / Screen.height, orthographicSize, 0); } }

		internal Bounds View { get { return new Bounds(new Vector3(transform.position.x, transform.position.y, 0), HalfView * 2); } }

		public Vector3 ViewportToWorldPoint(Vector3 v)
		{
			var p = transform.position;
			return new Vector3(p.x + (v.x - 0.5f) * 2 * HalfView.x, p.y + (v.y - 0.5f) * 2 * HalfView.y, p.z + v.z);
		}

		public Vector3 WorldToViewportPoint(Vector3 w)
		{
			var p = transform.position;
			return new Vector3((w.x - p.x) / (2 * HalfView.x) + 0.5f, (w.y - p.y) / (2 * HalfView.y) + 0.5f, w.z - p.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 s) { return ViewportToWorldPoint(new Vector3(s.x / Screen.width, s.y / Screen.height, s.z)); }
		public Vector3 ViewportToScreenPoint(Vector3 v) { return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z); }
		public Vector3 WorldToScreenPoint(Vector3 w) { return ViewportToScreenPoint(WorldToViewportPoint(w)); }
	}

	public enum ScreenOrientation { Portrait, LandscapeLeft, AutoRotation }

	public static class Screen
	{
		public static int width { get { return 720; } }
		public static int height { get { return 1280; } }
		public static ScreenOrientation orientation { get; set; }
	}

	public abstract class Collider2D : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public abstract Bounds bounds { get; }
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);
		public Vector2 center;

		public override Bounds bounds { get { return Renderer.Placed(transform, new Bounds(center, new Vector3(size.x, size.y, 0))); } }
	}

	public abstract class Collider : Component
	{
		public bool enabled = true;
		public abstract Bounds bounds { get; }
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
		public Vector3 center;

		public override Bounds bounds { get { return Renderer.Placed(transform, new Bounds(center, size)); } }
	}

	public class Collision2D
	{
		public Collider2D collider { get; internal set; }
		public GameObject gameObject { get { return collider.gameObject; } }
	}

	public class Collision
	{
		public Collider collider { get; internal set; }
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
	}

	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

	/// <summary>Moves by its velocity each frame; no gravity, no bounce.</summary>
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public float mass = 1f;

		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			switch (mode)
			{
				case ForceMode.VelocityChange: velocity += force; break;
				case ForceMode.Impulse: velocity += force / mass; break;
				case ForceMode.Acceleration: velocity += force * Time.deltaTime; break;
				default: velocity += force / mass * Time.deltaTime; break;
			}
		}

		public void AddTorque(Vector3 torque) { angularVelocity += torque / mass * Time.deltaTime; }
	}

	public static class Physics2D
	{
		/// <summary>The enabled collider under the point, nearest the camera, the newest on a tie.</summary>
		public static Collider2D OverlapPoint(Vector2 point)
		{
			return Engine.FindObjects(typeof(Collider2D)).Cast<Collider2D>()
				.Where(c => c.enabled && Contains(c.bounds, point))
				.OrderBy(c => c.transform.position.z).ThenByDescending(c => c.id)
				.FirstOrDefault();
		}

		private static bool Contains(Bounds b, Vector2 p) { return p.x >= b.min.x && p.x <= b.max.x && p.y >= b.min.y && p.y <= b.max.y; }
	}
}
