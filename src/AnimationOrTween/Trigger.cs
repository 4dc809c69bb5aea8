/*
 * UI events that can start playback, some with separate true and false variants.
 */
namespace AnimationOrTween
{
public enum Trigger
{
OnClick,
OnHover,
OnPress,
OnHoverTrue,
OnHoverFalse,
OnPressTrue,
OnPressFalse,
OnActivate,
OnActivateTrue,
OnActivateFalse,
OnDoubleClick,
OnSelect,
OnSelectTrue,
OnSelectFalse,
}
}
