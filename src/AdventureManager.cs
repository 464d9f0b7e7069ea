/*
 * Holds the adventure's runtime state: integer game variables and item data from a cloned resource
 * asset, an inventory keyed by item id, three orb bytes, a power-mask medallion and location
 * fields. One lazily created persistent instance serves all callers, and most typed properties are
 * thin wrappers over variables whose ids come from the asset. Saving serializes a fixed field
 * order into memory and then to a platform file. Loading is split in steps: LoadGame reads the
 * header, ContinueLoad reads the rest through the same reader, and FinalizeLoading closes it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;

public class AdventureManager : MonoBehaviour {

	public const string MAIN_ADVENTURE_ASSET = "Adventure/Adventure";
	/// <summary>
	/// Written first in every save; ReadHeader compares it with the stored value to choose the read
	/// path.
	/// </summary>
	public const int Version = 16;
	
	/// <summary>
	/// Per-type limits for flora, water and air; TOTAL_POWERS is their sum, 3 × 71 = 213.
	/// </summary>
	public static readonly int[] MAX_POWER = { 71, 71, 71 };
	
	public enum SaveMode {
		Normal,
		EnterScene,
	}
	
	public enum SceneEnterState {
		Normal,
		Loading,
		StartSceneLoading
	}
	
	public const int MAX_FLORA = 71;
	public const int MAX_WATER = 71;
	public const int MAX_AIR = 71;
	
	public const int TOTAL_POWERS = 213;
	
	/// <summary>
	/// Values equal the save version numbers they match: a stored version of 3 is read with the
	/// Remaster_1 path.
	/// </summary>
	public enum UpgradeVersionType {
		None = 0,
		Steam_Old = 3,
		Remaster_1 = 16
	}
	
	/// <summary>
	/// Set by ReadHeader and read by ContinueLoad, so it carries the choice between the two steps.
	/// </summary>
	public static UpgradeVersionType UpgradeToVersion = UpgradeVersionType.None;
	
	static AdventureManager instance;
	/// <summary>
	/// IsDeveloper needs both this and _isDeveloper to be true.
	/// </summary>
	static bool _allowDeveloper = true;
	static bool _isDeveloper = false;
	static bool _logMePlenty = false;

	public float lastVariableAccessTime;
	
	
	[NonSerialized]
	public AdventureItemDataAsset adventureAsset;
	
	public Dictionary<int, AdventureItemData> items;
	public Dictionary<int, AdventureVariable> variables;
	
	public Dictionary<string, AdventureItemData> itemsByName;
	public Dictionary<string, AdventureVariable> varsByName;
	
	/// <summary>
	/// One inventory entry. The reading constructor and Write use the same field order (id, count,
	/// frame index, frame name), so changing one needs the other changed too.
	/// </summary>
	internal class InventoryItemData {
		internal int itemId;
		internal int count;
		internal string currentFrameName;
		internal int currentFrameIdx;
		
		internal InventoryItemData (int itemId, int count, string currentFrameName, int currentFrameIdx)
		{
			this.itemId = itemId;
			this.count	= count;
			this.currentFrameName = currentFrameName;
			this.currentFrameIdx = currentFrameIdx;
		}
		
		internal InventoryItemData (GameBinaryReader reader)
		{
			this.itemId = reader.ReadInt32();
			this.count	= reader.ReadInt32();
			this.currentFrameIdx = reader.ReadInt32();
			this.currentFrameName = reader.ReadString();
		}
		
		internal void Write (GameBinaryWriter writer)
		{
			writer.Write(itemId);
			writer.Write(count);
			writer.Write(currentFrameIdx);
			writer.Write(currentFrameName);
		}
		
	}
	
	/// <summary>
	/// Keyed by item id, so one item holds one entry whose count is raised or lowered.
	/// </summary>
	internal Dictionary<int, InventoryItemData> inventoryItems;
	
	public byte startInventory;
	
	public byte[] orbs = new byte[3];
	
	[Flags]
	public enum PowerMask {
		None = 0,
		Flora = 1,
		Water = 2,
		Air = 4
	}
	
	public enum PowerType {
		Flora,
		Water,
		Air
	}
	
	public PowerMask medalion;
	public string MovieName;
	
	public Location prevLocation;
	public Location backLocation;
	public Location currentLocation;
	
	/// <summary>
	/// Creates the manager on first access. Outside play mode it throws instead, so editor code
	/// can't create one.
	/// </summary>
	public static AdventureManager Instance {
		
		get {
			if (instance == null) {
				
				if (!Application.isPlaying) {
					throw new System.Exception("Adventure manager can be instantiate within editor only when playing");
				}
				
				instance = CreateAdventureManager();
			}
			return instance;

		}
		
	}
	
	/// <summary>
	/// When no instance is cached it looks for one in the scene, so a manager not made through
	/// Instance is still destroyed; with none found it returns quietly.
	/// </summary>
	public static void DestroyManager ()
	{
		if (instance == null) {
			if (!Application.isPlaying) {
			    throw new System.Exception("Adventure manager can be instantiate within editor only when playing");
			}
			
			instance = FindObjectOfType(typeof(AdventureManager)) as AdventureManager;
			
			if (instance == null) {
				return;
			}
		}
		
		if (DebuggerLog.AdventureManager) {
			Debug.Log("Destroying AdventureManager");
		}
		
		DestroyImmediate(instance.gameObject);
		instance = null;
	}
	
	public static bool _ISDEVELOPER {
		get { return _isDeveloper; }
		set { _isDeveloper = value; }
	}
	
	public static bool IsDeveloper {
		get { return _allowDeveloper && _isDeveloper; }
	}
	
	/// <summary>
	/// Sets the flags from switches on the process command line; if reading the command line
	/// throws, both flags fall back to false.
	/// </summary>
	public static void CheckDeveloper ()
	{
		try {
			_isDeveloper = System.Environment.CommandLine.Contains("--klancyk");
			_logMePlenty = System.Environment.CommandLine.Contains("--logmeplenty");
		} catch { 
			_isDeveloper = false;
			_logMePlenty = false;
		}
		
		if (_logMePlenty) {
			Debug.Log("Logging enabled");
		}
		
		if (_logMePlenty) {
			DebuggerLog.LogMePlenty ();
		}
		
		
	}
	
	/// <summary>
	/// The object survives scene loads via DontDestroyOnLoad and gets a zero scale. The
	/// PostProcessGUI prefab is instantiated only when no object of that name exists, so repeated
	/// calls don't stack copies.
	/// </summary>
	static AdventureManager CreateAdventureManager ()
	{
		GameObject  obj = new GameObject("AdventureManager", new Type[] {typeof(AdventureManager)} );
		obj.isStatic = true;
		DontDestroyOnLoad(obj);
		
		obj.transform.localPosition = Vector3.zero;	
		obj.transform.localRotation = Quaternion.identity;
		obj.transform.localScale = Vector3.zero;
		
		
		AdventureManager mgr = obj.GetComponent<AdventureManager>();
		mgr.Initialize();
		
		if (GameObject.Find("PostProcessGUI") == null)
		{
			GameObject post = null;
			post = GameObject.Instantiate(Resources.Load<GameObject>("PostProcessGUI")) as GameObject;
		}

		
		return mgr;
	}
	
	int _currentSaveGameSlot;
	
	GameBinaryReader loadingReader;
	public GameBinaryReader LoadingReader {
		get { return loadingReader; }
	}
	
	/// <summary>
	/// Returns null for an unknown id and warns only when manager logging is on.
	/// </summary>
	public AdventureItemData GetItemData (int itemId)
	{
		AdventureItemData data = null;
		
		if (!items.TryGetValue(itemId, out data)) {
			if (DebuggerLog.AdventureManager) {
				Debug.LogWarning(string.Format("GetItemData id {0} not found", itemId));
			}
			return null;
		}
		return data;
	}
	
	public AdventureItemData GetItemData (string itemName)
	{
		AdventureItemData data = null;
		
		if (!itemsByName.TryGetValue(itemName, out data)) {
			if (DebuggerLog.AdventureManager) {
				Debug.LogWarning(string.Format("GetItemData name \"{0}\" not found", itemName));
			}
			return null;
		}
		return data;
	}
	
	/// <summary>
	/// Despite the name, this sets the timestamp to the current time rather than clearing it.
	/// </summary>
	public void ClearLastVariableAccessTime ()
	{
		lastVariableAccessTime = Time.time;
	}
	
	public bool ContainsVariable (int variableId)
	{
		return variables.ContainsKey(variableId);
	}
	
	/// <summary>
	/// A missing id returns 0, which looks the same as a stored 0; use ContainsVariable to tell
	/// them apart. Only a successful lookup updates lastVariableAccessTime.
	/// </summary>
	public int GetVariable (int variableId)
	{
		AdventureVariable var = null;
		if (!variables.TryGetValue(variableId, out var)) {

			if (DebuggerLog.AdventureManager) {
				Debug.LogWarning(string.Format("GetVariable id {0} not found", variableId));
			}
			
			return 0;
		}
		
		lastVariableAccessTime = Time.time;
		
		return var.value;
	}
	
	public int GetVariable (string variableName)
	{
		AdventureVariable var = null;
		if (!varsByName.TryGetValue(variableName, out var)) {

			if (DebuggerLog.AdventureManager) {
				Debug.LogWarning(string.Format("GetVariable name {0} not found", variableName));
			}
			return 0;
		}
		
		lastVariableAccessTime = Time.time;
		return var.value;
	}
	
	public AdventureVariable GetAdventureVariable (string variableName)
	{
		AdventureVariable var = null;
		if (!varsByName.TryGetValue(variableName, out var)) {
			if (DebuggerLog.AdventureManager) {
				Debug.LogWarning(string.Format("GetAdventureVariable name \"{0}\" not found", variableName));
			}
			
			return null;
		}
		
		lastVariableAccessTime = Time.time;
		return var;
	}
	
	public AdventureVariable GetAdventureVariable (int variableId)
	{
		AdventureVariable var = null;
		if (!variables.TryGetValue(variableId, out var)) {
			if (DebuggerLog.AdventureManager) {
				Debug.LogWarning(string.Format("GetVariable id {0} not found", variableId));
			}
			return null;
		}
		
		lastVariableAccessTime = Time.time;

		return var;
	}
	
	/// <summary>
	/// An unknown id is ignored, so a wrong id loses the write without throwing.
	/// </summary>
	public void SetVariable (int variableId, int value)
	{
		AdventureVariable var = null;
		if (!variables.TryGetValue(variableId, out var)) {
			if (DebuggerLog.AdventureManager) {
				Debug.LogWarning(string.Format("SetVariable id {0} not found", variableId));
			}
			return;
		}
		lastVariableAccessTime = Time.time;
		var.value = value;
	}

	public void SetVariable (string variableName, int value)
	{
		AdventureVariable var = null;
		if (!varsByName.TryGetValue(variableName, out var)) {
			if (DebuggerLog.AdventureManager) {
				Debug.LogWarning(string.Format("SetVariable name {0} not found", variableName));
			}
			return;
		}
		lastVariableAccessTime = Time.time;
		var.value = value;
	}
	
	/// <summary>
	/// Unity's integer Random.Range excludes max: min 1, max 4 stores 1, 2 or 3.
	/// </summary>
	public void RandomNumer (int variableId, int min, int max)
	{
		SetVariable(variableId, UnityEngine.Random.Range(min, max));
	}
	
	public void RandomNumer (int min, int max)
	{
		// we use default random variable
		SetVariable(adventureAsset.var_RandomId, UnityEngine.Random.Range(min, max));
	}
	
	public int GetRandom ()
	{
		return GetVariable(adventureAsset.var_RandomId);
	}
	
	/// <summary>
	/// The getter reads the game variable while the setter also updates the currentLocation field,
	/// which is what Write saves; SetLocation changes only the field.
	/// </summary>
	public Location CurrentLocation {
		get { return (Location) GetVariable(adventureAsset.var_CurrentLocationId); }
		set { 
			currentLocation = value;
			SetVariable(adventureAsset.var_CurrentLocationId,(int) value); 
		}
	}
	
	public Location PreviousLocation {
		get { return (Location)GetVariable(adventureAsset.var_PreviousLocationId); }
		set { SetVariable(adventureAsset.var_PreviousLocationId, (int)value); }
	}
	
	public int CurrentHero {
		get { return GetVariable(adventureAsset.var_CurrentHeroId); }
		set { SetVariable(adventureAsset.var_CurrentHeroId, value); }
	}
	
	public int ActiveWalkMesh {
		get { return GetVariable(adventureAsset.var_ActiveWalkMeshId); }
		set { SetVariable(adventureAsset.var_ActiveWalkMeshId, value); }
	}
	
	public SceneEnterState EnterState {
		get { return (SceneEnterState)GetVariable(adventureAsset.var_EnterStateId); }
		set { SetVariable(adventureAsset.var_EnterStateId, (int)value); }
	}
	
	public int FloraPower {
		get { return GetVariable(adventureAsset.var_FloraPowerId); }
		set { SetVariable(adventureAsset.var_FloraPowerId, value); }
	}
	
	public int WaterPower {
		get { return GetVariable(adventureAsset.var_WaterPowerId); }
		set { SetVariable(adventureAsset.var_WaterPowerId, value); }
	}
	
	public int AirPower {
		get { return GetVariable(adventureAsset.var_AirPowerId); }
		set { SetVariable(adventureAsset.var_AirPowerId, value); }
	}
	
	public int SoundVolume {
		get { return GetVariable(adventureAsset.var_SoundVolumeId); }
		set { SetVariable(adventureAsset.var_SoundVolumeId, value); }
	}

	public int MusicVolume {
		get { return GetVariable(adventureAsset.var_MusicVolumeId); }
		set { SetVariable(adventureAsset.var_MusicVolumeId, value); }
	}
	
	/// <summary>
	/// Any positive stored value reads as true; zero or negative reads as false.
	/// </summary>
	public bool AlwaysRun {
		get { return GetVariable(adventureAsset.var_AlwaysRunId) > 0; }
		set { SetVariable(adventureAsset.var_AlwaysRunId, value ? 1 : 0 ); }
	}
	
	public int Area {
		get { return GetVariable(adventureAsset.var_AreaId); }
		set { SetVariable(adventureAsset.var_AreaId, value); }
	}
	
	public int InventoryItem {
		get { return GetVariable(adventureAsset.var_InventoryItemId); }
		set { 
			if (DebuggerLog.AdventureManager) {
				Debug.Log(string.Format("Setting inventory use: {0}", value));
			}
			SetVariable(adventureAsset.var_InventoryItemId, value); 
		}
	}
	
	/// <summary>
	/// Sets the three location fields but updates only the PreviousLocation variable, and resets
	/// the enter state to Normal.
	/// </summary>
	public void SetLocation (Location prevLocation, Location currentLocation, Location backLocation) {
		this.prevLocation = prevLocation;
		this.currentLocation = currentLocation;
		this.backLocation = backLocation;
		
		PreviousLocation = prevLocation;
		EnterState = SceneEnterState.Normal;

	}
	

	/// <summary>
	/// The resource is cloned so that variable changes made while playing go to the copy, not to
	/// the loaded resource.
	/// </summary>
	AdventureItemDataAsset LoadAdventureAsset ()
	{
		
		AdventureItemDataAsset assetLoaded = Resources.Load(MAIN_ADVENTURE_ASSET, typeof(AdventureItemDataAsset)) as AdventureItemDataAsset;
		
		if (assetLoaded == null) {
			throw new Exception(string.Format("Missing adventure asset at \"{0}\"", MAIN_ADVENTURE_ASSET));
		}
		
		assetLoaded = Instantiate(assetLoaded) as AdventureItemDataAsset;
		return assetLoaded;
	}
	
	
	/// <summary>
	/// Variables must be indexed before items, because InitializeItem looks up each item's variable
	/// ids in the new dictionary and throws on an id it lacks. Dictionary.Add also throws on a
	/// duplicate id or name. It ends by setting EnterState to Normal, which callers must override
	/// afterwards if they need another state.
	/// </summary>
	void InitializeAdventureAsset ()
	{
	
		
		variables = new Dictionary<int, AdventureVariable>();
		varsByName = new Dictionary<string, AdventureVariable>();
		
		for (int i = 0; i < adventureAsset.variables.Length; i++) {
			variables.Add(adventureAsset.variables[i].id, adventureAsset.variables[i]);
			varsByName.Add(adventureAsset.variables[i].name, adventureAsset.variables[i]);
		}
		
		
		items = new Dictionary<int, AdventureItemData>();
		itemsByName = new Dictionary<string, AdventureItemData>();
		
		for (int i = 0; i < adventureAsset.items.Length; i++) {
			InitializeItem(adventureAsset.items[i]);
			items.Add(adventureAsset.items[i].id, adventureAsset.items[i]);
			itemsByName.Add(adventureAsset.items[i].fullName, adventureAsset.items[i]);
		}
		
		EnterState = SceneEnterState.Normal;

	}
	
	/// <summary>
	/// Does nothing if an asset is already present, so a second call keeps the current state.
	/// </summary>
	void Initialize ()
	{
		if ( DebuggerLog.AdventureManager) {
			Debug.Log("Initialize adventure manager");
		}
		
		if (adventureAsset != null) {
			return;
		}

		
		adventureAsset = LoadAdventureAsset ();
		
		InitializeAdventureAsset();
		
		inventoryItems = new Dictionary<int, InventoryItemData>();
		
		currentLocation		= Location.Menu;
		prevLocation		= Location.Menu;
		medalion 			= PowerMask.None;

	}
	
	void InitializeItem (AdventureItemData item)
	{
		item.variables = new AdventureVariable[item.variablesIds.Length];
		
		for (int i = 0; i < item.variablesIds.Length; i++) {
			item.variables[i] = variables[item.variablesIds[i]];
		}
		
	}
	
	public void ContinueGame (Location location) {
		CurrentLocation = location;
	}
	

	/// <summary>
	/// A negative slot means the last used slot; if that is negative too, slot 0 is used.
	/// Exceptions are logged and reported as false, not thrown.
	/// </summary>
	public bool SaveGame (int slot)
	{
		
		bool success = false;
		
		try {
			
			int effectiveSlot = slot < 0 ? ViolettPlayerPrefs.LastSaveGameSlot : slot;
			
			if (effectiveSlot < 0) {
				
				if (DebuggerLog.AdventureManager) {
					Debug.LogWarning("Effective slot out of bounds");
				}
				
				effectiveSlot = 0;
				
			}
			
			SaveGameNow(effectiveSlot);
			
			success = true;
			
		} catch (System.Exception e) {
			Debug.LogException(e);
		}

		
		return success;
	}
	
	/// <summary>
	/// The whole save is built in memory before anything touches the disk. When the platform asks
	/// for a temp file, the old save is deleted and the temp file moved over it only after the full
	/// write has finished.
	/// </summary>
	protected void SaveGameNow (int slot)
	{
		string saveGameFileName		 = Platform.Current.GetSaveGameFilePath(slot, false);
		string saveGameFileNameUsed;
		
		if (Platform.Current.ShouldWriteTempFirst) {
			saveGameFileNameUsed = Platform.Current.GetSaveGameFilePath(slot, true);
		} else {
			saveGameFileNameUsed = saveGameFileName;
		}

		if ( DebuggerLog.AdventureManager) {
			Debug.Log(string.Format("Saving game to slot {0}, path \"{1}\"", slot, saveGameFileName));
		}
		
		using (MemoryStream ms = new MemoryStream()) {
			
			using (GameBinaryWriter writer = new GameBinaryWriter(ms)) {
				Write(writer, SaveMode.Normal);
			}

			Platform.Current.WriteFile(saveGameFileNameUsed, ms.ToArray());
		}
		
		if (Platform.Current.ShouldWriteTempFirst) {
			
			if (Platform.Current.IsFileExists(saveGameFileName)) {
				Platform.Current.DeleteFile(saveGameFileName);
			}
			
			Platform.Current.MoveFile(saveGameFileNameUsed, saveGameFileName);
		}
		
	}
	
	/// <summary>
	/// Returns null instead of throwing when serialization fails.
	/// </summary>
	public byte[] MemorySaveGame (SaveMode saveMode = SaveMode.Normal)
	{
		bool success = false;
		byte[] result = null;
		
		try {
			result = MemorySaveGameNow(saveMode);
			success = true;
		} catch (System.Exception e) {
			Debug.LogException(e);
		}
		
		if (success) {
			return result;
		}
		return null;
	}
	

	
	protected byte[] MemorySaveGameNow (SaveMode saveMode = SaveMode.Normal)
	{
		MemoryStream stream = new MemoryStream();
		byte[] result = null;
		using (GameBinaryWriter writer = new GameBinaryWriter(stream)) {
			Write (writer, saveMode);
			result = stream.ToArray();
		}
		return result;
	}
	
	/// <summary>
	/// Field order here is the save format, and ReadHeader plus ContinueLoad must read it in
	/// exactly this order. The scene block is written only in Normal mode, so an EnterScene save
	/// ends after the medallion.
	/// </summary>
	public void Write (GameBinaryWriter writer, SaveMode saveMode = SaveMode.Normal)
	{
		
		writer.Version = Version;
		
		writer.Write (Version);
		// A timestamp that ReadHeader reads and discards.
		writer.Write (DateTime.UtcNow.ToBinary());
		
		writer.Write((int)this.currentLocation);
		writer.Write((int)this.prevLocation);
		
		writer.Write((int)saveMode);
		
		adventureAsset.Write(writer);
		
		writer.Write (startInventory);
		
		// A null inventory is saved as an empty one, so the reader always finds a count.
		if (inventoryItems == null) {
			writer.Write(0);
		} else {
			writer.Write (inventoryItems.Count);
			
			foreach ( var itemPair in inventoryItems ) {
				itemPair.Value.Write(writer);
			}
		}
		
		writer.Write(orbs);
		writer.Write((int)medalion);
		
		if (saveMode == SaveMode.Normal) {
		
			AdventureScene adventure = AdventureScene.Instance;
			
			if (adventure != null) {
				writer.Write(true);
				
				adventure.Write (writer);
			} else {
				writer.Write(false);
			}
		}
	}
	
	/// <summary>
	/// Reads only the header; the reader stays open in loadingReader for ContinueLoad. With
	/// lastSlot left at -1, the loaded slot becomes the last save slot.
	/// </summary>
	public void LoadGame (int slot, int lastSlot = -1)
	{
		string name = Platform.Current.GetSaveGameFilePath(slot, false);
		
		byte[] fileData = null;
		
		Platform.Current.ReadFile(name, out fileData);
		
		loadingReader = new GameBinaryReader(new MemoryStream(fileData));
		
		ReadHeader(loadingReader);
		ViolettPlayerPrefs.LastSaveGameSlot = lastSlot < 0 ? slot : lastSlot;
	}
	
	
	/// <summary>
	/// A version other than the current one and other than 3 keeps UpgradeToVersion at None, so it
	/// is read with the current-version path. PreviousLocation and EnterState here go to the asset
	/// loaded at this moment.
	/// </summary>
	public void ReadHeader (GameBinaryReader reader)
	{
		Debug.Log("ReadHeader!!");
		
		int readVersion = reader.ReadInt32();
		
		reader.Version = readVersion;
		
		/* version management */
		UpgradeToVersion = UpgradeVersionType.None;
		
		if (readVersion != Version) {
			
			Debug.LogWarning ("Incorrect save game version");
			
			if (readVersion == (int)UpgradeVersionType.Steam_Old) {
				UpgradeToVersion = UpgradeVersionType.Remaster_1;
			}
		}
		
		reader.ReadInt64();
	
		currentLocation 	= (Location)reader.ReadInt32();
		prevLocation		= (Location)reader.ReadInt32();
		
		reader.saveMode 	= (SaveMode)reader.ReadInt32();
		
		PreviousLocation 	= prevLocation;
		EnterState 			= reader.saveMode == SaveMode.Normal ? SceneEnterState.Loading : SceneEnterState.StartSceneLoading;
		
	}
	
	public void ContinueLoad ()
	{
		Debug.Log("ContinueLoad!!");
		
		ContinueLoad(loadingReader);
	}
	
	/// <summary>
	/// Reloads a fresh asset copy, so variable values held before loading are replaced by those
	/// from the save. Reading stops after the medallion; in a Normal save the scene flag and scene
	/// data are still unread in the reader.
	/// </summary>
	protected void ContinueLoad (GameBinaryReader reader)
	{
		Debug.Log("ContinueLoad() - 2");
		
		adventureAsset = LoadAdventureAsset();
		
		Debug.Log("ContinueLoad() - 3");
		
		switch (UpgradeToVersion) {
		
			case UpgradeVersionType.None:
				Debug.Log("ContinueLoad() - UpgradeVersionType.None");

				adventureAsset.Read(reader);
				
				
				Debug.Log("ContinueLoad() - UpgradeVersionType.None::Read");
				
				InitializeAdventureAsset();
				
				
				break;
				
			case UpgradeVersionType.Remaster_1:
				
				Debug.Log("ContinueLoad() - UpgradeVersionType.Remaster_1");
				
				adventureAsset.ReadRemaster_1(reader);
				Debug.Log("ContinueLoad() - UpgradeVersionType.Remaster_1::Read");
				InitializeAdventureAsset();
				
				// Runs after InitializeAdventureAsset, so the upgrade works on the indexed
				// variables of the freshly read asset.
				adventureAsset.UpgradeWieliczkaStates();
				break;
			
		}
	
		
		Debug.Log("ContinueLoad() - 4");
		
		// Needed again because InitializeAdventureAsset has just reset EnterState to Normal.
		EnterState = reader.saveMode == SaveMode.Normal ? SceneEnterState.Loading : SceneEnterState.StartSceneLoading;
		
		startInventory = reader.ReadByte();
		
		int inventoryCount = reader.ReadInt32();
		
		Debug.Log("ContinueLoad()::inventoryCount = " + inventoryCount);
		
		inventoryItems = new Dictionary<int, InventoryItemData>();
		
		for (int i = 0; i < inventoryCount; i++) {
			
			InventoryItemData data = new InventoryItemData(reader);
			// Add throws if a save holds the same item id twice.
			inventoryItems.Add(data.itemId, data);
			
		}
		
		orbs = reader.ReadBytes(3);
		medalion = (PowerMask)reader.ReadInt32();
		
		Debug.Log ("ContinueLoad()::medalion = " + medalion.ToString());
		
	}
	
	/// <summary>
	/// Must follow LoadGame, which creates the reader; it closes the reader and drops it.
	/// </summary>
	public void FinalizeLoading ()
	{
		loadingReader.Close();
		loadingReader = null;
	}
	
	public void LeaveLocation ()
	{
	}
	
	/// <summary>
	/// Returns -1 when the item is missing or gets removed, otherwise the new count. Items with a
	/// positive count are removed on reaching 0: count 3, remove 3 → removed. Items stored with
	/// count 0 stay until the count goes negative: count 0, remove 0 → kept, returns 0; count 0,
	/// remove 1 → removed.
	/// </summary>
	public int RemoveInventory (int itemId, int count)
	{
		InventoryItemData data;
		if (!inventoryItems.TryGetValue(itemId, out data)) {
			return -1;
		}
		
		bool hasCounter = data.count > 0;
		
		data.count -= count;

		if (data.count < 0 || (hasCounter && data.count == 0))
		{
			inventoryItems.Remove(itemId);		
			return -1;
		}

		
		return data.count;
		
	}
	
	/// <summary>
	/// A new entry takes its frame index from the first inventory slot's first counter via
	/// FindFrame; an existing entry only has its count raised, keeping its first frame.
	/// </summary>
	public int AddInventory (int itemId, string frameName, int count)
	{
		InventoryItemData data;
		if (!inventoryItems.TryGetValue(itemId, out data)) {
			data = new InventoryItemData(itemId, count, 
				frameName, 
				AdventureScene.Instance.gameUI.inventory.slots[0].counters[0].FindFrame(frameName));
			inventoryItems.Add(itemId, data);
		} else {
			data.count += count;
		}
		
		return data.count;
	}
	
	/// <summary>
	/// A missing item returns frame 0, the same value as a real frame 0.
	/// </summary>
	public int GetUIItemFrameIdx (int itemId)
	{
		InventoryItemData data;
		if (!inventoryItems.TryGetValue(itemId, out data)) {
			if (DebuggerLog.AdventureManager) {
				Debug.LogWarning(string.Format("No frame for {0}", itemId));
			}
			return 0;
		}
		
		if (DebuggerLog.AdventureManager) {
			Debug.Log(string.Format("UIFrame for {0} is {1}", itemId, data.currentFrameIdx));
		}
		return data.currentFrameIdx;
		
	}
	
	public int GetUIItemCount (int itemId)
	{
		InventoryItemData data;
		if (!inventoryItems.TryGetValue(itemId, out data)) {
			return -1;
		}
		
		return data.count;
	}
	
	/// <summary>
	/// True for any held item, including one stored with count 0.
	/// </summary>
	public bool HasUIItem (int itemId)
	{
		return GetUIItemCount(itemId) >= 0;
	}
	
	/// <summary>
	/// Pushes every inventory entry to the GUI before InstantProceed, so the GUI is filled before
	/// it proceeds.
	/// </summary>
	public void StartUI (SuperGui guiViolett)
	{
		foreach(var pair in inventoryItems) {
			guiViolett.inventory.SetItem(pair.Value.itemId, pair.Value.count);
		}
		guiViolett.InstantProceed();
	}
}
