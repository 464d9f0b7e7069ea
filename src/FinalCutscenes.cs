/// <summary>
/// Cutscene ids 0 to 3; `violett_enter` is 0 here but 4 in `BawialniaCutscenes`.
/// </summary>
public static class FinalCutscenes
{
    public const int violett_enter = 0;
    public const int endgame = 1;
    public const int Global_ViolettHmm = 2;
    public const int Global_ViolettNoNo = 3;
}
