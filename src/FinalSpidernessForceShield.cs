/*
 * Drives the spider's force shield. SetVisible switches its particles, its collider and a sound
 * together. While the shield is shown, its collider takes the player's fireballs and spawns an
 * explosion plus a burst of shield particles. IsVisible reads the state back from the first
 * particle system.
 */
using System;
using UnityEngine;

public class FinalSpidernessForceShield : MonoBehaviour
{
    /// <summary>
    /// The initial visibility comes from enabledOnAwake and makes no sound.
    /// </summary>
    private void Start()
    {
        this.SetVisible(this.enabledOnAwake, false);
    }

    /// <summary>
    /// Reads the emission of particles[0], so the shield needs at least one particle system.
    /// </summary>
    public bool IsVisible
    {
        get
        {
            return this.particles[0].emission.enabled;
        }
    }

    public void Toggle()
    {
        this.SetVisible(!this.IsVisible, true);
    }

    public void ForceFieldHit()
    {
        if (this.state == FinalSpidernessForceShield.State.Active)
        {
            this.state = FinalSpidernessForceShield.State.Hit;
        }
    }

    /// <summary>
    /// The collider is enabled only while the shield is visible, so hits reach the shield only when
    /// it is up. timer is set to 5 when shown and -1 when hidden.
    /// </summary>
    public void SetVisible(bool state = true, bool playSfx = true)
    {
        this.state = (state ? FinalSpidernessForceShield.State.Active : FinalSpidernessForceShield.State.Inactive);
        this.timer = (float)(state ? 5 : -1);
        if (playSfx)
        {
            this.scene.PlaySfx((!state) ? FinalSceneSFX.ForceFieldoff : FinalSceneSFX.ForceFieldOn);
        }
        base.GetComponent<Collider>().enabled = state;
        base.GetComponent<Rigidbody>().isKinematic = !state;
        for (int i = 0; i < this.particles.Length; i++)
        {
            ParticleSystem.EmissionModule emission = this.particles[i].emission;
            emission.enabled = state;
        }
    }

    protected void Update()
    {
        if (this.state == FinalSpidernessForceShield.State.Hit)
        {
            return;
        }
        if (this.state == FinalSpidernessForceShield.State.Active)
        {
        }
    }

    public void OnForceShieldHit(FinalViolettFireball fireball, Vector3 contactPoint)
    {
        this.InstantiateHitExplosion(contactPoint, 0.2f + fireball.throwStrength, true);
    }

    /// <summary>
    /// Spawns a copy of the explosion template and hands it the position. Show scales it to 0.4 *
    /// power. Example: a direct hit on the spider with strength 1 passes 0.9, giving a size of
    /// 0.36. The 8 extra particles appear only when the shield was struck.
    /// </summary>
    public void InstantiateHitExplosion(Vector3 position, float power = 1f, bool shieldActive = true)
    {
        GameObject explosion = UnityEngine.Object.Instantiate<GameObject>(this.hitExplosion.gameObject, Vector3.zero, this.hitExplosion.transform.rotation);
        explosion.SetActive(true);
        explosion.GetComponent<HitExplosion>().Show(position, 0.4f * power, -1.2f);
        if (shieldActive)
        {
            this.hitShieldParticle.Emit(8);
        }
    }

    /// <summary>
    /// Only objects tagged Fireball count. Each one is expected to carry FinalViolettFireball.
    /// </summary>
    private void OnCollisionEnter(Collision collision)
    {
        Debug.Log("SPIDERNESS SHIELD HIT: " + collision.gameObject);
        if (collision.gameObject.CompareTag("Fireball"))
        {
            FinalViolettFireball fireball = collision.gameObject.GetComponent<FinalViolettFireball>();
            this.OnForceShieldHit(fireball, collision.contacts[0].point);
            fireball.OnSpidernessForceShieldHit(this);
        }
    }

    public FinalSpidernessForceShield.State state;

    public ParticleSystem[] particles;

    public float timer;

    public FinalScene scene;

    private Color clr1;

    private Color clr2;

    public bool enabledOnAwake;

    public HitExplosion hitExplosion;

    public ParticleSystem hitShieldParticle;

    public enum State
    {
        Active,
        Hit,
        Inactive
    }
}
