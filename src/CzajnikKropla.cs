/*
 * Plays the drop's fall clips and lengthens the fly's route. ChangeState plays clipFall the first
 * time, recorded by setting variable 30152 to 1, and clipFallAgain on later calls; both cross-fade
 * to clipFallIdle after 1 s and reset splash scale after 0.5 s.
 */
using UnityEngine;

public class CzajnikKropla : AdventureItem {

    public CzajnikFlyNode additionalFlyPath;
    public CzajnikMucha fly;
    public AnimationClip clipIdle;
    public AnimationClip clipFall;
    public AnimationClip clipFallIdle;
    public AnimationClip clipFallAgain;
    public Transform splash;

    public override void OnInitialize()
    {
        base.OnInitialize();
    }

    public void ChangeState(string s, int i)
    {
        if (AdventureManager.Instance.GetVariable(30152) == 0)
        {
            Graphics[0].GetComponent<Animation>().Play(clipFall.name);
            Invoke("StartFlorIdle", 1f);
            Invoke("ResetSplashSize", 0.5f);
            AdventureManager.Instance.SetVariable(30152, 1);

            // The extra path is added on the first fall only while variable 30150 is not 1.
            if (AdventureManager.Instance.GetVariable(30150) != 1)
            {
                fly.nodes.Add(additionalFlyPath);
            }
        }
        else
        {
            Graphics[0].GetComponent<Animation>().Play(clipFallAgain.name);
            Invoke("StartFlorIdle", 1f);
            Invoke("ResetSplashSize", 0.5f);
        }
    }

    void ResetSplashSize()
    {
        splash.localScale = new Vector3(1f, 1f, 1f);
    }

    void StartFlorIdle()
    {
        Graphics[0].GetComponent<Animation>().CrossFade(clipFallIdle.name, 0.3f);
    }

    /// <summary>
    /// Adds the path every time it is called, with no check for an earlier add.
    /// </summary>
    public void OnFlorStart(string a, int b)
    {
        fly.nodes.Add(additionalFlyPath);
    }
}
