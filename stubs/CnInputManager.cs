// Sustituto del paquete de entrada CnControls: no es el paquete. El arranque hace de mando: mueve ejes y pulsa botones.
using System.Collections.Generic;

namespace CnControls {
	public static class CnInputManager {
		static readonly Dictionary<string, float> ejes = new Dictionary<string, float> ();
		static readonly HashSet<string> pulsados = new HashSet<string> ();

		// El valor que ha puesto el mando (0 si ninguno)
		public static float GetAxis (string axisName) {
			float valor;
			return ejes.TryGetValue (axisName, out valor) ? valor : 0f;
		}

		// Cierto solo en el fotograma que sigue a la pulsación
		public static bool GetButtonDown (string buttonName) {
			return pulsados.Contains (buttonName);
		}

		public static void FijarEje (string nombre, float valor) {
			ejes[nombre] = valor;
		}

		public static void Pulsar (string nombre) {
			pulsados.Add (nombre);
		}

		internal static void FinFotograma () {
			pulsados.Clear ();
		}

		internal static void Vaciar () {
			ejes.Clear ();
			pulsados.Clear ();
		}
	}
}
