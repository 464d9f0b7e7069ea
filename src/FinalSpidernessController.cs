/*
 * Runs the spider boss of the final fight as a state machine driven once per frame. Update first
 * counts down the shield timer, then lets UpdateAI pick a new command whenever the spider is Idle,
 * then advances the current state (climbing, hit, dying, taunt or cast) from the normalized time
 * of its animation. Commands go through SetCommand to GoUp, GoDown, Taunt, Cast or Hit, and each
 * of these sets the state that Update later clears back to Idle. Collisions with the player's
 * fireballs come in through OnCollisionEnter. OnInitialize must run before the first Update,
 * because the AI reads the scene it stores.
 */
using System;
using UnityEngine;

public class FinalSpidernessController : MonoBehaviour
{
    public FinalSpidernessController.State CurrentState
    {
        get
        {
            return this.state;
        }
    }

    /// <summary>
    /// Sets the clip wrap modes that Update relies on. Clamped clips hold a normalizedTime of 1 or
    /// more so their end can be detected, while looping clips keep playing. Emission is switched
    /// off on the fireball prefab, so every copy Cast instantiates starts dark until it is
    /// launched.
    /// </summary>
    private void Awake()
    {
        this.lastCmd = FinalSpidernessController.SpidernessCommand.None;
        this.spiderAnim = base.GetComponent<Animation>();
        this.state = FinalSpidernessController.State.Idle;
        this.spiderAnim[FinalSpidernessController.IDLE1].wrapMode = WrapMode.Loop;
        this.spiderAnim[FinalSpidernessController.IDLE1].layer = -1;
        this.spiderAnim[FinalSpidernessController.DOWN].wrapMode = WrapMode.ClampForever;
        this.spiderAnim[FinalSpidernessController.GOUP].wrapMode = WrapMode.ClampForever;
        this.spiderAnim[FinalSpidernessController.DAZZED].wrapMode = WrapMode.Loop;
        this.spiderAnim.Play(FinalSpidernessController.IDLE1);
        this.fireballPrefab.SetFireballActive(false);
    }

    /// <summary>
    /// Resets health from the scene and places the spider at points[0], so points must hold at
    /// least one entry. While hitCount is still 0, SetShieldActive always turns the shield off.
    /// </summary>
    public void OnInitialize(FinalScene scene)
    {
        this.scene = scene;
        this.hp = scene.spidernessHP;
        this.spiderAnim["Idle1"].layer = -1;
        this.spiderAnim["Idle1"].wrapMode = WrapMode.Loop;
        this.spiderAnim.Play("Idle1");
        this.currentLevel = 0;
        base.transform.position = this.points[this.currentLevel].position;
        this.SetShieldActive(false);
    }

    /// <summary>
    /// Idle, None and the other values with no case do nothing and leave the state as it is. A Hit
    /// command has no fireball, so it deals the default damage.
    /// </summary>
    public void SetCommand(FinalSpidernessController.SpidernessCommand cmd)
    {
        switch (cmd)
        {
            case FinalSpidernessController.SpidernessCommand.GoDown:
                this.GoDown();
                break;
            case FinalSpidernessController.SpidernessCommand.GoUp:
                this.GoUp();
                break;
            case FinalSpidernessController.SpidernessCommand.Taunt:
                this.Taunt();
                break;
            case FinalSpidernessController.SpidernessCommand.Hit:
                this.Hit(null, Vector3.zero);
                break;
            case FinalSpidernessController.SpidernessCommand.Cast:
                this.Cast();
                break;
        }
    }

    /// <summary>
    /// L can fire together with one of the other keys. K, J, P and O are exclusive, and the first
    /// one checked wins.
    /// </summary>
    private void CheatsUpdate()
    {
        if (AdventureManager.IsDeveloper)
        {
            if (Input.GetKeyDown(KeyCode.L))
            {
                this.SetCommand(FinalSpidernessController.SpidernessCommand.Hit);
            }
            if (Input.GetKeyDown(KeyCode.K))
            {
                this.SetCommand(FinalSpidernessController.SpidernessCommand.GoUp);
            }
            else if (Input.GetKeyDown(KeyCode.J))
            {
                this.SetCommand(FinalSpidernessController.SpidernessCommand.GoDown);
            }
            else if (Input.GetKeyDown(KeyCode.P))
            {
                this.SetCommand(FinalSpidernessController.SpidernessCommand.Taunt);
            }
            else if (Input.GetKeyDown(KeyCode.O))
            {
                this.SetCommand(FinalSpidernessController.SpidernessCommand.Cast);
            }
        }
    }

