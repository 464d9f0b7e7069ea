/*
 * Drives a shield that follows violettRoot every physics step. SetVisible switches it as a whole:
 * state, countdown, collider, rigidbody, particle emission and an optional sound. Update counts
 * timer down and asks scene.violettCtrl to drop the shield when it runs out. A SpidernessFireball
 * collision spawns an explosion, notifies the fireball and cuts the remaining time to 0.5 s.
 */
using UnityEngine;

public class FinalForceShield : MonoBehaviour
{
    void Start()
    {
        // Applies enabledOnAwake silently, so scene must already be assigned when Start runs.
        SetVisible(enabledOnAwake, false);
    }

    public enum State { Active, Hit, Inactive }
    public State state;
    public ParticleSystem[] particles;
    public float timer;
    public FinalScene scene;

    private Color clr1;
    private Color clr2;

    /// <summary>
    /// Reads only the first particle system, so particles must not be empty.
    /// </summary>
    public bool IsVisible { get { return particles[0].emission.enabled; }}

    public bool enabledOnAwake;
    private float elapsed;

    public void SetVisible(bool state = true, bool playSfx = true)
    {
        this.state = state ? State.Active : State.Inactive;
        // A timer of -1 keeps Update from ever counting down while the shield is off.
        timer = state ? scene.shieldInterval : -1;
        if (playSfx) scene.PlaySfx(state ? FinalSceneSFX.METELA : FinalSceneSFX.BOMKA_WYLACZ);

        this.GetComponent<Collider>().enabled = state;
        this.GetComponent<Rigidbody>().isKinematic = !state;

        for (int i = 0; i < particles.Length; i++)
        {
            ParticleSystem.EmissionModule em = particles[i].emission;
            em.enabled = state;
        }
    }

    public Transform violettRoot;

    private void FixedUpdate()
    {
        transform.position = violettRoot.transform.position;
    }

    protected void Update()
    {
        if (timer > 0)
        {
            timer -= Time.deltaTime;
            if (timer < 0)
            {
                // This fires both when the shieldInterval runs out and 0.5 s after a fireball hit.
                scene.violettCtrl.SetShieldActive(false);

            }
        }
    }

    public HitExplosion hitExplosion;
    public ParticleSystem hitShieldParticle;

    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.CompareTag("SpidernessFireball"))
        {
            FinalSpidernessFireball fireball = collision.gameObject.GetComponent<FinalSpidernessFireball>();

            // A power of 1.5 gives a scale of 0.45, and the explosion uses the contact point's own
            // z instead of the default -1.2.
            InstantiateHitExplosion(collision.contacts[0].point, 1.5F, collision.contacts[0].point.z);
            fireball.OnViolettShieldHit(this);
            this.state = FinalForceShield.State.Hit;
            this.timer = 0.5F;
        }
    }

    public void OnForceShieldHit(FinalViolettFireball fireball, Vector3 contactPoint)
    {
        InstantiateHitExplosion(contactPoint);
    }

    public void InstantiateHitExplosion(Vector3 position, float power = 1, float z = -1.2F)
    {
        // The copy spawns at the origin, and Show places it at position with a scale of 0.3 ×
        // power.
        GameObject go = (GameObject)Instantiate(hitExplosion.gameObject, Vector3.zero, hitExplosion.transform.rotation);
        go.SetActive(true);
        go.GetComponent<HitExplosion>().Show(position, 0.3F * power, z);

        hitShieldParticle.Emit(8);
    }

    /// <summary>
    /// Turns off only the collider and physics, leaving state, timer and particles as they are. It
    /// returns whether the collider was enabled before the call.
    /// </summary>
    public bool SetTempInactive()
    {
        bool result = this.GetComponent<Collider>().enabled;
        this.GetComponent<Collider>().enabled = false;
        this.GetComponent<Rigidbody>().isKinematic = true;
        return result;
    }
}
