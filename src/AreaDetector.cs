/*
 * Sets story variables and starts cutscenes when tagged colliders enter or leave this trigger.
 * Each direction has its own AreaTrigger holding the tag to match, the variable to set and the
 * cutscene mode to look up on the entering item. The flags decide whether the variable is set even
 * when no cutscene plays, and which scene gate must allow the cutscene.
 */
using System;
using UnityEngine;

[System.Serializable]
public class AreaTrigger {
    public string tag;
    public int variableId = -1;
    public string VariableName;
    public int value;
    public AdventureCutsceneMode mode = AdventureCutsceneMode.OnEnterArea;
    public bool ambientOnly = false;
}

/// <summary>
/// Wykrywa wejscie w obszar i grywa kat
/// </summary>
public class AreaDetector : MonoBehaviour 
{
    public AreaTrigger onEnter;
    public AreaTrigger onExit;

	public bool allwaysPlayCutscene;
	public bool onlySetVariable;
	public bool stopHero = true;
    public bool canBreakCutscene = true;
    public bool allwaysSetVariable = true;

    protected void OnTriggerEnter(Collider other) {
        this.ExecTriggerCutscene(other, this.onEnter);
    }

    protected void OnTriggerExit(Collider other) {
        this.ExecTriggerCutscene(other, this.onExit);
    }

    protected void ExecTriggerCutscene(Collider other, AreaTrigger trigger) {
        // Colliders without a tag, or with a different tag, are ignored.
        if (string.IsNullOrEmpty(other.tag) || other.tag != trigger.tag) {
            return;
        }
        // The item is taken from the collider itself, or else found in the scene by tag; if
        // neither gives one, nothing happens.
        BaseAdventureItem item = other.GetComponent<BaseAdventureItem>();
        if (item == null) {
            item = AdventureScene.Instance.GetItemByTag(other.tag);
            if (item == null) {
                return;
            }
        }

		Debug.Log (string.Format("[Area Trigger] \"{0}\", {1}", name, trigger == onEnter ? "OnEnter" : "OnExit"));

        if (trigger.variableId >= 0) {
			// With allwaysSetVariable, the variable is set before the cutscene gate is checked and
			// whatever it decides. With onlySetVariable, it is set and the method stops, but only
			// when variableId is 0 or more.
			if(this.allwaysSetVariable || this.onlySetVariable){
            	AdventureManager.Instance.SetVariable(trigger.variableId, trigger.value);
				if(this.onlySetVariable){
					return;
				}
			}
        }

        // canBreakCutscene chooses which scene gate is asked, and allwaysPlayCutscene bypasses
        // either gate.
        if(this.canBreakCutscene){
			if(AdventureScene.Instance.CanPlayCutscene || this.allwaysPlayCutscene){
				this.PlayCutscene(trigger, item);
			}
		}else{
			if(AdventureScene.Instance.CanPlayCutsceneNoBreak || this.allwaysPlayCutscene){
				this.PlayCutscene(trigger, item);
			}
		}

    }
    
    protected virtual void PlayCutscene(AreaTrigger trigger, BaseAdventureItem item) {
        // Without allwaysSetVariable, the variable is set only here, once the scene gate has
        // allowed a cutscene check.
        if (trigger.variableId >= 0 && !this.allwaysSetVariable) {
            AdventureManager.Instance.SetVariable(trigger.variableId, trigger.value);
        }

        // play is false, so the item only finds the first eligible id; the scene then starts that
        // cutscene with stopHero.
        int cutsceneId = item.PlayCutscenesChecked(trigger.mode, false);

        if (cutsceneId >= 0) {
			AdventureScene.Instance.PlayCutscene(cutsceneId, this.stopHero);
        }
    }
}