    /// <summary>
    /// Returns a uniform random value in [-n, n), where n is the scene accuracy times hp/maxHP*2,
    /// clamped to [0.5, 5]. Example: at full health the factor is 2, at half health it is 1, and at
    /// 10% it is 0.2, which is raised to 0.5. The spread therefore narrows as the spider loses
    /// health, down to a floor.
    /// </summary>
    private float Accuracy
    {
        get
        {
            float spread = this.scene.spidernessAccuracy * Mathf.Clamp((float)this.hp / (float)this.scene.spidernessHP * 2f, 0.5f, 5f);
            return -spread + (float)this.random.NextDouble() * spread * 2f;
        }
    }

    private void Update()
    {
        // A timer of -1 means no countdown is running. Only a positive timer, set when the shield
        // turns on, ticks down and then switches the shield off.
        if (this.turnOffShieldTimer > 0f)
        {
            this.turnOffShieldTimer -= Time.deltaTime;
            if (this.turnOffShieldTimer < 0f)
            {
                this.SetShieldActive(false);
            }
        }
        this.CheatsUpdate();
        this.UpdateAI();
        switch (this.state)
        {
            case FinalSpidernessController.State.Hit:
                // A hit taken while climbing keeps the spider moving from where it was struck
                // toward the target level. The hit clip's progress stands in for the climb's
                // progress.
                if (this.hitCmd == FinalSpidernessController.SpidernessCommand.GoUp)
                {
                    base.transform.position = Vector3.Lerp(this.startPoint, this.points[this.nextLevel].position, this.spiderAnim[FinalSpidernessController.DOWN].normalizedTime);
                }
                // The hit clip is ClampForever, so normalizedTime reaching 1 marks its end. The
                // shield goes up before control returns to Idle.
                if (this.spiderAnim[FinalSpidernessController.DOWN].normalizedTime >= 1f)
                {
                    if (this.hitCmd == FinalSpidernessController.SpidernessCommand.GoUp)
                    {
                        this.currentLevel = this.nextLevel;
                    }
                    this.hitCmd = FinalSpidernessController.SpidernessCommand.None;
                    this.SetShieldActive(true);
                    this.OnHitFinished();
                }
                break;
            case FinalSpidernessController.State.Dying:
                // The first frame past 95% of the fall clip hands the body to physics. The
                // useGravity check makes that switch happen only once.
                if (this.spiderAnim[FinalSpidernessController.DOWN].normalizedTime > 0.95f)
                {
                    if (!base.GetComponent<Rigidbody>().useGravity)
                    {
                        this.spiderAnim.Rewind(FinalSpidernessController.DAZZED);
                        this.spiderAnim.Blend(FinalSpidernessController.DAZZED, 1f, 0.1f);
                        base.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
                        base.GetComponent<Rigidbody>().useGravity = true;
                        base.GetComponent<Rigidbody>().isKinematic = false;
                    }
                    // Once the body has dropped below y = -1.5, the spider is hidden, marked Dead
                    // and the final cutscene is started. The Dead state has no case in Update.
                    if (base.transform.position.y < -1.5f)
                    {
                        base.gameObject.SetActive(false);
                        this.state = FinalSpidernessController.State.Dead;
                        this.scene.StartFinalCutscene();
                    }
                }
                break;
            case FinalSpidernessController.State.GoUp:
                // Both GoUp and GoDown use this state. The position is interpolated between the
                // current and target level points along the climb clip.
                base.transform.position = Vector3.Lerp(this.points[this.currentLevel].position, this.points[this.nextLevel].position, this.spiderAnim[FinalSpidernessController.GOUP].normalizedTime);
                if (this.spiderAnim[FinalSpidernessController.GOUP].normalizedTime >= 1f)
                {
                    this.OnGoUpFinished();
                }
                break;
            case FinalSpidernessController.State.Taunt:
                // When the taunt clip stops playing, its state reports enabled as false and
                // control returns to the AI.
                if (!this.tauntState.enabled)
                {
                    this.tauntState = null;
                    this.state = FinalSpidernessController.State.Idle;
                }
                break;
            case FinalSpidernessController.State.Cast:
                // The fireball is released once, when the cast clip passes 45%. Clearing
                // currentFireball stops it from being fired a second time.
                if (this.castState.enabled && this.currentFireball != null)
                {
                    if (this.castState.normalizedTime > 0.45f)
                    {
                        Vector3 aimPoint = this.scene.violettCtrl.transform.position;
                        // The aim uses the fireball's own depth, so the throw stays in its plane.
                        // The target is the player's position plus vecViolettHIT*(1 + Accuracy).
                        aimPoint.z = this.currentFireball.transform.position.z;
                        Vector3 normalized = (aimPoint + this.vecViolettHIT + this.vecViolettHIT * this.Accuracy - this.currentFireball.transform.position).normalized;
                        this.currentFireball.SetFireballActive(true);
                        this.currentFireball.Fire(normalized, 0.9f);
                        this.currentFireball = null;
                    }
                }
                else if (!this.castState.enabled)
                {
                    this.state = FinalSpidernessController.State.Idle;
                }
                break;
        }
    }

