// Una prueba por trabajo, y las reglas de las que dependen, sobre la escena que monta el arranque
using System.Linq;
using UnityEngine;
using CnControls;
using Xunit;

/// <summary>
/// xUnit builds a new instance for each test, so the constructor runs before every test. The engine
/// state lives in static fields of Motor, CnInputManager and Application, and every test reads and
/// changes it.
/// </summary>
public class PruebasJuego {
	readonly Escena escena;
	readonly Player jugador;
	readonly Rigidbody cuerpo;

	// Cada prueba, en una escena vacía; el primer fotograma crea las plataformas
	public PruebasJuego () {
		// Vaciar has to run first. Otherwise the scene list, pending coroutines, frame counter,
		// quit flag and input axes would carry over from the previous test.
		Motor.Vaciar ();
		escena = Escena.Crear ();
		jugador = escena.jugador.GetComponent<Player> ();
		cuerpo = escena.jugador.GetComponent<Rigidbody> ();
		// This frame also runs Awake and Start on every script. It leaves the frame counter at 1,
		// so each test starts at Time.time 1/60 s.
		Motor.Fotograma ();
	}

	/// <summary>
	/// This loop does not stop once Application.cerrada is set, unlike Programa.Correr, so tests
	/// can keep running frames after a quit.
	/// </summary>
	static void Correr (int fotogramas) {
		for (int i = 0; i < fotogramas; i++)
			Motor.Fotograma ();
	}

	/// <summary>
	/// Single throws when the tag is missing or repeated, so each letter tag must exist exactly
	/// once. Prefabs never enter Motor.Objetos, but inactive objects do.
	/// </summary>
	static GameObject Uno (string etiqueta) {
		return Motor.Objetos.Single (o => o.tag == etiqueta);
	}

	/// <summary>
	/// Platforms are matched by name and by a Y within 0.01. The ground is named "suelo", so it
	/// never matches.
	/// </summary>
	static GameObject Plataforma (float y) {
		return Motor.Objetos.Single (o => o.name == "plataforma" && System.Math.Abs (o.transform.position.y - y) < 0.01f);
	}

	/// <summary>
	/// Vectors count as equal when they print the same to one decimal. This absorbs small float
	/// error from physics and from rotations.
	/// </summary>
	static void Igual (Vector3 esperado, Vector3 real) {
		Assert.Equal (esperado.ToString (), real.ToString ());
	}

	// Dos rotaciones son iguales si giran igual un vector
	static void Igual (Quaternion esperada, Quaternion real) {
		// Comparing rotated vectors also treats q and -q as equal, because both turn a vector the
		// same way.
		Igual (esperada * new Vector3 (1f, 2f, 3f), real * new Vector3 (1f, 2f, 3f));
	}

	// Pone el objeto sobre el jugador y corre un fotograma
	void Tocar (GameObject o) {
		// Putting the object on the player makes the two boxes overlap. During the next frame's
		// physics step, a trigger collider then sends OnTriggerEnter to the player's scripts.
		o.transform.position = escena.jugador.transform.position;
		Correr (1);
	}

	void Colocar (float y, float z) {
		escena.jugador.transform.position = new Vector3 (10f, y, z);
		cuerpo.velocity = new Vector3 ();
		Correr (1);
	}

	[Fact]
	public void CreaPlataformasYLetras () {
		// The five lower platforms are expected 12.8 apart in height, starting at 12, with z
		// placed anywhere from 17 to 52.
		float[] alturas = { 12f, 24.8f, 37.6f, 50.4f, 63.2f };
		Vector3[] bases = alturas.Select (y => Plataforma (y).transform.position).ToArray ();
		foreach (Vector3 b in bases) {
			Assert.Equal (10.3f, b.x, 3);
			Assert.InRange (b.z, 17f, 52f);
		}
		Igual (new Vector3 (7f, 81f, 30f), Plataforma (81f).transform.position);
		Quaternion rotar = Quaternion.Euler (-90f, 0f, -90f);
		Igual (rotar, Plataforma (81f).transform.rotation);
		// Each tuple gives a letter, the index in bases of the platform it sits on, and its offset
		// from that platform. For example, A on platform 1 is expected at y 24.8 + 7.4 = 32.2 and
		// z 8 less than that platform.
		var letras = new (string letra, int i, float dy, float dz, Quaternion rotacion)[] {
			("F", 0, 7.5f, 0f, Quaternion.identity), ("H", 1, 7.3f, 0f, Quaternion.identity), ("A", 1, 7.4f, -8f, Quaternion.identity),
			("L", 2, 7.2f, 0f, Quaternion.identity), ("T", 3, 7.2f, 0f, Quaternion.identity), ("I", 3, 5.8f, 15f, Quaternion.identity),
			("V", 4, 14.1f, 0f, Quaternion.Euler (-180f, 0f, 0f)), ("O", 4, 10.7f, -9f, rotar) };
		foreach (var l in letras) {
			Transform t = Uno (l.letra).transform;
			Igual (bases[l.i] + new Vector3 (0f, l.dy, l.dz), t.position);
			Igual (l.rotacion, t.rotation);
		}
	}

