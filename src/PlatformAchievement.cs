/*
 * Holds one achievement's type, id, name, description, time and achieved flag for
 * IPlatformAchievement users. AndroidPlatform builds these with table ids at initialization and
 * on reset.
 */
using UnityEngine;

public class PlatformAchievement : IPlatformAchievement
{
	public PlatformAchievement(AchievementType type)
	{
		this.type = type;
		// Example: type 5 gives id "ACHIEVEMENT_5".
		id = string.Format("ACHIEVEMENT_{0}", (int)type);
		name = string.Empty;
		desc = string.Empty;
		time = 0;
		achieved = false;
	}
	
	public PlatformAchievement(AchievementType type, string idName)
	{
		this.type = type;
		id = idName;
		name = string.Empty;
		desc = string.Empty;
		time = 0;
		achieved = false;
	}

	public AchievementType type
	{
		get;
		set;
	}
	public string id
	{
		get;
		set;
	}
	public string name
	{
		get;
		set;
	}
	public string desc
	{
		get;
		set;
	}
	public uint time
	{
		get;
		set;
	}
	public bool achieved
	{
		get;
		set;
	}
	
	public string log
	{
		// Example: an achieved entry with id "A" and an empty name gives "[YES] A, ]".
		get { return string.Format("{0} {1}, {2}]", achieved ? "[YES]" : string.Empty, id, name); }
	}
}
