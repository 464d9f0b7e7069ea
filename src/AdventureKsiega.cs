/*
 * Swipe handler for a BawialniaKsiega that reacts only while the book is Nieruszona. Success
 * disables this collider, plays the success clip, marks the book Przesunieta and writes variable
 * 1405 as 12. Failure plays the failed clip.
 */
using UnityEngine;

public class AdventureKsiega : AdventureItem
{
    public BawialniaKsiega ksiega;

    public void ZmienPolozenie(string p, int n)
    {
        ksiega.state = BawialniaKsiega.State.Przesunieta;
        ksiega.GetComponent<Animation>().Play(ksiega.clipSucces.name);
    }

    public override int OnSwipeSuccess(string successVariable, BroadcastCollider broadcastCollider)
    {
        int _additionalValue =
        base.OnSwipeSuccess(successVariable, broadcastCollider);

        // Once the book is Przesunieta, later swipes run only the base handler.
        if (ksiega.state == BawialniaKsiega.State.Nieruszona)
        {
            GetComponent<Collider>().enabled = false;
            ZmienPolozenie(string.Empty, 0);
            AdventureManager.Instance.SetVariable(1405, 12);
        }

        return _additionalValue;
    }

    public override void OnSwipeFail(string failVariable, BroadcastCollider broadcastCollider)
    {
        base.OnSwipeFail(failVariable, broadcastCollider);
        if (ksiega.state == BawialniaKsiega.State.Nieruszona)
        {
            ksiega.GetComponent<Animation>().Play(ksiega.clipFailed.name);
        }
    }
}
