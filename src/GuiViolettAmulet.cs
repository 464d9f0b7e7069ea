/*
 * Shows which of three powers are active, using one ball and one bar per power at indices 0 to 2.
 * SetPowerVisible queues changes by bit and forces the panel shown, and Update applies them once
 * the base timer stops moving, then clears the queue. InitPowers sets all three at once from an
 * AdventureManager.PowerMask. The pause control is disabled while the panel shows and re-enabled
 * when a hide move ends.
 */
using UnityEngine;

public class GuiViolettAmulet : GuiViolettBaseTimer
{
    public GuiViolettAmuletBar[] bars;

    public GuiViolettAmuletBall[] balls;

    public PauseUI pauseUI;

    /// <summary>
    /// Bit i marks a pending change for balls[i] and bars[i]; the matching bit in powerValue holds
    /// the new visibility.
    /// </summary>
    protected int powerMask;

    protected int powerValue;

    protected override void Start()
    {
        base.Start();
    }

    protected override void OnExecuteHide()
    {
        base.OnExecuteHide();
    }

    protected override void OnMoveEnd()
    {
        if (state == State.hide)
        {
            pauseUI.PauseSetActive(true);
        }
    }

    protected override void OnExecuteShow()
    {
        base.OnExecuteShow();
        pauseUI.PauseSetActive(false);
    }

    /// <summary>
    /// The parameter shadows the state field, hence this.state. SetPowerVisible(2, true) sets bit 4
    /// in both masks, and calls made before the next applying frame combine.
    /// </summary>
    public void SetPowerVisible(int power, bool state)
    {
        this.state = State.show;
        powerMask |= 1 << power;
        if (state)
        {
            powerValue |= 1 << power;
        }
    }

    protected override void Update()
    {
        base.Update();
        // Only bits 1, 2 and 4 are applied, and pending changes wait while isMoving is true.
        if (!isMoving && powerMask != 0)
        {
            if ((powerMask & 1) != 0)
            {
                balls[0].gameObject.SetActive((powerValue & 1) != 0);
                bars[0].gameObject.SetActive((powerValue & 1) != 0);
            }
            if ((powerMask & 2) != 0)
            {
                balls[1].gameObject.SetActive((powerValue & 2) != 0);
                bars[1].gameObject.SetActive((powerValue & 2) != 0);
            }
            if ((powerMask & 4) != 0)
            {
                balls[2].gameObject.SetActive((powerValue & 4) != 0);
                bars[2].gameObject.SetActive((powerValue & 4) != 0);
            }
            powerMask = 0;
            powerValue = 0;
        }
    }

    public void InitPowers(AdventureManager.PowerMask mask)
    {
        bool flag = (mask & AdventureManager.PowerMask.Flora) != 0;
        balls[0].gameObject.SetActive(flag);
        bars[0].gameObject.SetActive(flag);
        flag = (mask & AdventureManager.PowerMask.Water) != 0;
        balls[1].gameObject.SetActive(flag);
        bars[1].gameObject.SetActive(flag);
        flag = (mask & AdventureManager.PowerMask.Air) != 0;
        balls[2].gameObject.SetActive(flag);
        bars[2].gameObject.SetActive(flag);
    }
}
