/*
 * Holds scene references to the camera and to the amulet, inventory, backpack and talk-cloud
 * interface parts.
 */
using UnityEngine;

public class GuiViolett : MonoBehaviour
{
	public Camera cam;

	public GuiAmulet guiAmulet;

	public GuiInventory guiInventory;

	public GuiBackpack backPack;

	public TalkCloud talkCloud;
}
