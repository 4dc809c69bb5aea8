/*
 * Whether an inactive target is enabled before playing or left alone.
 */
namespace AnimationOrTween
{
public enum EnableCondition { DoNothing = 0, EnableThenPlay = 1, }
}