    /// <summary>
    /// Acts only when the spider is Idle, so a new command is chosen on every frame the spider
    /// stands idle. A command that changes nothing, such as GoUp at the top level, is simply
    /// retried on the next frame.
    /// </summary>
    private void UpdateAI()
    {
        if (this.state == FinalSpidernessController.State.Idle)
        {
            // While the player is out of power, the spider laughs once and then stays Idle by
            // sending Idle commands, which have no effect.
            if (this.scene.violettCtrl.state == FinalViolettController.State.OutOfPower)
            {
                if (!this.outOfPowerLaughPlayed)
                {
                    this.lastCmd = FinalSpidernessController.SpidernessCommand.Taunt;
                    this.SetCommand(FinalSpidernessController.SpidernessCommand.Taunt);
                    this.outOfPowerLaughPlayed = true;
                }
                else
                {
                    this.lastCmd = FinalSpidernessController.SpidernessCommand.Idle;
                    this.SetCommand(FinalSpidernessController.SpidernessCommand.Idle);
                }
            }
            else
            {
                // Picks the chance of moving for the next choice. It is 0.2 right after a move,
                // 0.7 after a rest, taunt or hit, and 0.5 after a cast.
                switch (this.lastCmd)
                {
                    case FinalSpidernessController.SpidernessCommand.GoDown:
                    case FinalSpidernessController.SpidernessCommand.GoUp:
                        this.RandomMove(0.2);
                        break;
                    case FinalSpidernessController.SpidernessCommand.None:
                    case FinalSpidernessController.SpidernessCommand.Idle:
                    case FinalSpidernessController.SpidernessCommand.Taunt:
                    case FinalSpidernessController.SpidernessCommand.Hit:
                        this.RandomMove(0.7);
                        break;
                    default:
                        this.RandomMove(0.5);
                        break;
                }
            }
        }
    }

    /// <summary>
    /// movement is the probability of choosing a climb over an action. actionCmds gives Cast three
    /// chances in four and Taunt one.
    /// </summary>
    private void RandomMove(double movement = 0.5)
    {
        if (this.random.NextDouble() < movement)
        {
            int moveIndex = this.random.Next(this.moveCmds.Length);
            this.lastCmd = this.moveCmds[moveIndex];
        }
        else
        {
            int actionIndex = this.random.Next(this.actionCmds.Length);
            // Stops two taunts in a row from happening. Taunt sits at index 2, so it moves to
            // index 3, which is Cast.
            if (this.lastCmd == FinalSpidernessController.SpidernessCommand.Taunt && this.actionCmds[actionIndex] == FinalSpidernessController.SpidernessCommand.Taunt)
            {
                actionIndex = (actionIndex + 1) % this.actionCmds.Length;
            }
            this.lastCmd = this.actionCmds[actionIndex];
        }
        // The first time the AI runs after the first hit, it always taunts. This also ends the
        // forced-shield phase in SetShieldActive.
        if (!this.tauntPlayed && this.hitCount == 1)
        {
            this.tauntPlayed = true;
            this.lastCmd = FinalSpidernessController.SpidernessCommand.Taunt;
        }
        this.SetCommand(this.lastCmd);
    }

