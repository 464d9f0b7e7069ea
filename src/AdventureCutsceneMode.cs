/// <summary>
/// Lists the moments a cutscene can run on; `TotalTypes` counts the seven before it.
/// </summary>
public enum AdventureCutsceneMode
{
    OnPreload = 0,
    OnEnter = 1,
    OnClick = 2,
    OnUse = 3,
    OnEnterArea = 4,
    OnLeaveArea = 5,
    Utility = 6,
    TotalTypes = 7
}
