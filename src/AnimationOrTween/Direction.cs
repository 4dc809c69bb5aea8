/*
 * Signed play direction: Reverse and Forward are opposites, Toggle is zero.
 */
namespace AnimationOrTween
{
public enum Direction { Reverse = -1, Toggle = 0, Forward = 1 }
}
