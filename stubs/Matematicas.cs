// Sustituto del motor Unity: no es el motor. Vectores, rotaciones y azar, solo lo que piden los scripts y el arranque.
using System.Globalization;

namespace UnityEngine {
	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator + (Vector3 a, Vector3 b) {
			return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator - (Vector3 a, Vector3 b) {
			return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator * (Vector3 a, float f) {
			return new Vector3 (a.x * f, a.y * f, a.z * f);
		}

		public override string ToString () {
			return string.Format (CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
		}
	}

	public struct Quaternion {
		public float x, y, z, w;

		public Quaternion (float x, float y, float z, float w) {
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity {
			get { return new Quaternion (0f, 0f, 0f, 1f); }
		}

		// Se fija con ángulos de Euler en grados
		public Vector3 eulerAngles {
			set { this = Euler (value.x, value.y, value.z); }
		}

		// Orden del motor: primero z, luego x, luego y
		public static Quaternion Euler (float x, float y, float z) {
			return Eje (0f, 1f, 0f, y) * Eje (1f, 0f, 0f, x) * Eje (0f, 0f, 1f, z);
		}

		// Giro de tantos grados sobre un eje unitario
		static Quaternion Eje (float ex, float ey, float ez, float grados) {
			float medio = grados * System.MathF.PI / 360f;
			float s = System.MathF.Sin (medio);
			return new Quaternion (ex * s, ey * s, ez * s, System.MathF.Cos (medio));
		}

		public static Quaternion operator * (Quaternion a, Quaternion b) {
			return new Quaternion (
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		// Gira el vector: v + w·t + q×t, con t = 2·(q×v)
		public static Vector3 operator * (Quaternion q, Vector3 v) {
			Vector3 t = Cruz (q, v) * 2f;
			return v + t * q.w + Cruz (q, t);
		}

		static Vector3 Cruz (Quaternion q, Vector3 v) {
			return new Vector3 (q.y * v.z - q.z * v.y, q.z * v.x - q.x * v.z, q.x * v.y - q.y * v.x);
		}
	}

	public static class Random {
		static readonly System.Random azar = new System.Random ();

		public static float Range (float min, float max) {
			return min + (float) azar.NextDouble () * (max - min);
		}
	}
}
