/*
 * An AdventureItem whose Awake runs the base setup and then calls BuildEvents, which registers
 * nothing.
 */
using UnityEngine;




public class StojakItem : AdventureItem
{

    public StojakItem()
        : base()
    {
    }
    public void BuildEvents()
    {}

    protected override void Awake()
    {
        base.Awake();
        BuildEvents();
    }

    private void OnWeatherChangeClipFinished()
    { }
}
