/*
 * The signs match Direction: -1 disables after reverse, 1 after forward, and 0 never disables.
 */
namespace AnimationOrTween
{
    public enum DisableCondition
    {
        DisableAfterReverse = -1,
        DoNotDisable = 0,
        DisableAfterForward = 1
    }
}