	[Fact]
	public void CorreYSeDaLaVuelta () {
		// With maxSpeed 0.25, four frames at axis 1 move z by 1.0. One frame at -1 then moves it
		// back 0.25, leaving z + 0.75.
		float z = escena.jugador.transform.position.z;
		CnInputManager.FijarEje ("Horizontal", 1f);
		Correr (4);
		Assert.Equal (z + 4 * jugador.maxSpeed, escena.jugador.transform.position.z, 3);
		Assert.True (jugador.facingRight);
		CnInputManager.FijarEje ("Horizontal", -1f);
		Correr (1);
		Assert.False (jugador.facingRight);
		Assert.Equal (z + 3 * jugador.maxSpeed, escena.jugador.transform.position.z, 3);
		// Al darse la vuelta los pies siguen abajo
		Assert.True (jugador.groundCheck.position.y < escena.jugador.transform.position.y);
	}

	[Fact]
	public void SaltaSoloDesdeElSuelo () {
		CnInputManager.Pulsar ("Jump");
		Correr (1);
		Assert.Equal (jugador.maxJump, cuerpo.velocity.y, 3);
		// En el aire no salta
		Correr (20);
		float v = cuerpo.velocity.y;
		CnInputManager.Pulsar ("Jump");
		Correr (1);
		// A press in the air is ignored, so the only change over the frame is gravity: 9.81 / 60 ≈
		// 0.1635 less.
		Assert.Equal (v - 9.81f / 60f, cuerpo.velocity.y, 3);
		// The player starts at y 3, its half-height of 3 resting on the ground top at 0. A y above
		// 6 means it is well off the ground.
		Assert.True (escena.jugador.transform.position.y > 6f);
	}

	[Fact]
	public void LasPlataformasSoloSePisanDesdeArriba () {
		Collider primera = Plataforma (12f).GetComponent<Collider> ();
		float z = primera.transform.position.z;
		// La cabeza la toca por debajo: se puede atravesar
		Colocar (4f, z);
		Assert.True (primera.isTrigger);
		// Con el jugador a 2 o menos por encima sigue siendo trigger
		Colocar (14f, z);
		Assert.True (primera.isTrigger);
		// Más de 2 por encima se vuelve sólida
		Colocar (14.5f, z);
		Assert.False (primera.isTrigger);
	}

	[Fact]
	public void LateUpdateLimitaLaVelocidad () {
		// Physics runs before Update and LateUpdate. In this frame the player therefore still
		// moves with the unclamped velocity, and only afterwards is x zeroed and z capped at 0.25.
		cuerpo.velocity = new Vector3 (3f, 0f, 9f);
		Correr (1);
		Igual (new Vector3 (0f, 0f, jugador.maxSpeed), cuerpo.velocity);
		cuerpo.velocity = new Vector3 (0f, 0f, -9f);
		Correr (1);
		Assert.Equal (-jugador.maxSpeed, cuerpo.velocity.z);
		cuerpo.velocity = new Vector3 (0f, 30f, 0f);
		Correr (1);
		Assert.Equal (jugador.maxJump, cuerpo.velocity.y);
	}

	[Fact]
	public void LasLetrasBuenasSeCuentanEnOrden () {
		// H is touched first, yet the text reads "F H". Each letter has a fixed slot instead of
		// being appended.
		Tocar (Uno ("H"));
		Tocar (Uno ("F"));
		Assert.Equal (2, jugador.count);
		Assert.Equal ("LETRAS: F H   ", jugador.countText.text);
		Assert.Equal ("letra", escena.jugador.GetComponent<AudioSource> ().sonando.name);
		Assert.False (Motor.Objetos.Any (o => (o.tag == "F" || o.tag == "H") && o.activeSelf));
		// La bandera se oculta
		Tocar (escena.bandera);
		Assert.False (escena.bandera.activeSelf);
	}

	[Fact]
	public void UnaLetraMalaMuestraElFalloSinContar () {
		Tocar (Uno ("A"));
		Assert.Equal (0, jugador.count);
		Assert.Equal ("LETRAS:", jugador.countText.text);
		Assert.Equal ("ups", escena.jugador.GetComponent<AudioSource> ().sonando.name);
		Assert.True (jugador.fallo.activeSelf);
		// The two checks place the hiding between 170 and 180 frames after the touch, about 3 s.
		Correr (170);
		Assert.True (jugador.fallo.activeSelf);
		Correr (10);
		Assert.False (jugador.fallo.activeSelf);
	}

