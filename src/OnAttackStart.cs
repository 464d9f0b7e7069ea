/// <summary>
/// Callback signature for an attack start, receiving an integer spiderId.
/// </summary>
public delegate void OnAttackStart(int spiderId);
