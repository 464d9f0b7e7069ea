/// <summary>
/// Callback receiving an integer id plus one untyped parameter, which handlers must cast.
/// </summary>
public delegate void AnimateInvokeHandler(int id, object param);
