using UnityEngine;


public class Rotacion : MonoBehaviour {

	// Controla la rotación de los objetos
	void Update () {
		// Rotación de la bandera (45 grados 1 seg)
		transform.Rotate(new Vector3(0.0f, 0.0f, 45.0f) * Time.deltaTime);
	}
}
