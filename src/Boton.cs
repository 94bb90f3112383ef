using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Boton : MonoBehaviour {
	private Vector3 posicionInicial;

	public GameObject player;
	public GameObject boton;
	public GameObject botonSalida;

	/// <summary>
	/// Stores the current position on every call so the coroutine can put the screen back
	/// afterwards. A second call while help is showing would overwrite it with the help-screen
	/// position.
	/// </summary>
	public void Ayuda() {
		// Guarda la posicion inicial de la pantalla
		posicionInicial = transform.position;
		// Muestra la pantalla de ayuda
		StartCoroutine (MostrarAyuda ());
	}

	/// <summary>
	/// Shows help for a fixed 6 seconds and then restores the buttons and the position, whether or
	/// not the exit button is used.
	/// </summary>
	private IEnumerator MostrarAyuda() {
		// Mueve la pantalla de ayuda a la posicion de la camara
		transform.position = new Vector3 (63.0f, 68.0f, 119.0f);
		// Activa el boton de salida de la pantalla de ayuda
		botonSalida.SetActive (true);
		// Desactiva el boton de ayuda
		boton.SetActive (false);
		// Espera 6 segundos
		yield return new WaitForSeconds (6);
		// Activa el boton de ayuda
		boton.SetActive (true);
		// Desactiva el boton de salida de la pantalla de ayuda
		botonSalida.SetActive (false);
		// Mueve la pantalla de ayuda a su posicion inicial
		transform.position = posicionInicial;


	}
}