	[Fact]
	public void GanaArribaConLasCincoLetras () {
		// The button is shown only so the test can check that winning hides it.
		jugador.boton.SetActive (true);
		jugador.count = 5;
		Colocar (90f, 30f);
		Assert.Equal ("victory", escena.jugador.GetComponent<AudioSource> ().sonando.name);
		Assert.True (jugador.rotado);
		Assert.True (jugador.winText.activeSelf);
		Assert.False (jugador.boton.activeSelf);
		Igual (new Vector3 (), cuerpo.velocity);
		// The touch happens on frame 1 and the quit comes on frame 391. That is 390 frames later,
		// or 6.5 s.
		Correr (389);
		Assert.False (Application.cerrada);
		Correr (1);
		Assert.True (Application.cerrada);
		// Parado y congelado en su sitio
		Igual (new Vector3 (10f, 87f, 42f), escena.jugador.transform.position);
		Igual (Quaternion.Euler (0f, 140f, 90f), escena.jugador.transform.rotation);
		// Congelado en todos los ejes
		Assert.Equal ((RigidbodyConstraints) 126, cuerpo.constraints);
	}

	[Fact]
	public void SinVictoriaConCuatroLetras () {
		jugador.count = 4;
		Colocar (90f, 30f);
		Correr (400);
		Assert.Null (escena.jugador.GetComponent<AudioSource> ().sonando);
		Assert.False (jugador.winText.activeSelf);
		Assert.False (Application.cerrada);
	}

	[Fact]
	public void LaCamaraSigueYQuitaLaPresentacion () {
		CameraControl camara = escena.camara.GetComponent<CameraControl> ();
		// The offset starts as (40, 4, 0). The camera must keep it while the player runs and
		// jumps.
		Vector3 distancia = escena.camara.transform.position - escena.jugador.transform.position;
		CnInputManager.FijarEje ("Horizontal", 1f);
		CnInputManager.Pulsar ("Jump");
		Correr (30);
		Igual (escena.jugador.transform.position + distancia, escena.camara.transform.position);
		Assert.True (camara.ini.activeSelf);
		// Thirty frames plus 330 frames is 360 frames, or 6 s after the first frame.
		Correr (330);
		Assert.False (camara.ini.activeSelf);
		Assert.True (camara.ayuda.activeSelf);
	}

	[Fact]
	public void LaAyudaSeMuestraSeisSegundos () {
		Correr (360);
		Boton boton = escena.ayuda.GetComponent<Boton> ();
		Vector3 antes = escena.ayuda.transform.position;
		// The call happens outside a frame, with the counter at 361.
		boton.Ayuda ();
		Igual (new Vector3 (63f, 68f, 119f), escena.ayuda.transform.position);
		Assert.True (boton.botonSalida.activeSelf);
		Assert.False (boton.boton.activeSelf);
		// El clic cuenta en el fotograma siguiente
		Correr (361);
		Igual (antes, escena.ayuda.transform.position);
		Assert.False (boton.botonSalida.activeSelf);
		Assert.True (boton.boton.activeSelf);
	}

	[Fact]
	public void SalirCierraElJuego () {
		// No frame is needed, because Chao sets the quit flag directly.
		escena.ayuda.GetComponent<Boton> ().botonSalida.GetComponent<Salir> ().Chao ();
		Assert.True (Application.cerrada);
	}

	[Fact]
	public void LasLetrasLatenYVuelvenASuTamaño () {
		Transform f = Uno ("F").transform;
		float inicial = f.localScale.y, mayor = inicial;
		for (int i = 0; i < 78; i++) {
			Motor.Fotograma ();
			mayor = System.Math.Max (mayor, f.localScale.y);
		}
		// Within 78 frames the scale must peak 0.1 above its start and return to it.
		Assert.Equal (inicial + 0.1f, mayor, 3);
		Assert.Equal (inicial, f.localScale.y, 3);
	}

	[Fact]
	public void LaBanderaYLasLetrasGiran () {
		Transform f = Uno ("F").transform;
		Quaternion bandera = escena.bandera.transform.rotation, letra = f.rotation;
		// Sixty frames is one second. The flag is expected to turn 45° about its own z and each
		// letter -45° about its own y, since both products multiply on the right.
		Correr (60);
		Igual (bandera * Quaternion.Euler (0f, 0f, 45f), escena.bandera.transform.rotation);
		Igual (letra * Quaternion.Euler (0f, -45f, 0f), f.rotation);
	}
}
