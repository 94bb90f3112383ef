using UnityEngine;


public class RotacionLetras : MonoBehaviour {

	// Controla la rotación de los objetos
	void Update () {
		// Rotación de las letras (45 grados -1 seg)
		transform.Rotate(new Vector3(0.0f, -45.0f, 0.0f) * Time.deltaTime);
	}
}
