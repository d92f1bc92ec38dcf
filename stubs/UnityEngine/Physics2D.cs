// Stand-in for the Unity engine's 2D physics: layers, box colliders, overlap queries and the
// collision message; no bodies or forces.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public struct LayerMask
	{
		public int value;

		public static implicit operator int(LayerMask mask) { return mask.value; }
		public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }

		// Reads the layer names that the host declares; -1 for a name it lacks.
		public static int NameToLayer(string layerName)
		{
			return Array.IndexOf(Host.LayerNames, layerName);
		}
	}

	public class Collider2D : Behaviour { }

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = Vector2.one;
		public Vector2 offset;

		internal Vector2 Center
		{
			get { return (Vector2)transform.position + offset; }
		}
	}

	public class Collision2D
	{
		public Collider2D collider;

		public GameObject gameObject
		{
			get { return collider.gameObject; }
		}
	}

	public static class Physics2D
	{
		public static Collider2D OverlapPoint(Vector2 point, int layerMask)
		{
			return OverlapCircle(point, 0, layerMask);
		}

		public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask)
		{
			return Active().FirstOrDefault(c => (layerMask & 1 << c.gameObject.layer) != 0 && Distance(c, point) <= radius);
		}

		/// <summary>
		/// Only enabled box colliders count here, ignoring rotation and scale; Unity queries every
		/// collider type and applies both.
		/// </summary>
		internal static IEnumerable<BoxCollider2D> Active()
		{
			return Object.FindObjectsOfType<BoxCollider2D>().Where(c => c.enabled);
		}

		static float Distance(BoxCollider2D box, Vector2 point)
		{
			Vector2 d = point - box.Center;
			float x = Math.Max(Math.Abs(d.x) - box.size.x / 2, 0), y = Math.Max(Math.Abs(d.y) - box.size.y / 2, 0);
			return new Vector2(x, y).magnitude;
		}

		internal static bool Overlap(BoxCollider2D a, BoxCollider2D b)
		{
			Vector2 d = a.Center - b.Center;
			return Math.Abs(d.x) <= (a.size.x + b.size.x) / 2 && Math.Abs(d.y) <= (a.size.y + b.size.y) / 2;
		}
	}
}