    private void OnGUI()
    {
    }

    private void OnHitFinished()
    {
        this.state = FinalSpidernessController.State.Idle;
        // Fades out the hit clip so that idle shows again.
        this.spiderAnim.Blend(FinalSpidernessController.DOWN, 0f);
    }

    /// <summary>
    /// Cancels whatever action is running. A hit during a climb records the current position so
    /// Update can finish the climb. A hit during a cast destroys the fireball that has not been
    /// thrown yet. Damage is ceil(throwStrength * hitWeight). Example: a strength of 0.5 with a
    /// weight of 3 deals ceil(1.5) = 2. With no fireball, the plain weight is used. The method
    /// always returns true.
    /// </summary>
    public bool Hit(FinalViolettFireball fireball, Vector3 contactPoint)
    {
        switch (this.state)
        {
            case FinalSpidernessController.State.GoUp:
                this.startPoint = base.transform.position;
                this.hitCmd = FinalSpidernessController.SpidernessCommand.GoUp;
                break;
            case FinalSpidernessController.State.Cast:
                if (this.currentFireball != null)
                {
                    this.currentFireball.OnSpidernessHit(fireball);
                    this.currentFireball = null;
                }
                this.spiderAnim.Blend(FinalSpidernessController.CAST, 0f, 0.1f);
                break;
            case FinalSpidernessController.State.Taunt:
                this.spiderAnim.Blend(FinalSpidernessController.TAUNT, 0f, 0.1f);
                break;
        }
        int damage = this.scene.spidernessHitWeight;
        if (fireball != null)
        {
            // The explosion size grows with throw strength, from 0.3 up to 0.9 at a strength of 1.
            this.forceShield.InstantiateHitExplosion(contactPoint, 0.3f + fireball.throwStrength * 0.6f, false);
            damage = Mathf.CeilToInt(fireball.throwStrength * (float)this.scene.spidernessHitWeight);
        }
        this.hp -= damage;
        if (this.hp > 0)
        {
            this.scene.PlaySfx(FinalSceneSFX.Kula_Uderza_Pajak);
            base.GetComponent<Animation>().Rewind(FinalSpidernessController.DOWN);
            base.GetComponent<Animation>().Blend(FinalSpidernessController.DOWN);
            this.state = FinalSpidernessController.State.Hit;
        }
        else
        {
            // Lethal damage turns off player control and the shield, and disables the collider so
            // no further hits arrive. The spider becomes kinematic until Update drops it with
            // gravity.
            this.scene.DisableController();
            this.scene.PlaySfx(FinalSceneSFX.Pajak_Krzyk);
            this.forceShield.SetVisible(false, true);
            base.GetComponent<Rigidbody>().isKinematic = true;
            base.GetComponent<Collider>().enabled = false;
            this.state = FinalSpidernessController.State.Dying;
            base.GetComponent<Animation>()[FinalSpidernessController.DOWN].wrapMode = WrapMode.ClampForever;
            base.GetComponent<Animation>().Rewind(FinalSpidernessController.DOWN);
            base.GetComponent<Animation>().Blend(FinalSpidernessController.DOWN);
        }
        return true;
    }

    /// <summary>
    /// Moves toward index 0 of points and returns false when the spider is already at level 0. A
    /// roll of 8 or 9 out of 0 to 9, a 20% chance, drops the shield while it climbs.
    /// </summary>
    public bool GoUp()
    {
        if (this.currentLevel == 0)
        {
            return false;
        }
        if (this.random.Next(10) > 7)
        {
            this.SetShieldActive(false);
        }
        this.nextLevel = this.currentLevel - 1;
        base.GetComponent<Animation>().Rewind(FinalSpidernessController.GOUP);
        base.GetComponent<Animation>().Blend(FinalSpidernessController.GOUP);
        this.state = FinalSpidernessController.State.GoUp;
        this.scene.PlaySfx(FinalSceneSFX.Pajak_WdrapujeSie);
        return true;
    }

