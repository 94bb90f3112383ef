using UnityEngine;
using System.Collections;

public class CameraControl : MonoBehaviour {
	public GameObject player;
	public GameObject ini;
	public GameObject ayuda;
	private Vector3 offset;
	private Vector3 posicionInicial;

	void Start () {
		// The offset is fixed once at Start, so the camera keeps this distance from the player
		// while it follows.
		offset = transform.position - player.transform.position;
		// Ocultar la pantalla de presentación tras 6 segundos
		StartCoroutine (inicio());
	}
	// Mueve la camara a la altura del jugador
	void LateUpdate () {
		// Following stops once the camera's z reaches 87 or more. The camera then no longer moves,
		// so it stays stopped from then on.
		if(transform.position.z < 87)
			transform.position = player.transform.position + offset;
	}

	IEnumerator inicio() {
		// Tras 6 segundos oculta la pantalla de presentación y muestra la de ayuda
		yield return new WaitForSeconds (6);
		ini.SetActive (false);
		ayuda.SetActive (true);
	
	}

}
