// Stand-in for Unity 4's built-in components: renderers, TextMesh, Sprite, Camera, Animation,
// AudioSource, colliders and Physics2D. Nothing is drawn or heard: they keep what they were told.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Texture : Object { }
	public class Texture2D : Texture { }

	public class Sprite : Object
	{
		public Texture2D texture = new Texture2D();
		/// <summary>The sprite's size in world units at scale one.</summary>
		public Vector3 size = Vector3.one;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public int sortingOrder;

		public Bounds bounds
		{
			get
			{
				TextMesh text = GetComponent<TextMesh>();
				// Size comes from the text's character count or the sprite's size field, ignoring
				// rotation, whereas Unity's bounds come from rendered geometry.
				Vector3 size = text ? text.Size() : (this is SpriteRenderer s && s.sprite ? s.sprite.size : Vector3.one);
				return new Bounds(transform.position, Vector3.Scale(size, transform.lossyScale));
			}
		}
	}

	public class MeshRenderer : Renderer { }

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	[RequireComponent(typeof(MeshRenderer))]
	public class TextMesh : Component
	{
		public string text = string.Empty;
		public Color color = Color.white;

		/// <summary>A tenth of a unit a character, per line; its bounds grow with its text.</summary>
		internal Vector3 Size()
		{
			string[] lines = (text ?? string.Empty).Split('\n');
			return new Vector3(lines.Max(l => l.Length) * 0.1f, lines.Length * 0.15f, 0);
		}
	}

	public class Camera : Behaviour
	{
		public bool orthographic = true;
		public float orthographicSize = 5f;
		public float farClipPlane = 1000f;
		public float depth;
		public Rect rect = new Rect(0, 0, 1, 1);

		/// <summary>The enabled camera tagged MainCamera.</summary>
		public static Camera main
		{
			get { return Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera"); }
		}

		private float UnitsPerPixel { get { return 2f * orthographicSize / (rect.height * Screen.height); } }
		private Vector2 PixelCentre
		{
			get { return new Vector2((rect.x + rect.width / 2f) * Screen.width, (rect.y + rect.height / 2f) * Screen.height); }
		}

		/// <summary>
		/// Every camera is treated as orthographic and unrotated, and the orthographic flag is
		/// never read; Unity projects a perspective camera through its field of view.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			Vector2 centre = PixelCentre;
			return new Vector3(c.x + (p.x - centre.x) * UnitsPerPixel, c.y + (p.y - centre.y) * UnitsPerPixel, c.z + p.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			Vector2 centre = PixelCentre;
			return new Vector3(centre.x + (p.x - c.x) / UnitsPerPixel, centre.y + (p.y - c.y) / UnitsPerPixel, p.z - c.z);
		}
	}

	public class Animation : Behaviour
	{
		/// <summary>Every clip played, in order.</summary>
		public readonly List<string> played = new List<string>();
		/// <summary>
		/// Records the name and returns true for any clip, whereas Unity's Play returns false when
		/// there is no such clip.
		/// </summary>
		public bool Play(string animation) { played.Add(animation); return true; }
	}

	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public bool mute;
		public bool isPlaying { get; private set; }
		public bool isPaused { get; private set; }
		/// <summary>The clips that were heard, in order; a muted source plays silently and adds none.</summary>
		public readonly List<string> played = new List<string>();

		public void Play()
		{
			if (!isPaused && clip && !mute) played.Add(clip.name);
			isPlaying = clip;
			isPaused = false;
		}
		public void Pause() { if (isPlaying) { isPlaying = false; isPaused = true; } }
		public void Stop() { isPlaying = isPaused = false; }
		public void PlayOneShot(AudioClip oneShot) { if (oneShot && !mute) played.Add(oneShot.name); }
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
		public Vector3 center;
	}

	public abstract class Collider2D : Behaviour
	{
		public Vector2 center;
		internal abstract bool OverlapPoint(Vector2 point);
		protected Vector2 WorldCentre
		{
			get { Vector3 s = transform.lossyScale; return (Vector2)transform.position + new Vector2(center.x * s.x, center.y * s.y); }
		}
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = Vector2.one;
		internal override bool OverlapPoint(Vector2 p)
		{
			Vector3 s = transform.lossyScale;
			Vector2 c = WorldCentre;
			return System.Math.Abs(p.x - c.x) <= size.x * s.x / 2f && System.Math.Abs(p.y - c.y) <= size.y * s.y / 2f;
		}
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
		internal override bool OverlapPoint(Vector2 p)
		{
			Vector2 d = p - WorldCentre;
			float r = radius * transform.lossyScale.x;
			return d.x * d.x + d.y * d.y <= r * r;
		}
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
		public Transform transform { get { return collider ? collider.transform : null; } }
	}

	public static class Physics2D
	{
		/// <summary>Only the zero-length ray: the nearest enabled 2D collider under the point.</summary>
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
		{
			Collider2D hit = Object.FindObjectsOfType<Collider2D>().Where(c => c.enabled && c.OverlapPoint(origin))
				.OrderBy(c => c.transform.position.z).FirstOrDefault();
			return new RaycastHit2D { collider = hit };
		}
	}
}
