/*
 * Drives the burner flames by the hero's distance once gameplay variable 30012 reaches 2. Begin
 * runs 0.03 s after Start and sets every burner fully to fire_up. After that, while waterPower is
 * set, UpdatePalniki reblends the burners every frame and toggles particle emission.
 */
using UnityEngine;

public class WulkanFireControl : MonoBehaviour
{
    public GameObject[] palnik;
    public float normalizedDistance;
    public float dM = 32;
    public float dA = 16;
    public Transform palnikTransform;
    public Transform violett;
    public bool waterPower;
    public ParticleSystem[] particles;

    float targetWeight;

    public void Start()
    {
        Invoke("Begin", 0.03f);
    }

    void Begin()
    {
        if (AdventureManager.Instance.GetVariable(30012) == 2)
        {
            waterPower = true;
        }

        for (int i = 0; i < palnik.Length; i++)
        {
            palnik[i].GetComponent<Animation>().Blend("fire_up", 1);
            palnik[i].GetComponent<Animation>().Blend("fire_down", 0);
        }

        if (waterPower == true)
        {
            normalizedDistance = (Vector3.Distance(palnikTransform.position, violett.position) * dM) - dA;
            normalizedDistance = Mathf.Clamp01(normalizedDistance);
            targetWeight = normalizedDistance;
        }
        else
        {
            targetWeight = 1;
        }
    }

    void UpdatePalniki()
    {
        // Distance is mapped through dM and dA and then clamped. With the defaults 32 and 16, a
        // distance of 0.5 units gives 0 (fully fire_down), and 0.53125 or more gives 1 (fully
        // fire_up).
        normalizedDistance = (Vector3.Distance(palnikTransform.position, violett.position) * dM) - dA;
        normalizedDistance = Mathf.Clamp01(normalizedDistance);
        targetWeight = normalizedDistance;
        for (int i = 0; i < palnik.Length; i++)
        {
            palnik[i].GetComponent<Animation>().Blend("fire_up", targetWeight);
            palnik[i].GetComponent<Animation>().Blend("fire_down", 1 - targetWeight);
        }

        for (int i = 0; i < particles.Length; i++)
        {
            // Particles emit only at weights up to 0.2, which is when the flame is mostly down
            // near the hero.
            if (targetWeight > 0.2f)
            {
                var em = particles[i].emission;
                em.enabled = false;
            }
            else
            {
                var em = particles[i].emission;
                em.enabled = true;
            }
        }
    }

    void Update()
    {
        if (waterPower == true)
        {
            UpdatePalniki();
        }
    }
}
