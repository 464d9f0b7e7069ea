/*
 * Bit flags where `None` is its own bit, 16, so zero has no name.
 */
using System;
using UnityEngine;

[Serializable]
[Flags]
public enum ChannelType
{
    Scale = 1,
    Shade = 2,
    Normal = 4,
    Zoom = 8,
    None = 16,
}
