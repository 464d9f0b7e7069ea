/*
 * Values that NPCController itself writes to the Animator int parameter "CustomAnimation"; every
 * other value of that parameter is an NPCClip id. Idle is 0, the "no custom animation" value the
 * controller also writes as a bare 0. Stand is 1, the number of NPCClip.Default, which the scene
 * scripts write to bring the hero back to standing before they write 0. Custom is -1, below every
 * clip id, so it holds a playing custom state without starting another clip.
 */
public enum NPCAnimations
{
    Idle = 0,
    Stand = 1,
    Custom = -1,
}
