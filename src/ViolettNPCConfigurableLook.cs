/// <summary>
/// Plain enum, not flags: Kask_Kamizelka is its own value 8, not Kask | Kamizelka.
/// </summary>
public enum ViolettNPCConfigurableLook
{
	Default,
	Kask,
	Flet,
	Kapelusz,
	Menazka,
	Wedka,
	Szczotka,
	Kamizelka,
	Kask_Kamizelka,
	Stroj,
	Stroj_Kapelusz,
	Gwizdek
}