    /// <summary>
    /// Moves toward the last entry of points and returns false when the spider is already at the
    /// last level.
    /// </summary>
    public bool GoDown()
    {
        if (this.currentLevel + 1 == this.points.Length)
        {
            return false;
        }
        this.nextLevel = this.currentLevel + 1;
        base.GetComponent<Animation>().Rewind(FinalSpidernessController.GOUP);
        base.GetComponent<Animation>().Blend(FinalSpidernessController.GOUP);
        this.state = FinalSpidernessController.State.GoUp;
        this.scene.PlaySfx(FinalSceneSFX.Pajak_WdrapujeSie);
        return true;
    }

    /// <summary>
    /// currentLevel changes here, after the climb clip has finished. A climb cut short by a hit
    /// updates it instead when the hit clip ends in Update.
    /// </summary>
    private void OnGoUpFinished()
    {
        this.state = FinalSpidernessController.State.Idle;
        this.spiderAnim.Blend(FinalSpidernessController.GOUP, 0f);
        this.currentLevel = this.nextLevel;
    }

    /// <summary>
    /// Raises the shield for the whole taunt. Storing the clip's AnimationState lets Update notice
    /// when the taunt ends.
    /// </summary>
    public void Taunt()
    {
        this.SetShieldActive(true);
        this.state = FinalSpidernessController.State.Taunt;
        this.spiderAnim.Rewind(FinalSpidernessController.TAUNT);
        this.spiderAnim.Blend(FinalSpidernessController.TAUNT, 1f, 0.1f);
        this.tauntState = this.spiderAnim[FinalSpidernessController.TAUNT];
        this.scene.PlaySfx(FinalSceneSFX.Pajak_Smiech1);
    }

    /// <summary>
    /// The requested state is overridden in three cases. It is always off while dying and before
    /// the first hit. It is forced on, with no timer, after the first hit until the taunt plays.
    /// Otherwise, turning it on starts a shield-interval countdown, and turning it off cancels the
    /// countdown.
    /// </summary>
    public void SetShieldActive(bool state)
    {
        if (this.CurrentState == FinalSpidernessController.State.Dying)
        {
            state = false;
        }
        else if (this.hitCount == 0)
        {
            state = false;
        }
        else if (!this.tauntPlayed && this.hitCount == 1)
        {
            state = true;
        }
        else if (state)
        {
            this.turnOffShieldTimer = this.scene.spidernessShieldInterval;
        }
        else
        {
            this.turnOffShieldTimer = -1f;
        }
        // The spider's own collider is the reverse of the shield. While the shield is up, the body
        // is kinematic with its collider off, so fireballs strike the shield's collider instead.
        if (state)
        {
            base.GetComponent<Collider>().enabled = !state;
            base.GetComponent<Rigidbody>().isKinematic = state;
            this.forceShield.SetVisible(state, true);
        }
        else
        {
            this.forceShield.SetVisible(state, true);
            base.GetComponent<Collider>().enabled = !state;
            base.GetComponent<Rigidbody>().isKinematic = state;
        }
    }

    /// <summary>
    /// Spawns the fireball under the same screen point as the hand offset, but at the player's
    /// depth. Projecting to screen space and back at the player's camera distance does this. The
    /// fireball stays dark until Update fires it.
    /// </summary>
    public void Cast()
    {
        this.state = FinalSpidernessController.State.Cast;
        Vector3 position = base.transform.position + this.CastPosition;
        Vector3 screenPosition = Camera.main.WorldToScreenPoint(position);
        screenPosition.z = this.scene.violettCtrl.transform.position.z - Camera.main.transform.position.z;
        position = Camera.main.ScreenToWorldPoint(screenPosition);
        GameObject fireballObject = UnityEngine.Object.Instantiate<GameObject>(this.fireballPrefab.gameObject, position, Quaternion.identity);
        this.currentFireball = fireballObject.GetComponent<FinalSpidernessFireball>();
        this.spiderAnim.Rewind(FinalSpidernessController.CAST);
        this.spiderAnim.Blend(FinalSpidernessController.CAST, 1f, 0.1f);
        this.castState = this.spiderAnim[FinalSpidernessController.CAST];
        this.scene.PlaySfx(FinalSceneSFX.Pajak_RzucaKula);
    }

