/*
 * Calls a public method, chosen by name, on an adventure item through reflection and passes it the
 * script's string and int parameters. The constructor tries to resolve the item and the method
 * straight away. Start tries again if that failed, so an item that appears later is still found.
 */
using System.Reflection;
using UnityEngine;

public class ItemInvokeMethodCutscene : Cutscene
{
	public ItemInvokeMethodCutscene(GameBinaryReader reader) : base(reader) {
		itemId = reader.ReadInt32();
		className = reader.ReadString();
		methodName = reader.ReadString();
		stringParam = reader.ReadString();
		intParam = reader.ReadInt32();
		FindMethod();
	}

	/// <summary>
	/// Returns true once a MethodInfo is cached. item is assigned before the method lookup, so a
	/// cached method always has a non-null target.
	/// </summary>
	protected bool FindMethod() {
		if (method != null) {
			return true;
		}
		item = AdventureScene.Instance.GetAdventureItem(itemId);
		if (item == null) {
			Debug.LogWarning(string.Format("ItemInvokeMethodCutscene ::ItemId {0} not found", itemId));
			return false;
		}
		method = item.GetType().GetMethod(methodName);
		if (method == null) {
			Debug.LogWarning(string.Format("ItemInvokeMethodCutscene ::Method \"{0}\" not found", methodName));
		}
		return method != null;
	}

	public override void Start() {
		base.Start();
		IsPlaying = FindMethod();
		if (IsPlaying) {
			// The target method must take a string and then an int, in that order, to match this
			// argument array.
			method.Invoke(item, new object[] { stringParam, intParam });
			IsPlaying = false;
		}
	}

	public int itemId;
	public BaseAdventureItem item;

	public const string DEFAULT_CLASSNAME = "BaseAdventureItem";

	public string className;

	public string methodName;

	public string stringParam;

	public int intParam;

	public MethodInfo method;
}
