using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using CnControls;

public class Player : MonoBehaviour {
	// Juego iniciado hacia la derecha
	[HideInInspector] public bool facingRight = true;
	// No en el aire
	[HideInInspector] public bool jump = true;
	// Movimiento
	public float moveAcceleration = 100f;
	public float maxSpeed = 5f;
	// Plataforma
	private float groundCheckRadius = 0.2f;
	// Salto
	public float jumpAcceleration = 450f;

	public Quaternion rotar = Quaternion.identity;

	// Velocidad máxima en Y al descender
	public float maxJump = 15.3f;
	// Rigidbody del personaje
	private Rigidbody rb;
	// Botón ayuda
	public GameObject boton;
	// Cartel de fallo
	public GameObject fallo;
	// El jugador esta en el suelo
	private bool grounded;
	// Colisiones de la plataforma
	private Collider[] groundCollisions;
	// Colisiones de la cabeza
	private Collider[] cabezaCollisions;
	// Plataforma
	public LayerMask groundLayer;
	// Detector de plataforma
	public Transform groundCheck;
	// Detector de cabeza
	public Transform cabeza;
	// Flag
	public bool rotado;

	// Cuenta las letras cogidas
	public int count;
	// Cartel de las letras
	public Text countText;
	// Cartel de «Has ganado»
	public GameObject winText;
	// Texto de cogerla letra
	private Text texto;
	// Letras cogidas
	private string F = string.Empty;
	private string H = string.Empty;
	private string L = string.Empty;
	private string T = string.Empty;
	private string V = string.Empty;
	// Sonidos
	public AudioClip letra;
	public AudioClip victory;
	public AudioClip ups;
	private AudioSource fuenteAudio;
	private bool sonidoFinal = true;
	void Awake () {
		// Detecta el Rigidbody del personaje
		rb = GetComponent<Rigidbody>();
		// Detecta el AudioSource del personaje
		fuenteAudio = GetComponent<AudioSource>();
	}

	void Update () {
		// Movimiento lateral
		float move = CnInputManager.GetAxis("Horizontal");

		// Detectar salto
		if (CnInputManager.GetButtonDown("Jump") && grounded) {
			grounded = false;
			rb.AddForce(new Vector3(0, rb.mass*jumpAcceleration, 0));
		}
		// Plataforma del jugador
		groundCollisions = Physics.OverlapSphere(groundCheck.position, groundCheckRadius, groundLayer);
		// Platforms act one-way. The collider becomes solid only when the player is more than 2
		// units above it, so the player can land.
		if (groundCollisions.Length > 0) {
			grounded = true;
			for(int i=0; i<groundCollisions.Length; i++){
				// Si colisiona con una plataforma
				if(groundCollisions[i].CompareTag ("plataforma")){
					// Si la parte inferior del personaje esta por encima de la plataforma entonces hay
					// colisión del cuerpo
					if(transform.position.y > groundCollisions[i].transform.position.y + 2f){
						groundCollisions[i].GetComponent<Collider>().isTrigger = false;
					}
				}
			}
		} else {
			grounded = false;
		}
		// Plataforma de la cabeza
		cabezaCollisions = Physics.OverlapSphere(cabeza.position, groundCheckRadius, groundLayer);
		// When the head touches a platform from below, its collider becomes a trigger, so the jump
		// passes through it.
		if (cabezaCollisions.Length > 0) {
			for(int i=0; i<cabezaCollisions.Length; i++){
				// Si colisiona con una plataforma
				if(cabezaCollisions[i].CompareTag ("plataforma")){
					// Si la parte superior del cuerpo esta por debajo de la plataforma, se traspasa la plataforma
					if(cabeza.position.y > cabezaCollisions[i].transform.position.y + 1f){
					}
					else{
						cabezaCollisions[i].GetComponent<Collider>().isTrigger = true;
					}
				}
			}
		}
		// Cuando recoge las 5 letras y llega arriba suena una melodia
		if (count == 5) {
			// Update runs before LateUpdate in the same frame, and LateUpdate is what clears
			// sonidoFinal.
			if(transform.position.y > 80.5f && grounded && sonidoFinal){
				// Sonido de victoria
				fuenteAudio.clip = victory;
				fuenteAudio.Play();
			}
		}
		// Movimiento hacia la izquierda
		if (move < 0f) {
			if (facingRight)
				Flip ();

			// Movement is along local Y by maxSpeed per frame, so speed depends on frame rate.
			// Flip turns the body 180° about X, which reverses local Y, so the same vector moves
			// the player either way.
			Vector3 velocity = new Vector3(0,maxSpeed,0);
			transform.Translate(velocity);
		}
		// Movimiento hacia la derecha
		if (move > 0f) {
			if (!facingRight)
				Flip ();

			Vector3 velocity = new Vector3(0,maxSpeed,0);
			transform.Translate(velocity);
		}
	}

