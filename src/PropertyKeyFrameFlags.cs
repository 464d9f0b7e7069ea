/*
 * Bitwise flags; value 3 combines RescanOnStart with ValueStartFromProperty.
 */
using System;

[Flags]
public enum PropertyKeyFrameFlags
{
	Default = 0,
	RescanOnStart = 1,
	ValueStartFromProperty = 2
}
