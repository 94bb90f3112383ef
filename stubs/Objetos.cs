// Sustituto del motor Unity: no es el motor. Objetos, componentes, física sencilla, sonido y tiempo, solo lo que piden los scripts y el arranque.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public class Object {
		public string name;

		// Pone en la escena una copia del prefab: etiqueta, capa, escala y cada componente
		public static GameObject Instantiate (GameObject original, Vector3 position, Quaternion rotation) {
			GameObject copia = new GameObject (original.name);
			copia.tag = original.tag;
			copia.layer = original.layer;
			copia.SetActive (original.activeSelf);
			copia.transform.position = position;
			copia.transform.rotation = rotation;
			copia.transform.localScale = original.transform.localScale;
			foreach (Component c in original.componentes)
				copia.componentes.Add (c.Copiar (copia));
			return copia;
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public int layer;
		public readonly Transform transform;
		public bool activeSelf { get; private set; } = true;
		internal readonly List<Component> componentes = new List<Component> ();

		// Un prefab queda fuera de la escena
		public GameObject (string name, bool prefab = false) {
			this.name = name;
			transform = new Transform { gameObject = this };
			if (!prefab)
				Motor.escena.Add (this);
		}

		public void SetActive (bool value) {
			activeSelf = value;
		}

		public bool CompareTag (string tag) {
			return this.tag == tag;
		}

		public T GetComponent<T> () where T : Component {
			foreach (Component c in componentes)
				if (c is T encontrado)
					return encontrado;
			return null;
		}

		public T AddComponent<T> () where T : Component, new () {
			T c = new T ();
			c.gameObject = this;
			componentes.Add (c);
			return c;
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		// Awake y Start ya llamados
		internal bool iniciado;

		public Transform transform {
			get { return gameObject.transform; }
		}

		public bool CompareTag (string tag) {
			return gameObject.CompareTag (tag);
		}

		public T GetComponent<T> () where T : Component {
			return gameObject.GetComponent<T> ();
		}

		internal Component Copiar (GameObject destino) {
			Component c = (Component) MemberwiseClone ();
			c.gameObject = destino;
			c.iniciado = false;
			return c;
		}
	}

	public class Transform : Component {
		public Transform parent;
		public Vector3 localPosition;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = new Vector3 (1f, 1f, 1f);

		// En el mundo: la posición del padre más su rotación por la posición local
		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
			set {
				if (parent == null)
					localPosition = value;
				else {
					// La rotación inversa del padre
					Quaternion r = parent.rotation;
					localPosition = new Quaternion (-r.x, -r.y, -r.z, r.w) * (value - parent.position);
				}
			}
		}

		// A lo largo de sus propios ejes
		public void Translate (Vector3 translation) {
			position = position + rotation * translation;
		}

		// Sobre sus propios ejes
		public void Rotate (Vector3 eulers) {
			rotation = rotation * Quaternion.Euler (eulers.x, eulers.y, eulers.z);
		}

		public void Rotate (float xAngle, float yAngle, float zAngle) {
			Rotate (new Vector3 (xAngle, yAngle, zAngle));
		}
	}

	public class MonoBehaviour : Component {
		// Corre hasta el primer yield en el acto
		public void StartCoroutine (IEnumerator routine) {
			Motor.Seguir (routine);
		}

		public void StartCoroutine (string methodName) {
			StartCoroutine ((IEnumerator) Motor.Metodo (this, methodName).Invoke (this, null));
		}
	}

	public class HideInInspector : System.Attribute {
	}

	[System.Flags]
	public enum RigidbodyConstraints {
		FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
		FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64
	}

	public class Rigidbody : Component {
		public float mass = 1f;
		public Vector3 velocity;
		public RigidbodyConstraints constraints;
		// Los triggers que toca su caja
		internal HashSet<Collider> dentro = new HashSet<Collider> ();

		public Vector3 position {
			set { transform.position = value; }
		}

		public Quaternion rotation {
			set { transform.rotation = value; }
		}

		// El modo de fuerza por defecto: un paso fijo de 0.02 s
		public void AddForce (Vector3 force) {
			velocity = velocity + force * (0.02f / mass);
		}
	}

	// Su caja es la posición ± la mitad de la escala, sin contar la rotación
	public class Collider : Component {
		public bool isTrigger;

		internal Vector3 minimo {
			get { return transform.position - transform.localScale * 0.5f; }
		}

		internal Vector3 maximo {
			get { return transform.position + transform.localScale * 0.5f; }
		}
	}

	public struct LayerMask {
		public int value;

		public static implicit operator int (LayerMask mascara) {
			return mascara.value;
		}

		public static implicit operator LayerMask (int valor) {
			return new LayerMask { value = valor };
		}
	}

	public static class Physics {
		// Los colliders de objetos activos, en una capa de la máscara, cuya caja toca la esfera
		public static Collider[] OverlapSphere (Vector3 position, float radius, int layerMask) {
			List<Collider> tocados = new List<Collider> ();
			foreach (Collider c in Motor.Colliders ()) {
				Vector3 a = c.minimo, b = c.maximo;
				Vector3 d = position - new Vector3 (System.Math.Clamp (position.x, a.x, b.x), System.Math.Clamp (position.y, a.y, b.y), System.Math.Clamp (position.z, a.z, b.z));
				if ((layerMask & (1 << c.gameObject.layer)) != 0 && d.x * d.x + d.y * d.y + d.z * d.z <= radius * radius)
					tocados.Add (c);
			}
			return tocados.ToArray ();
		}
	}

	public class AudioClip : Object {
	}

	public class AudioSource : Component {
		public AudioClip clip;
		// El último sonido puesto a sonar
		public AudioClip sonando { get; private set; }

		public void Play () {
			sonando = clip;
		}
	}

	public class WaitForSeconds {
		internal readonly float segundos;

		public WaitForSeconds (float seconds) {
			segundos = seconds;
		}
	}

	public static class Application {
		// Se ha pedido cerrar el juego: el arranque se para
		public static bool cerrada { get; internal set; }

		public static void Quit () {
			cerrada = true;
		}
	}

	// 60 fotogramas por segundo
	public static class Time {
		public static float deltaTime {
			get { return 1f / 60f; }
		}

		public static float time {
			get { return Motor.fotogramas * deltaTime; }
		}
	}
}