    /// <summary>
    /// hitCount rises only after Hit has run. So on the first hit, SetShieldActive here sees
    /// hitCount 1 and forces the shield on until the taunt.
    /// </summary>
    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.CompareTag("Fireball"))
        {
            FinalViolettFireball fireball = collision.gameObject.GetComponent<FinalViolettFireball>();
            this.Hit(fireball, collision.contacts[0].point);
            fireball.OnSpidernessHit(this);
            this.hitCount++;
            if (this.hitCount == 1)
            {
                this.SetShieldActive(true);
            }
        }
    }

    /// <summary>
    /// Level anchors. GoUp moves toward index 0 and GoDown toward the last index.
    /// </summary>
    public Transform[] points;

    private FinalScene scene;

    private Animation spiderAnim;

    private int currentLevel;

    private int nextLevel;

    private FinalSpidernessController.State state;

    private System.Random random = new System.Random();

    public FinalSpidernessFireball fireballPrefab;

    public FinalSpidernessForceShield forceShield;

    private int hitCount;

    private FinalSpidernessController.SpidernessCommand lastCmd;

    /// <summary>
    /// Starts from scene.spidernessHP in OnInitialize. At zero or below, the spider begins dying.
    /// </summary>
    [NonSerialized]
    public int hp;

    private AnimationState tauntState;

    /// <summary>
    /// Base offset from the player's position to the aim point. Accuracy scales it to spread the
    /// throws.
    /// </summary>
    public Vector3 vecViolettHIT;

    private bool outOfPowerLaughPlayed;

    private bool tauntPlayed;

    public static readonly string IDLE1 = "Idle1";

    public static readonly string DOWN = "Down";

    public static readonly string DAZZED = "Dazzed";

    public static readonly string GOUP = "Up";

    public static readonly string TAUNT = "Taunt";

    public static readonly string CAST = "Cast2";

    /// <summary>
    /// Pools of commands that RandomMove picks from. Cast appears three times so it is chosen more
    /// often than Taunt.
    /// </summary>
    private FinalSpidernessController.SpidernessCommand[] moveCmds = new FinalSpidernessController.SpidernessCommand[]
    {
        FinalSpidernessController.SpidernessCommand.GoDown,
        FinalSpidernessController.SpidernessCommand.GoUp
    };

    private FinalSpidernessController.SpidernessCommand[] actionCmds = new FinalSpidernessController.SpidernessCommand[]
    {
        FinalSpidernessController.SpidernessCommand.Cast,
        FinalSpidernessController.SpidernessCommand.Cast,
        FinalSpidernessController.SpidernessCommand.Taunt,
        FinalSpidernessController.SpidernessCommand.Cast
    };

    private FinalSpidernessController.SpidernessCommand hitCmd = FinalSpidernessController.SpidernessCommand.None;

    /// <summary>
    /// Seconds left until the shield turns off, or negative when no countdown is running.
    /// </summary>
    private float turnOffShieldTimer = -1f;

    public float dyingSpeed = 0.4f;

    private Vector3 startPoint;

    private AnimationState castState;

    private FinalSpidernessFireball currentFireball;

    public Vector3 CastPosition = new Vector3(-0.1f, 0.2f, 0f);

    public enum SpidernessCommand
    {
        None = -1,
        Idle,
        Taunt,
        GoUp,
        GoDown,
        Hit,
        Cast,
        Fire,
        Die
    }

    public enum State
    {
        Idle,
        Hit,
        GoUp,
        Cast,
        Fire,
        Taunt,
        Dying,
        Dead
    }
}
