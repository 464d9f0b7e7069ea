/*
 * Keeps a single saving indicator alive across scene loads. Awake destroys any second copy, and
 * Start marks the survivor DontDestroyOnLoad. In the "bestiariusz" and "menu" scenes, Start also
 * hides the indicator at once. Each time the object is enabled, it fills its two SpriteText
 * children with the localized saving text. It then starts a coroutine that disables the object
 * again after waitSeconds.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class SavingClock : MonoBehaviour {
    private static SavingClock instance;
    /// <summary>
    /// Set by the first Awake; duplicates never replace it.
    /// </summary>
    public static SavingClock Instance { get { return instance; } }

    private SpriteText save_txt;
    private SpriteText shadow_txt;

    /// <summary>
    /// 4 s by default; 2 s once Start has run in "bestiariusz" or "menu".
    /// </summary>
    private float waitSeconds = 4f;

    void Awake ()
    {
		if(instance != null && instance != this)
        {
            Debug.Log("Saving Clock.Another instance found! Deleting duplicate...");
            Destroy(gameObject);
            return;
        }
        else
        {
            instance = this;
        }
    }

    void Start()
    {
        Debug.Log("Clock START!");

        DontDestroyOnLoad(gameObject);

        if (SceneManager.GetActiveScene().name == "bestiariusz" || SceneManager.GetActiveScene().name == "menu")
        {
            gameObject.SetActive(false);
            waitSeconds = 2;
        }
    }

    void OnEnable()
    {
        Debug.Log("Clock OnEnable!");
        if(SceneManager.GetActiveScene().name == "loading" || SceneManager.GetActiveScene().name == "loading_zegar")
        {
            gameObject.SetActive(false);
            return;
        }

        // The children are found by the names "save_txt" and "save_shadow", and both get the
        // "M_SavingText" string.
        save_txt = transform.Find("save_txt").GetComponent<SpriteText>();
        if (save_txt != null && Localization.current != null)
        {
            save_txt.Text = Localization.current["M_SavingText"];
        }

        shadow_txt = transform.Find("save_shadow").GetComponent<SpriteText>();
        if (shadow_txt != null && Localization.current != null)
        {
            shadow_txt.Text = Localization.current["M_SavingText"];
        }

        Debug.Log("Showing save animation...");
        StartCoroutine(HideClock());


    }

    IEnumerator HideClock()
    {
        // If the text came out empty, the indicator hides at once instead of showing for the full
        // wait.
        if (save_txt != null && shadow_txt != null && save_txt.text == string.Empty)
        {
            gameObject.SetActive(false);
        }
            yield return new WaitForSeconds(waitSeconds);

        if (gameObject != null)
        {
            gameObject.SetActive(false);
        }

    }
}
