/// <summary>
/// Tags the kind of each cutscene entry, from the container kinds through commands such as `Walk`,
/// `Talk`, `Sound` or camera moves. Real values run without gaps from 0 to 73, and `Unknown` lies
/// far outside that range.
/// </summary>
public enum CutsceneType
{
    /// <summary>
    /// The three container kinds come first at 0 to 2; `CutsceneFlags` has bits with similar names,
    /// but these are plain ordinals, not flags, and cannot be OR-ed together.
    /// </summary>
    RootCutscene = 0,
    GroupCutscene = 1,
    Cutscene = 2,
    AnimationItem = 3,
    Requirement = 4,
    Requirements = 5,
    Evaluate = 6,
    Wait = 7,
    SetHero = 8,
    SetActiveWalkMesh = 9,
    Walk = 10, // 0x0000000A
    SetPlacement = 11, // 0x0000000B
    SetObjectStatus = 12, // 0x0000000C
    SetItemStatus = 13, // 0x0000000D
    SetBreak = 14, // 0x0000000E
    SetFastForward = 15, // 0x0000000F
    SetMusic = 16, // 0x00000010
    Talk = 17, // 0x00000011
    Sound = 18, // 0x00000012
    Save = 19, // 0x00000013
    ItemSample = 20, // 0x00000014
    SetFrame = 21, // 0x00000015
    SetLocation = 22, // 0x00000016
    AbortCutscene = 23, // 0x00000017
    PlayCutscene = 24, // 0x00000018
    StopCutscene = 25, // 0x00000019
    QueueCutscene = 26, // 0x0000001A
    WaitForSeconds = 27, // 0x0000001B
    SetAreaAcitve = 28, // 0x0000001C
    Invoke = 29, // 0x0000001D
    InventorySet = 30, // 0x0000001E
    InventoryRemove = 31, // 0x0000001F
    Randomize = 32, // 0x00000020
    AnimationNPC = 33, // 0x00000021
    AnimationSceneObject = 34, // 0x00000022
    SceneObjectSample = 35, // 0x00000023
    PreloadCut = 36, // 0x00000024
    SetSkinCut = 37, // 0x00000025
    DebugLog = 38, // 0x00000026
    SetViolettLook = 39, // 0x00000027
    Attach = 40, // 0x00000028
    Detach = 41, // 0x00000029
    WalkLayer = 42, // 0x0000002A
    AnimatorItem = 43, // 0x0000002B
    AvatarAnimation = 44, // 0x0000002C
    SetCameraDisplacement = 45, // 0x0000002D
    SetObjectActive = 46, // 0x0000002E
    SetObjectVisible = 47, // 0x0000002F
    SetObjectCollider = 48, // 0x00000030
    SetItemActive = 49, // 0x00000031
    SetItemVisible = 50, // 0x00000032
    SetItemCollider = 51, // 0x00000033
    IncrementPower = 52, // 0x00000034
    InventoryCancelUse = 53, // 0x00000035
    ItemInvokeMethod = 54, // 0x00000036
    StopNPC = 55, // 0x00000037
    SetRenderQueue = 56, // 0x00000038
    EnablePower = 57, // 0x00000039
    LookAtItem = 58, // 0x0000003A
    LookAtObject = 59, // 0x0000003B
    StartNPCIdle = 60, // 0x0000003C
    StopNPCIdle = 61, // 0x0000003D
    CameraZoomIn = 62, // 0x0000003E
    CameraZoomOut = 63, // 0x0000003F
    ViolettRandomTalk = 64, // 0x00000040
    CameraLookAt = 65, // 0x00000041
    CameraFollowTarget = 66, // 0x00000042
    ShowPage = 67, // 0x00000043
    RotateTo = 68, // 0x00000044
    StopSound = 69, // 0x00000045
    SetCameraOrthoSize = 70, // 0x00000046
    WiezaElevator = 71, // 0x00000047
    SetHint = 72, // 0x00000048
    /// <summary>
    /// `SetHeroGlobal`, 73, is the highest real value, so a new entry placed after it would take
    /// 74.
    /// </summary>
    SetHeroGlobal = 73, // 0x00000049
    /// <summary>
    /// `Unknown` equals `int.MaxValue`, 2147483647, so it never collides with a real value below it
    /// and compares greater than all of them.
    /// </summary>
    Unknown = 2147483647 // 0x7FFFFFFF
}
