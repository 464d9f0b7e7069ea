/*
 * When this component is destroyed, it also destroys its GameObject.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SelfDestroy : MonoBehaviour {

	public SelfDestroy()
    {
	}

    public void OnDestroy()
    {
        Destroy(gameObject);
    }
}
