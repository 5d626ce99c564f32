// Stand-in for the Unity engine: vectors, quaternions, Mathf, Color, Rect and Ray.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2(float _x, float _y) { x = _x; y = _y; }

		public static Vector2 zero { get { return new Vector2(0, 0); } }

		public static Vector2 operator +(Vector2 _a, Vector2 _b) { return new Vector2(_a.x + _b.x, _a.y + _b.y); }
		public static Vector2 operator -(Vector2 _a, Vector2 _b) { return new Vector2(_a.x - _b.x, _a.y - _b.y); }
		public static Vector2 operator *(Vector2 _a, float _f) { return new Vector2(_a.x * _f, _a.y * _f); }
		public static Vector2 operator *(float _f, Vector2 _a) { return _a * _f; }
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float _x, float _y, float _z) { x = _x; y = _y; z = _z; }

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		/// <summary>
		/// Any index other than 0 or 1 gives z, and this indexer is internal and read-only. Unity's
		/// public Vector3 indexer throws for an index outside 0 to 2.
		/// </summary>
		internal float this[int _i] { get { return _i == 0 ? x : _i == 1 ? y : z; } }
		internal static Vector3 unit(int _axis) { return new Vector3(_axis == 0 ? 1 : 0, _axis == 1 ? 1 : 0, _axis == 2 ? 1 : 0); }

		public float sqrMagnitude { get { return x * x + y * y + z * z; } }
		public float magnitude { get { return (float)Math.Sqrt(sqrMagnitude); } }
		// A vector too small to normalize becomes zero
		public Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : zero; } }
		public void Normalize() { this = normalized; }

		public static float Dot(Vector3 _a, Vector3 _b) { return _a.x * _b.x + _a.y * _b.y + _a.z * _b.z; }
		public static Vector3 Cross(Vector3 _a, Vector3 _b)
		{
			return new Vector3(_a.y * _b.z - _a.z * _b.y, _a.z * _b.x - _a.x * _b.z, _a.x * _b.y - _a.y * _b.x);
		}

		public static Vector3 operator +(Vector3 _a, Vector3 _b) { return new Vector3(_a.x + _b.x, _a.y + _b.y, _a.z + _b.z); }
		public static Vector3 operator -(Vector3 _a, Vector3 _b) { return new Vector3(_a.x - _b.x, _a.y - _b.y, _a.z - _b.z); }
		public static Vector3 operator -(Vector3 _a) { return new Vector3(-_a.x, -_a.y, -_a.z); }
		public static Vector3 operator *(Vector3 _a, float _f) { return new Vector3(_a.x * _f, _a.y * _f, _a.z * _f); }
		public static Vector3 operator *(float _f, Vector3 _a) { return _a * _f; }
		public static Vector3 operator /(Vector3 _a, float _f) { return new Vector3(_a.x / _f, _a.y / _f, _a.z / _f); }
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion(float _x, float _y, float _z, float _w) { x = _x; y = _y; z = _z; w = _w; }

		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

		public static Quaternion Inverse(Quaternion _q) { return new Quaternion(-_q.x, -_q.y, -_q.z, _q.w); }

		// Degrees; applied Z first, then X, then Y
		public Vector3 eulerAngles {
			get {
				float m12 = 2 * (y * z - x * w);
				float ex, ey, ez;
				if (Math.Abs(m12) < 0.99999f) {
					ex = (float)Math.Asin(-m12);
					ey = (float)Math.Atan2(2 * (x * z + y * w), 1 - 2 * (x * x + y * y));
					ez = (float)Math.Atan2(2 * (x * y + z * w), 1 - 2 * (x * x + z * z));
				} else {
					ex = (float)Math.PI / 2 * -Math.Sign(m12);
					ey = (float)Math.Atan2(-2 * (x * z - y * w), 1 - 2 * (y * y + z * z));
					ez = 0;
				}
				return new Vector3(degrees(ex), degrees(ey), degrees(ez));
			}
			set {
				this = axis(value.y, new Vector3(0, 1, 0)) * axis(value.x, new Vector3(1, 0, 0)) * axis(value.z, new Vector3(0, 0, 1));
			}
		}

		private static float degrees(float _radians)
		{
			float d = _radians * Mathf.Rad2Deg % 360;
			return d < 0 ? d + 360 : d;
		}

		private static Quaternion axis(float _degrees, Vector3 _axis)
		{
			float h = _degrees * Mathf.Deg2Rad / 2, s = (float)Math.Sin(h);
			return new Quaternion(_axis.x * s, _axis.y * s, _axis.z * s, (float)Math.Cos(h));
		}

		// The shortest rotation turning unit _from onto unit _to
		internal static Quaternion fromTo(Vector3 _from, Vector3 _to)
		{
			Vector3 c = Vector3.Cross(_from, _to);
			float w = 1 + Vector3.Dot(_from, _to);
			if (w < 1e-6f) {
				Vector3 p = Vector3.Cross(_from, new Vector3(0, 0, 1));
				c = p.sqrMagnitude > 1e-6f ? p.normalized : new Vector3(0, 1, 0);
				return new Quaternion(c.x, c.y, c.z, 0);
			}
			float m = (float)Math.Sqrt(c.sqrMagnitude + w * w);
			return new Quaternion(c.x / m, c.y / m, c.z / m, w / m);
		}

		public static Quaternion operator *(Quaternion _a, Quaternion _b)
		{
			return new Quaternion(
				_a.w * _b.x + _a.x * _b.w + _a.y * _b.z - _a.z * _b.y,
				_a.w * _b.y - _a.x * _b.z + _a.y * _b.w + _a.z * _b.x,
				_a.w * _b.z + _a.x * _b.y - _a.y * _b.x + _a.z * _b.w,
				_a.w * _b.w - _a.x * _b.x - _a.y * _b.y - _a.z * _b.z);
		}

		public static Vector3 operator *(Quaternion _q, Vector3 _v)
		{
			Vector3 u = new Vector3(_q.x, _q.y, _q.z);
			Vector3 t = 2 * Vector3.Cross(u, _v);
			return _v + _q.w * t + Vector3.Cross(u, t);
		}
	}

	public static class Mathf
	{
		public const float PI = (float)Math.PI;
		public const float Deg2Rad = PI / 180;
		public const float Rad2Deg = 180 / PI;

		public static float Tan(float _f) { return (float)Math.Tan(_f); }
		public static float Sin(float _f) { return (float)Math.Sin(_f); }
		public static float Acos(float _f) { return (float)Math.Acos(_f); }
		public static float Exp(float _f) { return (float)Math.Exp(_f); }
		public static float Pow(float _f, float _p) { return (float)Math.Pow(_f, _p); }
		public static float Abs(float _f) { return Math.Abs(_f); }
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float _r, float _g, float _b, float _a) { r = _r; g = _g; b = _b; a = _a; }

		public static Color red { get { return new Color(1, 0, 0, 1); } }
		public static Color yellow { get { return new Color(1, 0.92f, 0.016f, 1); } }
		public static Color black { get { return new Color(0, 0, 0, 1); } }
		public static Color white { get { return new Color(1, 1, 1, 1); } }
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float _x, float _y, float _width, float _height) { x = _x; y = _y; width = _width; height = _height; }

		public bool Contains(Vector2 _p) { return _p.x >= x && _p.x < x + width && _p.y >= y && _p.y < y + height; }
	}

	public struct Ray
	{
		public Vector3 origin, direction;

		public Ray(Vector3 _origin, Vector3 _direction) { origin = _origin; direction = _direction.normalized; }

		public Vector3 GetPoint(float _distance) { return origin + direction * _distance; }
	}
}
