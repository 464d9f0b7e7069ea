/*
 * Controls a fireball thrown by the spider. It is inert and dark until Fire gives it gravity and
 * an impulse. From then on, Update keeps its trail pointed along its velocity and destroys it once
 * it leaves the arena. Impact handlers remove it either at once or after a short fade.
 */
using System;
using UnityEngine;

public class FinalSpidernessFireball : MonoBehaviour
{
    /// <summary>
    /// Toggles emission on every emitter except the last. It also shows or hides emitters[3], which
    /// must therefore exist.
    /// </summary>
    public void SetFireballActive(bool state)
    {
        for (int i = 0; i < this.emitters.Length - 1; i++)
        {
            ParticleSystem.EmissionModule emission = this.emitters[i].emission;
            emission.enabled = state;
        }
        this.emitters[3].gameObject.SetActive(state);
    }

    public void Fire(Vector3 dir, float power)
    {
        base.GetComponent<Rigidbody>().useGravity = true;
        base.GetComponent<Rigidbody>().AddForce(dir * power, ForceMode.Impulse);
        // Points the trail along the launch velocity, converting the Atan2 radians to degrees.
        float num = Mathf.Atan2(base.GetComponent<Rigidbody>().velocity.y, base.GetComponent<Rigidbody>().velocity.x);
        this.emitters[3].transform.rotation = Quaternion.Euler(0f, 0f, num * 57.29578f);
    }

    private void Update()
    {
        // useGravity is turned on only by Fire, so fireballs that have not been thrown are neither
        // rotated nor culled.
        if (base.GetComponent<Rigidbody>().useGravity)
        {
            float num = Mathf.Atan2(base.GetComponent<Rigidbody>().velocity.y, base.GetComponent<Rigidbody>().velocity.x);
            this.emitters[3].transform.rotation = Quaternion.Euler(0f, 0f, num * 57.29578f);
            // The fireball is destroyed when it flies past x = 2 or x = -2.2, or drops below y =
            // -1.4.
            if (base.transform.position.x > 2f || base.transform.position.y < -1.4f || base.transform.position.x < -2.2f)
            {
                this.OnThrowMissed();
            }
        }
    }

    private void OnThrowMissed()
    {
        UnityEngine.Object.Destroy(base.gameObject);
    }

    public void OnSpidernessHit(FinalViolettFireball fireball)
    {
        UnityEngine.Object.Destroy(base.gameObject);
    }

    public void OnViolettHit(FinalViolettController ctrl)
    {
        this.StopEmmisionAndDestroyAfterWhile(0.3f);
    }

    public void OnViolettShieldHit(FinalForceShield shiled)
    {
        this.StopEmmisionAndDestroyAfterWhile(0.3f);
    }

    public void OnPlantHit(FinalShieldingPlant finalShieldingPlant)
    {
        this.StopEmmisionAndDestroyAfterWhile(0.3f);
    }

    /// <summary>
    /// Stops emission, collision and motion at once, then destroys the object after the delay so
    /// the particles can fade.
    /// </summary>
    private void StopEmmisionAndDestroyAfterWhile(float delay = 0.3f)
    {
        for (int i = 0; i < this.emitters.Length; i++)
        {
            ParticleSystem.EmissionModule emission = this.emitters[i].emission;
            emission.enabled = false;
        }
        base.GetComponent<Collider>().enabled = false;
        base.GetComponent<Rigidbody>().Sleep();
        base.GetComponent<Rigidbody>().isKinematic = true;
        UnityEngine.Object.Destroy(base.gameObject, delay);
    }

    public ParticleSystem[] emitters;
}
