/*
 * Forwards an adventure callback to BawialniaPodest.Activate, which raises or lowers the platform.
 */
using UnityEngine;

public class AdventurePodest : AdventureItem
{
    public BawialniaPodest podest;

    public void ZmienPolozenie(string palinkm, int nr)
    {
        podest.Activate();
    }
}
