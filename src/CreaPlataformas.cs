using UnityEngine;

public class CreaPlataformas : MonoBehaviour {
	// Plataforma normal
	public GameObject plataformanormal;
	// Bandera
	public GameObject bandera;
	// Letra A
	public GameObject A;
	// Letra I
	public GameObject I;
	// Letra O
	public GameObject O;
	// Letra F
	public GameObject F;
	// Letra H
	public GameObject H;
	// Letra L
	public GameObject L;
	// Letra T
	public GameObject T;
	// Letra V
	public GameObject V;
	// Posición inicial
	private Vector3 originPosition;
	// Número máximo de plataformas
	public int maxPlatforms = 6;

	// Lateralidad de la plataforma
	public float horizontalMin = 17f;
	public float horizontalMax = 52f;

	public float horizontalMin2 = -6f;
	public float horizontalMax2 = 9f;
	// Genera las plataformas
	void Start () {
		// Guarda la posición inicial de la plataforma
		originPosition = transform.position;
		// Crea las plataformas
		SpawnNormal ();
	}
	private bool izda = true;
	public Quaternion rotar = Quaternion.identity;
	public Quaternion rotarV = Quaternion.identity;
	public Quaternion rotarBandera = Quaternion.identity;
	private Vector3 inestablePosition;
	/// <summary>
	/// Platforms chain upwards: each y is 12.8 above the previous platform, except the first at 12.
	/// With an origin y of 0 they sit at 12, 24.8, 37.6, 50.4 and 63.2. z is random within
	/// horizontalMin..horizontalMax, and x stays at 10.3.
	/// </summary>
	private void SpawnNormal () {
		// Definir las rotaciones de las letras
		rotar.eulerAngles = new Vector3(-90.0f, 0.0f, -90.0f);
		// Rotations are set here, before the loop, because the letters V and O and the platforms
		// are instantiated with them.
		rotarV.eulerAngles = new Vector3(-180.0f, 0.0f, 0.0f);
		rotarBandera.eulerAngles = new Vector3(0.0f, 180.0f, 0.0f);
		// Cuando crea una plataforma despues la coloca a la derecha o izquierda,
		// despues crea una nueva plataforma en el lado contrario a la otra 
		// y aumentandole la altura y asi sucesivamente
		for (int i = 0; i < maxPlatforms; i++) {
			// Posicion de la plataforma
			Vector3 spawnPosition = new Vector3(10.3f, 0.0f, Random.Range(horizontalMin, horizontalMax));
			// Aumento de la altura
			spawnPosition.y = originPosition.y + 12.8f;
			// La última plataforma no se crea aquí, se coloca en una posición fija
			if (!(i == 5)) {
				// Primera plataforma aumenta solo 12 la altura
				if(i == 0)
					spawnPosition.y = originPosition.y + 12f;
				// Runs for every index except 5, so with maxPlatforms above 6 the extra platforms
				// are still created, but they carry no letter.
				Instantiate(plataformanormal, spawnPosition, rotar);
			}
			// Para colocar las letras adecuadamente
			switch (i) {
				// Letter heights and z offsets are relative to this platform's spawn position, so
				// they follow the random z.
				case 0:
					Instantiate(F, new Vector3(spawnPosition.x, spawnPosition.y + 7.5f, spawnPosition.z), Quaternion.identity);
					break;
				case 1:
					Instantiate(H, new Vector3(spawnPosition.x, spawnPosition.y + 7.3f, spawnPosition.z), Quaternion.identity);
					Instantiate(A, new Vector3(spawnPosition.x, spawnPosition.y + 7.4f, spawnPosition.z-8f), Quaternion.identity);
					break;
				case 2:
					Instantiate(L, new Vector3(spawnPosition.x, spawnPosition.y + 7.2f, spawnPosition.z), Quaternion.identity);
					break;
				case 3:
					Instantiate(T, new Vector3(spawnPosition.x, spawnPosition.y + 7.2f, spawnPosition.z), Quaternion.identity);
					Instantiate(I, new Vector3(spawnPosition.x, spawnPosition.y + 5.8f, spawnPosition.z + 15f), Quaternion.identity);
					break;
				case 4:
					Instantiate(V, new Vector3(spawnPosition.x, spawnPosition.y + 14.1f, spawnPosition.z), rotarV);
					Instantiate(O, new Vector3(spawnPosition.x, spawnPosition.y + 10.7f, spawnPosition.z-9f), rotar);
					break;
				case 5:
					// The top platform does not depend on the random chain. Player checks for y
					// above 80.5 to detect the finish, which this fixed y of 81 allows.
					Instantiate(plataformanormal, new Vector3(7f, 81f, 30f), rotar);
					break;
				default:
					break;
			}
			// Guarda la posición en la que se ha creado la plataforma
			originPosition = spawnPosition;
		}	
	}
}
