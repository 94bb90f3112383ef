using UnityEngine;


public class Salir : MonoBehaviour {

	// Salir del juego
	public void Chao () {
		// Has no effect when running in the Unity editor; it only closes a built player.
		Application.Quit ();
	}
}
