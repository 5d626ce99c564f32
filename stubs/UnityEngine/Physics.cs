// Stand-in for the Unity engine: colliders, raycasts, layers, rigidbodies and meshes (no simulation).
using System;
using System.IO;
using System.Text.RegularExpressions;

namespace UnityEngine
{
	public struct RaycastHit
	{
		public Vector3 point;
		public Collider collider;
		public float distance;

		public Transform transform { get { return collider.transform; } }
	}

	public static class Physics
	{
		/// <summary>
		/// The mask -1 takes every layer, including layer 2, which Unity's default raycast mask
		/// leaves out.
		/// </summary>
		public static bool Raycast(Ray _ray, out RaycastHit _hit, float _maxDistance) { return Raycast(_ray, out _hit, _maxDistance, -1); }

		// The nearest hit among enabled colliders of active objects on the mask's layers
		public static bool Raycast(Ray _ray, out RaycastHit _hit, float _maxDistance, int _layerMask)
		{
			_hit = new RaycastHit();
			foreach (GameObject g in GameObject.mAll) {
				if (!g.active || (_layerMask & (1 << g.layer)) == 0) continue;
				foreach (Component c in g.mComponents) {
					if (!(c is Collider k) || !k.enabled) continue;
					float d = k.raycast(_ray);
					if (d >= 0 && d <= _maxDistance && (_hit.collider == null || d < _hit.distance)) {
						_hit.collider = k;
						_hit.distance = d;
						_hit.point = _ray.GetPoint(d);
					}
				}
			}
			return _hit.collider != null;
		}
	}

	public struct LayerMask
	{
		// Reads lines like "  User Layer 8: Guilty"
		public static int NameToLayer(string _name)
		{
			foreach (string l in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "ProjectSettings", "TagManager.asset"))) {
				Match m = Regex.Match(l, @"Layer (\d+):(.*)$");
				if (m.Success && m.Groups[2].Value.Trim() == _name) return int.Parse(m.Groups[1].Value);
			}
			return -1;
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;

		// Distance along the ray to the first hit, -1 for none
		internal virtual float raycast(Ray _ray) { return -1; }
	}

	public class BoxCollider : Collider
	{
		// Slabs of the unit box in its local space; a ray starting inside misses, as in the engine
		internal override float raycast(Ray _ray)
		{
			Vector3 o = transform.InverseTransformPoint(_ray.origin);
			Vector3 d = transform.InverseTransformPoint(_ray.origin + _ray.direction) - o;
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			for (int i = 0; i < 3; i++) {
				float h = 0.5f;
				if (d[i] == 0) {
					if (Math.Abs(o[i]) > h) return -1;
					continue;
				}
				float a = (-h - o[i]) / d[i], b = (h - o[i]) / d[i];
				near = Math.Max(near, Math.Min(a, b));
				far = Math.Min(far, Math.Max(a, b));
			}
			return near >= 0 && near <= far ? near : -1;
		}
	}

	public class MeshCollider : Collider
	{
		public Mesh sharedMesh;
		public bool convex;

		// The mesh's world-space triangles, both faces
		internal override float raycast(Ray _ray)
		{
			if (sharedMesh == null) return -1;
			Vector3[] w = Array.ConvertAll(sharedMesh.vertices, v => transform.TransformPoint(v));
			int[] t = sharedMesh.triangles;
			float best = -1;
			for (int i = 0; i + 2 < t.Length; i += 3) {
				Vector3 a = w[t[i]], e1 = w[t[i + 1]] - a, e2 = w[t[i + 2]] - a;
				Vector3 p = Vector3.Cross(_ray.direction, e2), s = _ray.origin - a, q = Vector3.Cross(s, e1);
				float det = Vector3.Dot(e1, p);
				if (det == 0) continue;
				float u = Vector3.Dot(s, p) / det, v = Vector3.Dot(_ray.direction, q) / det, d = Vector3.Dot(e2, q) / det;
				if (u >= 0 && v >= 0 && u + v <= 1 && d >= 0 && (best < 0 || d < best)) best = d;
			}
			return best;
		}
	}

	/// <summary>
	/// It only holds its flags, and nothing in this stub moves a body, unlike Unity, whose physics
	/// applies gravity to a non-kinematic body.
	/// </summary>
	public class Rigidbody : Component
	{
		public bool isKinematic;
		public bool useGravity = true;
	}

	public sealed class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public int[] triangles = new int[0];

		public void Clear()
		{
			vertices = new Vector3[0];
			triangles = new int[0];
		}

		// Normals and bounds are read by nobody here
		public void RecalculateNormals() {}
		public void RecalculateBounds() {}

		internal override Object copy()
		{
			Mesh m = (Mesh)base.copy();
			m.vertices = (Vector3[])vertices.Clone();
			m.triangles = (int[])triangles.Clone();
			return m;
		}

		// Unit cube of half extent .5: four vertices and two triangles a face
		internal static Mesh cube()
		{
			Mesh m = new Mesh { vertices = new Vector3[24], triangles = new int[36] };
			int[] quad = { 0, 1, 2, 0, 2, 3 };
			for (int f = 0; f < 6; f++) {
				float s = f % 2 == 0 ? .5f : -.5f;
				Vector3 n = Vector3.unit(f / 2) * s, a = Vector3.unit((f / 2 + 1) % 3) * .5f, b = Vector3.unit((f / 2 + 2) % 3) * s;
				m.vertices[4 * f] = n - a - b;
				m.vertices[4 * f + 1] = n + a - b;
				m.vertices[4 * f + 2] = n + a + b;
				m.vertices[4 * f + 3] = n - a + b;
				for (int k = 0; k < 6; k++) m.triangles[6 * f + k] = 4 * f + quad[k];
			}
			return m;
		}
	}

	public class MeshFilter : Component
	{
		public Mesh mesh;
	}
}
