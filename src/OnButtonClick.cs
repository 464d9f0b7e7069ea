/// <summary>
/// Button click callback receiving the InputPhase value alongside the ButtonBase.
/// </summary>
public delegate void OnButtonClick(InputPhase inputPhase, ButtonBase button);
