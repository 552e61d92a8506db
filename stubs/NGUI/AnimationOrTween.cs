// Stands in for NGUI: the AnimationOrTween enums that tweens and UIPlayTween use.
namespace AnimationOrTween
{
	public enum Trigger { OnClick, OnActivate }
	public enum EnableCondition { DoNothing = 0, EnableThenPlay }
	public enum DisableCondition { DisableAfterReverse = -1, DoNotDisable = 0, DisableAfterForward = 1 }
}
