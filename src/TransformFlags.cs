/*
 * Byte bit flags that combine freely; Position | Scale is 0x5, and Default sets none.
 */
using System;

[Flags]
public enum TransformFlags : byte
{
	Default = 0x0,
	Position = 0x1,
	Rotation = 0x2,
	Scale = 0x4,
	LocalSpace = 0x8
}
