// El arranque: hace la parte del motor. Monta la escena en código con los scripts de src/, la corre en el
// bucle del sustituto, lee órdenes escritas y dice en una línea lo que mostraría la pantalla.
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using CnControls;

public class Escena {
	// Capa de las plataformas y el suelo
	const int capaSuelo = 8;

	public GameObject jugador;
	public GameObject camara;
	// Pantalla de ayuda
	public GameObject ayuda;
	public GameObject bandera;

	// Monta la escena como la unen los campos de los scripts
	public static Escena Crear () {
		Escena e = new Escena ();
		// Suelo bajo el jugador
		GameObject suelo = Caja ("suelo", "plataforma", new Vector3 (20f, 1f, 120f), false, false);
		suelo.layer = capaSuelo;
		suelo.transform.position = new Vector3 (10f, -0.5f, 40f);

		// Jugador de 6 de alto: su Y propia mira hacia +z y su X propia hacia arriba
		e.jugador = Caja ("jugador", "Player", new Vector3 (1f, 6f, 1f), false, false);
		e.jugador.transform.position = new Vector3 (10f, 3f, 5f);
		e.jugador.transform.rotation = Quaternion.Euler (0f, 90f, 90f);
		e.jugador.AddComponent<Rigidbody> ();
		e.jugador.AddComponent<AudioSource> ();
		Player p = e.jugador.AddComponent<Player> ();
		p.maxSpeed = 0.25f;
		p.jumpAcceleration = 800f;
		p.groundLayer = 1 << capaSuelo;
		p.groundCheck = Hijo ("pies", e.jugador, -3f);
		p.cabeza = Hijo ("cabeza", e.jugador, 3f);
		p.countText = new GameObject ("letras").AddComponent<Text> ();
		p.countText.text = "LETRAS:";
		p.winText = Oculto ("has ganado");
		p.fallo = Oculto ("fallo");
		p.boton = Oculto ("boton ayuda");
		p.letra = new AudioClip { name = "letra" };
		p.victory = new AudioClip { name = "victory" };
		p.ups = new AudioClip { name = "ups" };

		// Cámara a un lado del jugador
		e.camara = new GameObject ("camara");
		e.camara.transform.position = e.jugador.transform.position + new Vector3 (40f, 4f, 0f);
		CameraControl cam = e.camara.AddComponent<CameraControl> ();
		cam.player = e.jugador;
		cam.ini = new GameObject ("presentacion");
		cam.ayuda = p.boton;

		// Pantalla de ayuda, fuera de la vista
		e.ayuda = new GameObject ("pantalla ayuda");
		e.ayuda.transform.position = new Vector3 (0f, -100f, 0f);
		Boton b = e.ayuda.AddComponent<Boton> ();
		b.player = e.jugador;
		b.boton = p.boton;
		b.botonSalida = Oculto ("boton salida");
		b.botonSalida.AddComponent<Salir> ();

		// Creador de plataformas y sus prefabs
		CreaPlataformas c = new GameObject ("creador").AddComponent<CreaPlataformas> ();
		c.plataformanormal = Caja ("plataforma", "plataforma", new Vector3 (8f, 12f, 10f), false);
		c.plataformanormal.layer = capaSuelo;
		c.bandera = Caja ("bandera", "Pick Up", new Vector3 (1f, 4f, 1f), true);
		c.bandera.AddComponent<Rotacion> ();
		c.F = Letra ("F");
		c.H = Letra ("H");
		c.L = Letra ("L");
		c.T = Letra ("T");
		c.V = Letra ("V");
		c.A = Letra ("A");
		c.I = Letra ("I");
		c.O = Letra ("O");
		// La bandera, sobre la plataforma de arriba
		e.bandera = Object.Instantiate (c.bandera, new Vector3 (10f, 89f, 30f), Quaternion.identity);
		return e;
	}

	// Un objeto con caja de colisión; por defecto, un prefab
	static GameObject Caja (string nombre, string etiqueta, Vector3 escala, bool trigger, bool prefab = true) {
		GameObject o = new GameObject (nombre, prefab);
		o.tag = etiqueta;
		o.transform.localScale = escala;
		o.AddComponent<Collider> ().isTrigger = trigger;
		return o;
	}

