/// <summary>
/// Byte-backed rotation mode for walking; None (0) is the default value.
/// </summary>
public enum WalkRotationMode : byte
{
	None,
	Quaternion,
	ToObject,
	ToGameObject
}
