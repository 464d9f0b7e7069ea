/// <summary>
/// Parameterless, void-returning callback signature for the end of an attack.
/// </summary>
public delegate void OnAttackEnd();
