/*
 * Gives a parallax effect: each frame the object keeps its starting y and z and sets x to selfmove
 * plus cam.x times speed. For example, speed 0.5 and selfmove 2 with the camera at x 10 put the
 * object at x 7.
 */
using UnityEngine;

public class PlaneMover : MonoBehaviour {
	public Transform cam;										//odwołanie do obiektu za ktorym ma sie poruszac
	public float speed;											//mnoznik predkosci
	Vector3 start;												//bazowa pozycja obiektu
	public float selfmove;										//przesuniecie pozycji x
	void Start () {												//przypisanie pozycji obiektu bazowego
		start = transform.position;
	}
	
	void Update () {											//metoda ktora wykonuje sie co klatke
		Vector3 newPos = start;									//tworzymy zmienna owej pozycji i przypisujemy do niej wartosc bazowej pozycji
		newPos.x = selfmove+ cam.position.x*speed;				//nowa pozycja x = przesuniecie + (pozycja_x*predkosc)
		transform.position = newPos;							//ustalamy nowa pozycje obiektu
	}
}
