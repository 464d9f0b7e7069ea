/*
 * Keeps this object's AudioSource silent during pause and otherwise at a quarter of the master
 * volume times the effects volume.
 */
using UnityEngine;

public class WulkanFallingRockSound : MonoBehaviour {
    void Update() {
        if(AdventureScene.Instance.gameUI.pause.IsPaused) {
            GetComponent<AudioSource>().volume = 0.0f;
        } else {
            GetComponent<AudioSource>().volume = SoundSystem.Instance.MasterVolume * SoundSystem.Instance.SfxVolume * 0.25f;
        }
    }
}
