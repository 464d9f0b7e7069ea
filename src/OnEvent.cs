/// <summary>
/// General callback signature carrying a single integer eventId and returning nothing.
/// </summary>
public delegate void OnEvent(int eventId);
