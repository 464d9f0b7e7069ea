/*
 * Bit flags for item data; `Default` means no bit is set.
 */
using System;

[Flags]
public enum AdventureItemDataFlags
{
    Default = 0,
    External = 1
}
