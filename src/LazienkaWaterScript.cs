/*
 * Moves a body vertically with a hand-made fall and buoyancy model. Above the water's y the body
 * gains downward speed from grawitacja, and below it loses speed through wypornosc, so it bobs
 * around the surface. Each new entry into the water damps the stored speed and costs one of five
 * lives. After the fifth entry the component removes itself and the body stays where it is.
 */
using UnityEngine;

public class LazienkaWaterScript : MonoBehaviour {
	
	public float grawitacja=7.68f;					//wartość grawitacji
	public float nap_pow=1;							//wartość przyspieszenia uzależnionego od wody
	public float wypornosc=5;						//wartość wyporności wody
	/// <summary>
	/// life also gates the splash sound, which plays only while life is still 5, that is, on the
	/// first entry.
	/// </summary>
	int life=5;										//ilość żyć
	public GameObject cialo;						//obiekt który jest obsługiwany
	public GameObject woda;							//referencja do obiektu wody
	float przysp;									//przyspieszenie ciała

	bool kontakt;									//czy ciało kontaktuje z wodą

	void Update () {
		Vector3 newPos= cialo.transform.position;																//tworzymy zmienna nowej pozycji i przypisujemy do niej wartość obecnej pozycji ciała
		if(newPos.y<woda.transform.position.y){																	//kiedy obiekt porusza się poniżej wody
			if(!kontakt){																						//jeżeli kontakt dopiero nastąpił, to przelicz przyspieszenie
				if(life==5)AdventureScene.Instance.soundSystem.PlayAudioClip(SoundSystem.SoundPlayFlags.Sfx, "5/zapalka woda");  //dźwięk tylko przy pierwszym kontakcie
				// Entry damping divides the stored speed by nap_pow and multiplies it by the frame
				// time, so at 60 fps with nap_pow 1 a speed of 6 drops to 0.1.
				przysp=(przysp/nap_pow)*Time.deltaTime;															//przyspieszenie dostosowujemy do współczynnika nacisku i czasu
				kontakt=true;																					//jeżeli mamy kontakt, to ustaw wartość kontaktu na true
				life--;																							//zmniejszamy życie
			}
			przysp-=wypornosc*Time.deltaTime;																	//odejmujemy od przyspieszenia wyporność dostosowaną do czasu
		}
		else{
			if(kontakt){																						//jezeli ciało nie jest na poziomie wody, a występuje kontakt z wodą to zerujemy wartość kontaktu
				kontakt=false;
			}
			przysp+=grawitacja*Time.deltaTime;																	//dodajemy do przyspieszenia grawitację dostosowaną do czasu
		}
		// przysp is a downward speed: positive values lower the body and negative values raise it.
		newPos.y-=przysp*Time.deltaTime;																		//przyspieszenie jest odejmowane od pozycji pionowej i dostosowane do czasu
		cialo.transform.position=newPos;																		//nowa pozycja ciała
		// Destroy(this) removes only this component, not the body.
		if(life<=0){																							//jeżeli życia są 0 to usuń ten skrypt
			Destroy(this);
		}
	}
}
