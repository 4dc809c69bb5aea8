/*
 * Which finished play direction disables the object; the signs match Direction.
 */
namespace AnimationOrTween
{
public enum DisableCondition { DisableAfterReverse = -1, DoNotDisable = 0, DisableAfterForward = 1, }
}
