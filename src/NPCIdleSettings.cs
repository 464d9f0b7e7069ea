/*
 * Describes an NPC's idle repertoire: each NPCIdleAnimation holds one clip's weight, timing ranges
 * and blending, and NPCIdleSettings owns the array and draws the next idle by weight. The draw
 * keeps a clip that cannot repeat from playing twice in a row. Length, PauseTime and FirstIdleTime
 * all use one rule: a negative bound means the value is not set.
 */
using UnityEngine;

[System.Serializable]
public class NPCIdleAnimation {
    public string animationName; // Nazwa animacji
    public float weight;         // Waga wyboru animacji
    public bool needFinish;      // Czy musi się zakończyć
    public bool canRepeat;       // Czy może się powtórzyć
    public int layer;            // Warstwa (czy uruchamiać równolegle)
    public float fadeInLength = 0.3f;
    public float fadeOutLength = 0.3f;
    /// <summary>
    /// The minLength/maxLength and minPause/maxPause pairs stay negative when unset, which makes
    /// Length and PauseTime return -1.
    /// </summary>
    public float minLength = -1.0f;
    public float maxLength = -1.0f;
    public float minPause = -1.0f;
    public float maxPause = -1.0f;
    public WrapMode wrapMode = WrapMode.Loop;

    /// <summary>
    /// SetNextIdleAnimation adds these up and compares the running sums with Random.value in 0..1;
    /// any part of that range the earlier entries leave uncovered falls to the last entry.
    /// </summary>
    public float NormalizedWeight {
        get;
        set;
    }

    public float TotalWeight {
        get;
        set;
    }
    public float Length {
        get {
            // Picks evenly between the bounds: minLength 2 and maxLength 5 give 2 + r * 3,
            // anywhere from 2 to 5. If maxLength is not above minLength, minLength is returned as
            // it is.
            if (minLength < 0 || maxLength < 0)
                return -1.0f;
            else if (maxLength > minLength)
                return minLength + Random.value * (maxLength - minLength);
            else
                return minLength;
        }
    }

    public float PauseTime {
        get {
            if (minPause < 0 || maxPause < 0)
                return -1.0f;
            else if (maxPause > minPause)
                return minPause + Random.value * (maxPause - minPause);
            else
                return minPause;
        }
    }
}


[System.Serializable]
public class NPCIdleSettings {
    public string name;                 // Nazwa opcji (debugging)
    public string baseIdle;             // Animacja neutralna
    public NPCIdleAnimation[] idleAnimations; // Lista animacji   
    /// <summary>
    /// Index of the chosen idle, not saved with the settings; CurrentIdle returns null while it
    /// lies outside the array.
    /// </summary>
    [System.NonSerialized]
    public int currentIdleAnimation;
    public float baseIdleFadeLength = 0.3f;
    public float minFirstIdle = -1.0f;
    public float maxFirstIdle = -1.0f;

    /// <summary>
    /// Last index returned, -1 before the first draw, so the repeat check cannot fire on the first
    /// call.
    /// </summary>
    private int prevIdleAnimation = -1;

    public NPCIdleAnimation CurrentIdle {
        get {
            if (currentIdleAnimation >= 0 && currentIdleAnimation < idleAnimations.Length)
                return idleAnimations[currentIdleAnimation];
            else
                return null;
        }
    }

    public float FirstIdleTime {
        get {
            if (minFirstIdle < 0 || maxFirstIdle < 0)
                return -1.0f;
            else if (maxFirstIdle > minFirstIdle)
                return minFirstIdle + Random.value * (maxFirstIdle - minFirstIdle);
            else
                return minFirstIdle;
        }
    }
    
    public int SetNextIdleAnimation() {
        // An empty array yields -1 and leaves both indices as they were.
        if (idleAnimations.Length == 0)
            return -1;
        float random = Random.value;
        // The loop stops before the last entry, so that entry catches every remaining value of
        // random, including rounding left by the sums. Example: weights 0.5, 0.3, 0.2 and random
        // 0.6 pass 0.5, stop at sum 0.8 and pick index 1; if index 1 was also the previous pick
        // and cannot repeat, index 2 is used instead.
        int i = 0; float sum = 0.0f;
        // Wyliczamy, z jaka szansa strzelić animacja
        for (i = 0; i < idleAnimations.Length - 1; i++) {
            sum += idleAnimations[i].NormalizedWeight;
            if (random <= sum) {
                currentIdleAnimation = i;
                // Jesli ostatnia animacja sie powtarza, a nie moze, wybieramy nastepna
                // z ostatniej wylosowanej
                if (idleAnimations.Length > 1 && prevIdleAnimation >= 0 &&
                    prevIdleAnimation == currentIdleAnimation &&
                    !idleAnimations[prevIdleAnimation].canRepeat) {
                    currentIdleAnimation = (currentIdleAnimation + 1) % idleAnimations.Length;
                }
                prevIdleAnimation = currentIdleAnimation;
                return currentIdleAnimation;
            }
        }
        currentIdleAnimation = idleAnimations.Length - 1;
        // Jesli ostatnia animacja sie powtarza, a nie moze, wybieramy nastepna
        // z ostatniej wylosowanej
        if (idleAnimations.Length > 1 && prevIdleAnimation >= 0 &&
            prevIdleAnimation == currentIdleAnimation &&
            !idleAnimations[prevIdleAnimation].canRepeat) {
            // The modulo sends a blocked last entry to index 0; that substitute is not checked
            // again.
            currentIdleAnimation = (currentIdleAnimation + 1) % idleAnimations.Length;
        }
        prevIdleAnimation = currentIdleAnimation;
        return currentIdleAnimation;
    }
}
