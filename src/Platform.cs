/*
 * Gives static access to one shared IPlatform, always an AndroidPlatform, found in the scene or
 * created on first use. Initialize runs its setup once, in this order: developer check, platform
 * initialization, camera curtains on the platform's GameObject, then player prefs.
 */
using UnityEngine;

public class Platform : MonoBehaviour
{
    public static IPlatform _platform = null;

    /// <summary>
    /// 16 / 9 is about 1.778.
    /// </summary>
    public const float MAX_ASPECT = 16.0f / 9.0f;

    public static IPlatform Current
    {
        get
        {
            if (_platform == null)
            {
                // An AndroidPlatform already in the scene is reused before a new one is created.
                _platform = FindObjectOfType<AndroidPlatform>();

                if (_platform == null)
                {
					_platform = CreatePlatform();
                }
            }
            return _platform;
        }
    }

    private static IPlatform CreatePlatform()
    {
        var platformContainer = new GameObject();
		platformContainer.name = "Platform";
        // DontDestroyOnLoad keeps the created platform alive across scene loads.
        DontDestroyOnLoad(platformContainer);
		
		IPlatform adroidPlatform = platformContainer.AddComponent<AndroidPlatform>();
		
		return adroidPlatform;
    }
	
	private static InputManager _inputManager;
    private static bool _platformInitialized = false;

	public static InputManager InputManagerScript
	{
		get
		{
			if (_inputManager == null)
			{
				var go = new GameObject("InputManager");
				_inputManager = go.AddComponent<InputManager>();
				// Creating the input manager also initializes the platform, once.
				Platform.Initialize();
			}
			return _inputManager;
		}
	}

    public static void Initialize()
    {
        if(_platformInitialized == false)
        {
			AdventureManager.CheckDeveloper();
			
			Platform.Current.Initialize(null);

			// The cast holds because Current is always an AndroidPlatform, which is a
			// MonoBehaviour.
			CameraCourtains.Initialize(((MonoBehaviour)Current).gameObject);


            _platformInitialized = true;
			ViolettPlayerPrefs.Initialize();
        }
    }
}
