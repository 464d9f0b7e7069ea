/// <summary>
/// Chooses what a tween animates: position, rotation or alpha.
/// </summary>
public enum TweenType
{
	TweenPosition,
	TweenRotation,
	TweenAlpha
}
