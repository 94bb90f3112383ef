// Sustituto del motor Unity: no es el motor. El bucle de fotogramas que correría el motor, a 60 por segundo.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using CnControls;

namespace UnityEngine {
	public static class Motor {
		// Objetos de la escena; los prefabs quedan fuera
		internal static readonly List<GameObject> escena = new List<GameObject> ();
		// Corrutinas en espera y el tiempo de juego en que siguen
		static readonly List<(IEnumerator rutina, double hasta)> corrutinas = new List<(IEnumerator, double)> ();
		internal static int fotogramas;

		public static IEnumerable<GameObject> Objetos {
			get { return escena; }
		}

		// Deja la escena vacía, para las pruebas
		public static void Vaciar () {
			escena.Clear ();
			corrutinas.Clear ();
			fotogramas = 0;
			Application.cerrada = false;
			CnInputManager.Vaciar ();
		}

		// Un fotograma: Awake y Start, física, Update, corrutinas y LateUpdate
		public static void Fotograma () {
			List<MonoBehaviour> nuevos;
			while ((nuevos = Activos<MonoBehaviour> ().Where (m => !m.iniciado).ToList ()).Count > 0) {
				foreach (MonoBehaviour m in nuevos) {
					m.iniciado = true;
					Mensaje (m, "Awake");
				}
				foreach (MonoBehaviour m in nuevos)
					Mensaje (m, "Start");
			}
			foreach (Rigidbody rb in Activos<Rigidbody> ())
				Fisica (rb);
			foreach (MonoBehaviour m in Activos<MonoBehaviour> ())
				Mensaje (m, "Update");
			foreach (var c in corrutinas.Where (c => fotogramas / 60.0 >= c.hasta - 1e-6).ToList ()) {
				corrutinas.Remove (c);
				Seguir (c.rutina);
			}
			foreach (MonoBehaviour m in Activos<MonoBehaviour> ())
				Mensaje (m, "LateUpdate");
			CnInputManager.FinFotograma ();
			fotogramas++;
		}

		// La gravedad y la velocidad mueven el cuerpo; los ejes congelados no se mueven
		static void Fisica (Rigidbody rb) {
			Vector3 antes = rb.transform.position, medio = rb.transform.localScale * 0.5f;
			Vector3 v = rb.velocity + new Vector3 (0f, -9.81f * Time.deltaTime, 0f);
			Vector3 p = antes + v * Time.deltaTime;
			// Al caer sobre un collider sólido queda encima de él
			foreach (Collider c in Colliders ())
				if (!c.isTrigger && c.gameObject != rb.gameObject && v.y <= 0f && p.y > c.transform.position.y && Solapa (p - medio, p + medio, c)) {
					p.y = c.maximo.y + medio.y;
					v.y = 0f;
				}
			if ((rb.constraints & RigidbodyConstraints.FreezePositionX) != 0) {
				p.x = antes.x;
				v.x = 0f;
			}
			if ((rb.constraints & RigidbodyConstraints.FreezePositionY) != 0) {
				p.y = antes.y;
				v.y = 0f;
			}
			if ((rb.constraints & RigidbodyConstraints.FreezePositionZ) != 0) {
				p.z = antes.z;
				v.z = 0f;
			}
			rb.transform.position = p;
			rb.velocity = v;
			// Al empezar a tocar un trigger, OnTriggerEnter en los scripts del cuerpo
			HashSet<Collider> ahora = new HashSet<Collider> (Colliders ().Where (c => c.isTrigger && c.gameObject != rb.gameObject && Solapa (p - medio, p + medio, c)));
			foreach (Collider c in ahora.Except (rb.dentro).ToList ())
				foreach (MonoBehaviour m in rb.gameObject.componentes.OfType<MonoBehaviour> ())
					Mensaje (m, "OnTriggerEnter", c);
			rb.dentro = ahora;
		}

		static bool Solapa (Vector3 min, Vector3 max, Collider c) {
			Vector3 a = c.minimo, b = c.maximo;
			return min.x < b.x && a.x < max.x && min.y < b.y && a.y < max.y && min.z < b.z && a.z < max.z;
		}

		// Los objetos inactivos no cuentan
		static List<T> Activos<T> () {
			return escena.Where (o => o.activeSelf).SelectMany (o => o.componentes.OfType<T> ()).ToList ();
		}

		internal static List<Collider> Colliders () {
			return Activos<Collider> ();
		}

		// Un yield de WaitForSeconds sigue pasado ese tiempo de juego; cualquier otro, en el fotograma siguiente
		internal static void Seguir (IEnumerator rutina) {
			if (!rutina.MoveNext ())
				return;
			WaitForSeconds espera = rutina.Current as WaitForSeconds;
			corrutinas.Add ((rutina, espera != null ? fotogramas / 60.0 + espera.segundos : (fotogramas + 1) / 60.0));
		}

		// Los mensajes se buscan por su nombre, también los privados
		internal static MethodInfo Metodo (object o, string nombre) {
			return o.GetType ().GetMethod (nombre, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		}

		static void Mensaje (MonoBehaviour m, string nombre, params object[] argumentos) {
			MethodInfo metodo = Metodo (m, nombre);
			if (metodo != null && m.gameObject.activeSelf)
				metodo.Invoke (m, argumentos);
		}
	}
}
