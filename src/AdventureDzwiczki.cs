/*
 * Swipe handler that half-opens a BawialniaKuchenka. On success it writes variable 1408 as 7,
 * disables its first collider and plays the stove's half-open clip and sound. It sets the stove to
 * DoPolowy, which BawialniaKuchenka.Activate needs before it can open fully, and enables water3's
 * colliders.
 */
using UnityEngine;

public class AdventureDzwiczki : AdventureItem
{
    public BawialniaKuchenka kuchenka;
    public AdventureItem water3;

    public void ZmienPolozenie(string p, int n)
    {
        Colliders[0].GetComponent<Collider>().enabled = false;

        kuchenka.GetComponent<Animation>().Play(kuchenka.clipOpenHalf.name);

        gameObject.GetComponent<SoundPlayer>().Play();

        kuchenka.state = BawialniaKuchenka.State.DoPolowy;
    }

    public override int OnSwipeSuccess(string successVariable, BroadcastCollider broadcastCollider)
    {
        int _additionalValue =
        base.OnSwipeSuccess(successVariable, broadcastCollider);

        AdventureManager.Instance.SetVariable( 1408, 7 );

        ZmienPolozenie(string.Empty, 0);

        water3.SetColliderEnabled(true, true);

        return _additionalValue;
    }
}
