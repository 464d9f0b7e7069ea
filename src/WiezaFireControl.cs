/*
 * Lowers the burner flames as the heroine walks toward them, but only when game variable 30009 is
 * 16. In that mode her distance from palnikTransform is mapped to a 0–1 value each frame. That
 * value blends each burner between "fire_up" and "fire_down", switches colliders at the near end,
 * and toggles shield particles when the unclamped value crosses 1. Without that mode the flames
 * stay fully up and Update does nothing.
 */
using UnityEngine;

public class WiezaFireControl : MonoBehaviour
{
  #region Properities&Params

  public GameObject[] palnik;

  //sterowanie
  public float normalizedDistance;
  public Transform palnikTransform;
  public Transform violett;

  public bool waterPower = false;
  public Collider[] powerBalls;
  public Collider[] fireColliders;
  public ParticleSystem[] shieldParticle;

  private float lastDistance;
  

  #endregion

  #region Logic

  public void Initialize()
  {
    if(AdventureManager.Instance.GetVariable(30009) == 16)
    {
      waterPower = true;
    }

    for (int i = 0; i < palnik.Length; i++)
    {
      palnik[i].GetComponent<Animation>().Blend("fire_up", 1.0f);
      palnik[i].GetComponent<Animation>().Blend("fire_down", 0.0f);
    }

    for (int i = 0; i < powerBalls.Length; i++)
    {
      powerBalls[i].enabled = false;
    }

    for (int i = 0; i < fireColliders.Length; i++)
    {
      fireColliders[i].enabled = true;
    }

    if (waterPower)
    {
      // The mapping is distance × 0.8 − 0.4. A distance of 0.5 gives 0, 1.75 gives 1.0, and 3
      // gives 2.0, which is clamped to 1. lastDistance keeps the unclamped value for the crossing
      // checks.
      normalizedDistance = Vector3.Distance(palnikTransform.position, violett.position) * 0.8f - 0.4f;
      lastDistance = normalizedDistance;
      normalizedDistance = Mathf.Clamp01(normalizedDistance);

      for (int i = 0; i < shieldParticle.Length; i++)
      {
        if (normalizedDistance < 1.0f)
        {
          shieldParticle[i].enableEmission = true;
        }
        else
        {
          shieldParticle[i].enableEmission = false;
          shieldParticle[i].Clear();
        }
      }

      UpdatePalniki();
    }
    else
    {
      // Setting 1.1 keeps the value above 1, which matches the shield being off.
      normalizedDistance = 1.1f;
      lastDistance = normalizedDistance;
      for (int i = 0; i < shieldParticle.Length; i++)
      {
        shieldParticle[i].enableEmission = false;
        shieldParticle[i].Clear();
      }
    }
  }

  private void UpdatePalniki()
  {
    normalizedDistance = Vector3.Distance(palnikTransform.position, violett.position) * 0.8f - 0.4f;

    // The shield turns on only when the value drops below 1 from above, and turns off only on the
    // way back up. Using the stored previous value keeps it from toggling every frame.
    if (lastDistance > 1.0f)
    {
      if (normalizedDistance < 1.0f)
      {
        for (int i = 0; i < shieldParticle.Length; i++)
        {
          shieldParticle[i].enableEmission = true;
        }
      }
    }

    if (lastDistance < 1.0f)
    {
      if (normalizedDistance > 1.0f)
      {
        for (int i = 0; i < shieldParticle.Length; i++)
        {
          shieldParticle[i].enableEmission = false;
        }
      }
    }

    lastDistance = normalizedDistance;

    normalizedDistance = Mathf.Clamp01(normalizedDistance);

    for (int i = 0; i < palnik.Length; i++)
    {
      // The two weights always add up to 1, so close to the burner (near 0) "fire_down" dominates.
      palnik[i].GetComponent<Animation>().Blend("fire_up", normalizedDistance);
      palnik[i].GetComponent<Animation>().Blend("fire_down", 1.0f - normalizedDistance);
    }

    for (int i = 0; i < powerBalls.Length; i++)
    {
      // Below 0.2 (a distance under 0.75) the power balls become active and the fire colliders are
      // switched off.
      if (normalizedDistance < 0.2f)
      {
        powerBalls[i].enabled = true;
      }
      else
      {
        powerBalls[i].enabled = false;
      }
    }

    for (int i = 0; i < fireColliders.Length; i++)
    {
      if (normalizedDistance < 0.2f)
      {
        fireColliders[i].enabled = false;
      }
      else
      {
        fireColliders[i].enabled = true;
      }
    }

  }

  #endregion

  #region Update

  private void Update()
  {
    if (waterPower)
    {
      UpdatePalniki();
    }

  }

  #endregion

}
