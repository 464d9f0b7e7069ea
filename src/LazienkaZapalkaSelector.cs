/*
 * Makes a single match clickable. On click, a match still in the builder's scene list becomes the
 * builder's held match under its first free slot, and the click then goes on to the builder's own
 * Click. Start finds the builder by scene path and overwrites any value set in the Inspector.
 */
using UnityEngine;

public class LazienkaZapalkaSelector : MonoBehaviour
{
    public AutoFocusColliderCollection autoFocusCollection;
    public LazienkaTratwaBuilder builder;                   //połączenie z builderem tratwy 
    public ButtonBase button;                 //połączenie z lassem

	private void Start () {		
        button.OnClick += Click;				//inicjalizacja eventu przypisanego do lassa	
        builder = GameObject.Find("/Scena/TratwaBuilder").GetComponent<LazienkaTratwaBuilder>();    //inicjalizacja buildera tratwy

        AdventureScene.Instance.autoFocusCollection[0].AddBroadcastCollider(button.broadCollider);  //dodanie collidera lassa do kolekcji autofocusa
    }

	//metoda która dodaje zapałkę (this) do slota tratwy
	public void Click(InputPhase inputPhase, ButtonBase button) {
		if(builder.scena.zapalki.Contains(gameObject)){								//jeżeli ta zapałka leży jeszcze na scenie to
			builder.zapalka = gameObject;											//ustaw jako bieżącą
			// Needs at least one entry in builder.slots; this runs before the builder's own slot
			// check.
			builder.zapalka.transform.parent = builder.slots [0];					//i ustaw ją jako dziecko pierwszego wolnego slotu
		}
		builder.Click (inputPhase, button);											//wykonaj metodę buildera
	}	
	
}
