/// <summary>
/// Three platform states, numbered 0 to 2, from NotInitialized to NotAvailable.
/// </summary>
public enum PlatformStatus
{
	NotInitialized = 0,
	Initalized = 1,
	NotAvailable = 2
}