	// Una letra: trigger con su etiqueta, que gira y late
	static GameObject Letra (string letra) {
		GameObject o = Caja (letra, letra, new Vector3 (1f, 2f, 2f), true);
		o.AddComponent<RotacionLetras> ();
		o.AddComponent<CambioTamaño> ();
		return o;
	}

	static GameObject Oculto (string nombre) {
		GameObject o = new GameObject (nombre);
		o.SetActive (false);
		return o;
	}

	// Un hijo del jugador sobre su X propia
	static Transform Hijo (string nombre, GameObject padre, float x) {
		Transform t = new GameObject (nombre).transform;
		t.parent = padre.transform;
		t.localPosition = new Vector3 (x, 0f, 0f);
		return t;
	}
}

public static class Programa {
	static Escena escena;

	static void Main () {
		escena = Escena.Crear ();
		// El primer fotograma crea las plataformas y las letras
		Motor.Fotograma ();
		foreach (GameObject o in Motor.Objetos)
			if (o.name == "plataforma" || o.GetComponent<RotacionLetras> () != null)
				System.Console.WriteLine (o.tag + " " + o.transform.position);
		Pantalla ();
		string linea;
		while (!Application.cerrada && (linea = System.Console.ReadLine ()) != null) {
			Orden (linea.Trim ().Split (' ', System.StringSplitOptions.RemoveEmptyEntries));
			Pantalla ();
		}
		if (Application.cerrada)
			System.Console.WriteLine ("Application.Quit: el juego termina");
	}

	static void Orden (string[] palabras) {
		float n = 1f;
		bool entendida = palabras.Length == 1 || palabras.Length == 2 && float.TryParse (palabras[1], NumberStyles.Float, CultureInfo.InvariantCulture, out n);
		Boton b = escena.ayuda.GetComponent<Boton> ();
		switch (entendida ? palabras[0] : "") {
			case "left":
			case "right":
				// El mando, N fotogramas
				CnInputManager.FijarEje ("Horizontal", palabras[0] == "left" ? -1f : 1f);
				Correr ((int) n);
				CnInputManager.FijarEje ("Horizontal", 0f);
				break;
			case "jump":
				CnInputManager.Pulsar ("Jump");
				Correr (1);
				break;
			case "wait":
				Correr ((int) System.Math.Round (n * 60f));
				break;
			// Un botón oculto no recibe clics
			case "help":
				if (b.boton.activeSelf)
					b.Ayuda ();
				break;
			case "exit":
				if (b.botonSalida.activeSelf)
					b.botonSalida.GetComponent<Salir> ().Chao ();
				break;
			default:
				System.Console.WriteLine ("Órdenes: left N, right N, jump, wait S, help, exit");
				break;
		}
	}

	static void Correr (int fotogramas) {
		for (int i = 0; i < fotogramas && !Application.cerrada; i++)
			Motor.Fotograma ();
	}

	// Lo que mostraría la pantalla
	static void Pantalla () {
		Player p = escena.jugador.GetComponent<Player> ();
		AudioClip sonido = escena.jugador.GetComponent<AudioSource> ().sonando;
		System.Console.WriteLine (string.Format (CultureInfo.InvariantCulture,
			"t {0:F2} s | jugador {1} mira a la {10} | camara {2} | {3} | presentacion {4}, boton ayuda {5}, boton salida {6}, fallo {7}, has ganado {8} | sonido {9}",
			Time.time, escena.jugador.transform.position, escena.camara.transform.position, p.countText.text,
			Ve (escena.camara.GetComponent<CameraControl> ().ini), Ve (p.boton), Ve (escena.ayuda.GetComponent<Boton> ().botonSalida),
			Ve (p.fallo), Ve (p.winText), sonido == null ? "-" : sonido.name, p.facingRight ? "derecha" : "izquierda"));
	}

	static string Ve (GameObject o) {
		return o.activeSelf ? "sí" : "no";
	}
}
