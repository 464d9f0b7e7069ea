/*
 * Forwards an int to AdventureManager as the new value of the story variable named in varName.
 */
using UnityEngine;

public class AnimationSetVariable : MonoBehaviour {
    public string varName;

    public void SetVariable(int varValue)
    {
        AdventureManager.Instance.SetVariable(this.varName, varValue);
    }
}
