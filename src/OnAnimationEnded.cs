/// <summary>
/// Callback signature for an ended animation, given one string argument.
/// </summary>
public delegate void OnAnimationEnded(string name);
