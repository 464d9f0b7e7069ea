/*
 * Keeps one GameManager alive across scenes and loads scenes and shared assets from asset bundles.
 * Awake claims the static instance or destroys a duplicate, and Start marks the object persistent
 * and queues the Splash scene. Load and that first call both run LoadingScene, which initializes
 * the bundle manifest and then loads the scene. It then fetches shared prefabs and clips once,
 * caching them in fields so later loads skip them.
 */
using AssetBundles;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Public singleton class, some muscle here.
/// </summary>
public class GameManager : MonoBehaviour
{
    //singleton stuff
    private static GameManager instance;
    public static GameManager Instance { get { return instance; } }

    //components
    private SaveDataHandler sdh;
    public GameObject commonDummy;
    public GameObject SoundPlayerPrefab;

    //without this Unity will sometimes randomly spawn new instances of DontDestroyOnLoad components in all scenes
    private AudioClip musicDummy;

    private AudioClip soundDummy;

    private bool isFirstRun = true;


    public delegate void PrefabLoaded(GameObject go);

    public static event PrefabLoaded OnPrefabLoaded;


    private void Awake()
    {
        //we are playing a singleton. False alarm checking stuff
        if ((instance != null) && (instance != this))
        {
            // A later copy, such as one placed in another scene, removes its whole GameObject and
            // returns, so the first instance stays the singleton.
            Destroy(gameObject);
            return;
        }

        instance = this;
    }

    private void Start()
    {
        // Keeps this object, and every asset it has cached in its fields, across all later scene
        // loads.
        DontDestroyOnLoad(gameObject);

        if (isFirstRun)
        {
            // Each manager queues the splash load only once, because isFirstRun is cleared right
            // after.
            StartCoroutine(LoadingScene("Splash"));
            isFirstRun = false;
        }
    }

    public void Load(string sceneName)
    {
        StartCoroutine(LoadingScene(sceneName));
    }

    /// <summary>
    /// Runs its steps in order, each waiting for the one before: manifest, then scene, then the
    /// cached assets. A null asset request, or an asset the bundle does not hold, throws and ends the
    /// coroutine there.
    /// </summary>
    private IEnumerator LoadingScene(string name)
    {
        Debug.Log("GameManager::LoadingScene:" + name);

        //ASSET BUNDLES
        AssetBundleManager.SetSourceAssetBundleDirectory("/MyAssetBundle");
        // Initialize can return null, so the coroutine only waits when an operation comes back.
        AssetBundleLoadManifestOperation initializeRequest = AssetBundleManager.Initialize("MyAssetBundle");
        if (initializeRequest != null)
        {
            yield return StartCoroutine(initializeRequest);
        }
        Debug.Log("AssetBundles loaded");
        yield return null;
        var startTime = Time.unscaledTime;
        // Both the bundle name and the level name are lowercased, so Load("Splash") reads bundle
        // "scenes/splash" and level "splash". Yielding the Coroutine waits until it finishes.
        var managerRequest = StartCoroutine(AssetBundleManager.LoadLevelAsync("scenes/" + name.ToLower(),
            name.ToLower(), false));
        yield return managerRequest;

        // Unscaled time keeps the reported duration independent of Time.timeScale.
        Debug.LogFormat("Scene loaded from AssetBundles in {0}s", Time.unscaledTime - startTime);

        //load common dummy if its not in memory
        if (commonDummy == null)
        {
            // The prefab is fetched from the common bundle only while the field is empty, so an
            // inspector value or an earlier load is reused.
            var assetRequest = AssetBundleManager.LoadAssetAsync("common", "Assets/PostProcessGUI.prefab",
                typeof (GameObject));
            if (assetRequest == null)
            {
                throw new UnityException("Error requesting PostProcessGUI.prefab");
            }

            yield return StartCoroutine(assetRequest);
            commonDummy = assetRequest.GetAsset<GameObject>();
            if (commonDummy == null)
            {
                throw new UnityException("Error loading PostProcessGUI.prefab");
            }
        }

        if (SoundPlayerPrefab == null)
        {
            // Same pattern for the sound player prefab: the cached field makes this a one-time
            // fetch per manager.
            var assetRequest = AssetBundleManager.LoadAssetAsync("common", "Assets/Prefabs/SoundPlayer.prefab",
                typeof (GameObject));
            if (assetRequest == null)
            {
                throw new UnityException("Error requesting SoundPlayer.prefab");
            }

            yield return StartCoroutine(assetRequest);
            SoundPlayerPrefab = assetRequest.GetAsset<GameObject>();
            if (SoundPlayerPrefab == null)
            {
                throw new UnityException("Error loading SoundPlayer.prefab");
            }
        }

        //load dummy audioclips
        if (musicDummy == null)
        {
            // Fetched on the first load that finds the field empty, which is normally the splash
            // load queued in Start.
            var assetRequest = AssetBundleManager.LoadAssetAsync("music", "Assets/Sounds/Music/Menu.ogg",
                typeof (AudioClip));
            if (assetRequest == null)
            {
                throw new UnityException("Error requesting Menu.ogg");
            }

            yield return StartCoroutine(assetRequest);
            musicDummy = assetRequest.GetAsset<AudioClip>();
            if (musicDummy == null)
            {
                throw new UnityException("Error loading Menu.ogg");
            }
        }

        // The match ignores letter case, so Load("Menu") triggers this fetch. Loads of any other
        // scene leave the field empty.
        if (soundDummy == null && name.ToLower() == "menu")
        {
            var assetRequest = AssetBundleManager.LoadAssetAsync("sfx", "Assets/Sounds/SFX/click.ogg",
                typeof (AudioClip));
            if (assetRequest == null)
            {
                throw new UnityException("Error requesting click.ogg");
            }
            yield return StartCoroutine(assetRequest);
            soundDummy = assetRequest.GetAsset<AudioClip>();
            if (soundDummy == null)
            {
                throw new UnityException("Error loading click.ogg");
            }
        }

        // Counts every scene currently loaded, not only the one just requested.
        Debug.Log("ACTIVE SCENES COUNT AFTER LOADING: " + SceneManager.sceneCount);
    }
}