	void Left () {
		if (facingRight)
			Flip ();
		
		Vector3 velocity = new Vector3(0,maxSpeed,0);
	}
	void Right () {
		if (!facingRight)
			Flip ();
		
		Vector3 velocity = new Vector3(0,maxSpeed,0);
	}
	void Salto () {
		if (grounded) {
			grounded = false;
			rb.AddForce(new Vector3(0, rb.mass*jumpAcceleration, 0));
		}
	}
	// Si se mueve a la izquierda gira el sprite del personaje
	void Flip () {
		// facingRight must change together with the rotation, or the movement checks would flip
		// the player every frame.
		facingRight = !facingRight;

		transform.Rotate (new Vector3 (180, 0, 0));
	}

	void LateUpdate () {
		// Limitar aceleración en el eje Z
		float speed = rb.velocity.z;
		// Clamps horizontal speed to ±maxSpeed and zeroes x velocity, keeping the player on the
		// y–z plane.
		if (rb.velocity.z > maxSpeed){
			speed = maxSpeed;
			rb.velocity = new Vector3(0f,rb.velocity.y,speed);
		}
		else if (rb.velocity.z < -maxSpeed){
			speed = -maxSpeed;
			rb.velocity = new Vector3(0f,rb.velocity.y,speed);
		}
		// Limitar la velocidad en el eje Y al descender
		float accY = rb.velocity.y;
		// Only upward speed above maxJump is capped, and this assignment also zeroes z velocity.
		if (rb.velocity.y > maxJump){
			accY = maxJump;
			rb.velocity = new Vector3(rb.velocity.x,accY,0);
		}
		// Cuando recoge las 5 letras, el jugador vira y suena una melodia
		if (count == 5) {
			// sonidoFinal makes the victory sequence start only once, even though these conditions
			// stay true on later frames.
			if(transform.position.y > 80.5f && grounded && sonidoFinal){
				sonidoFinal = false;
				// Sonido de victoria
				fuenteAudio.clip = victory;
				fuenteAudio.Play();
				// Viro del personaje
				if(facingRight && !rotado){
					transform.Rotate(0,90,0);
					rotado = true;
				}
				else if(!facingRight && !rotado){
					transform.Rotate(0,-90,0);
					rotado = true;
				}
				// Mostrar el texto de victoria y salir del juego
				StartCoroutine(final());
			}
		}
	}
	/// <summary>
	/// Each letter is deactivated on touch, so it cannot trigger again and count rises at most once
	/// per letter. Wrong letters show the error notice but never change count.
	/// </summary>
	void OnTriggerEnter(Collider other) {
		// Esta tocando la letra F
		if (other.gameObject.CompareTag ("F")) {
			other.gameObject.SetActive (false);
			F = "F";
			// Aumenta el número de letras recogidas
			count = count + 1;
			// Muestra el texto de la letra
			SetCountText ();
			// Sonido de recoger letra
			fuenteAudio.clip = letra;
			fuenteAudio.Play();
		}
		// Esta tocando la letra H
		if (other.gameObject.CompareTag ("H")) {
			other.gameObject.SetActive (false);
			H = "H";
			// Aumenta el número de letras recogidas
			count = count + 1;
			// Muestra el texto de la letra
			SetCountText ();
			// Sonido de recoger letra
			fuenteAudio.clip = letra;
			fuenteAudio.Play();
		}
		// Esta tocando la letra L
		if (other.gameObject.CompareTag ("L")) {
			other.gameObject.SetActive (false);
			L = "L";
			// Aumenta el número de letras recogidas
			count = count + 1;
			// Muestra el texto de la letra
			SetCountText ();
			// Sonido de recoger letra
			fuenteAudio.clip = letra;
			fuenteAudio.Play();
		}
		// Esta tocando la letra T
		if (other.gameObject.CompareTag ("T")) {
			other.gameObject.SetActive (false);
			T = "T";
			// Aumenta el número de letras recogidas
			count = count + 1;
			// Muestra el texto de la letra
			SetCountText ();
			// Sonido de recoger letra
			fuenteAudio.clip = letra;
			fuenteAudio.Play();
		}
		// Esta tocando la letra V
		if (other.gameObject.CompareTag ("V")) {
			other.gameObject.SetActive (false);
			V = "V";
			// Aumenta el número de letras recogidas
			count = count + 1;
			// Muestra el texto de la letra
			SetCountText ();
			// Sonido de recoger letra
			fuenteAudio.clip = letra;
			fuenteAudio.Play();
		}

		// Ha fallado
		if (other.gameObject.CompareTag ("A")) {
			other.gameObject.SetActive (false);
			// Muestra que ha fallado
			StartCoroutine ("error");
			// Sonido de fallo
			fuenteAudio.clip = ups;
			fuenteAudio.Play();
		}
		// Ha fallado
		if (other.gameObject.CompareTag ("I")) {
			other.gameObject.SetActive (false);
			// Muestra que ha fallado
			StartCoroutine ("error");
			// Sonido de fallo
			fuenteAudio.clip = ups;
			fuenteAudio.Play();
		}
		// Ha fallado
		if (other.gameObject.CompareTag ("O")) {
			other.gameObject.SetActive (false);
			// Muestra que ha fallado
			StartCoroutine ("error");
			// Sonido de fallo
			fuenteAudio.clip = ups;
			fuenteAudio.Play();
		}

		// Detectar Bandera
		if (other.gameObject.CompareTag ("Pick Up")) {
			other.gameObject.SetActive (false);
		}
	}
	// Mostrar el texto de letras
	void SetCountText () {
		// The letters always appear in the order F H L T V, whatever the pickup order. Uncollected
		// letters add nothing between the separators.
		countText.text = "LETRAS: " + F + " " + H + " " + L + " " + T + " " + V;
	}
	// Cartel de error
	IEnumerator error() {
		fallo.SetActive (true);
		// Espera 3 segundos
		yield return new WaitForSeconds (3);
		fallo.SetActive (false);
	}
	// Cartel de finalización
	IEnumerator final() {
		// Desactiva las partes visuales innecesarias
		boton.SetActive (false);
		// Muestra el cartel de «Has ganado»
		winText.SetActive (true);
		// Detiene el personaje
		rb.velocity = new Vector3(0f,0f,0f);
		// Viro del personaje
		rotar.eulerAngles = new Vector3 (0.0f, 140.0f, 90.0f);
		// The rotation is applied through the Rigidbody and then all axes are frozen, so physics
		// cannot move the player during the final screen.
		rb.rotation = rotar;
		// Congela la posición y rotación del personaje
		rb.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationZ | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationX;
		// Cambia la posición para que quede centrado
		rb.position = new Vector3 (10.0f, 87.0f, 42.0f);
		// Espera 0.5 segundos
		yield return new WaitForSeconds (0.5f);
		// Espera 6 segundos
		yield return new WaitForSeconds (6);
		// Cierra el juego
		Application.Quit ();
	}

}
