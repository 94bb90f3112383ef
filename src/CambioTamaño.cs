using UnityEngine;


public class CambioTamaño : MonoBehaviour {
	// Cuanto aumenta o disminuye
	public float Incremento = 0.01f;
	// Contador del cambio de tamaño
	public int Contador = 1;
	// Aumenta o disminuye
	public bool Aumento = true;

	/// <summary>
	/// The counter runs 1→40 up, then 40→0 down. Each way crosses ten multiples of 4, so the scale
	/// rises by 10×Incremento (0.1 by default) and falls back by the same amount.
	/// </summary>
	void Update () {
		if (Aumento) {
			// Aumenta el contador
			Contador++;
			// Cada 4 contadores aumenta el tamaño del objeto
			if (Contador % 4 == 0) 
				transform.localScale += new Vector3(Incremento, Incremento, Incremento);
			// En el contador 40 activa la disminución
			if (Contador == 40)
				Aumento = false;
		}
		// This is a plain if, not an else. On the frame Aumento turns false at 40, the counter
		// also steps down to 39 in the same Update.
		if (!Aumento) {
			// Disminuye el contador
			Contador--;
			// Cada 4 contadores disminuye el tamaño del objeto
			if (Contador % 4 == 0) 
				transform.localScale += new Vector3(-Incremento, -Incremento, -Incremento);
			// En el contador 0 activa el aumento
			if (Contador == 0)
				Aumento = true;
		}
	}
}
