// Sustituto del motor Unity: no es el motor. El texto de la interfaz, sin dibujo.
namespace UnityEngine.UI {
	public class Text : Component {
		public string text;
	}
}
