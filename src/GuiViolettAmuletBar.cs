/*
 * The component type for the amulet's bars, referenced by GuiViolettAmulet, which switches their
 * objects on and off.
 */
using UnityEngine;

public class GuiViolettAmuletBar : MonoBehaviour
{
}
