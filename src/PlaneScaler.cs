/*
 * Grows or shrinks the object in x and y by the change in the camera's orthographic size since
 * Start, times mult, and leaves z scale alone. For example, a start scale of 1, a base size of 5,
 * a current size of 6 and mult 0.2 give a scale of 1.2.
 */
using UnityEngine;

public class PlaneScaler : MonoBehaviour {
	public Camera cam;											//odwolanie do kamery w ktorej jest zdefiniowany rozmiar orto
	public float mult;											//mnoznik
	Vector3 start_size;											//bazowa wartosc skali obiektu
	float orto;													//bazowa wartosc orto

	void Start () {												//przypisujemy wartosci bazowym

		start_size = transform.localScale;
		orto = cam.orthographicSize;
	}
	
	void Update () {											//metoda wykonuje sie co klatke
		// This is zero while the size still equals the value read in Start, so the original scale
		// is kept.
		float scalefactor = (cam.orthographicSize - orto) * mult; //roznica obecnego i bazowego orto pomnozona przez mnoznik
		Vector3 newScale = start_size;														//zmienna wartosci obecnej skali jest aktualizowana do nowej
		newScale += new Vector3 (scalefactor, scalefactor, 0);								//dodajemy nasza nowa wartosc skalujaca
		transform.localScale = newScale;												//uaktualniamy skale obiektu
	}
}
