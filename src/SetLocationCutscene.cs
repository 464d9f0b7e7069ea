/// <summary>
/// Changes the scene location. Values below 200 call SetLocation(location) and ignore backLocation,
/// Movie calls SetMovieLocation with backLocation and movieName, and all others pass both
/// locations. Only Movie adds a movie name to the stream.
/// </summary>
public class SetLocationCutscene : Cutscene
{
	public Location location;
	public Location backLocation;
	public string movieName;

	public SetLocationCutscene(GameBinaryReader reader) : base(reader) {
		location = (Location)reader.ReadInt32();
		backLocation = (Location)reader.ReadInt32();
		if (location == Location.Movie) {
			movieName = reader.ReadString();
		}
	}

	public override void Start() {
		IsPlaying = false;
		if ((int)location < 200) {
			AdventureScene.Instance.SetLocation(location);
		}
		else if (location == Location.Movie) {
			AdventureScene.Instance.SetMovieLocation(backLocation, movieName);
		}
		else {
			AdventureScene.Instance.SetLocation(location, backLocation);
		}
	}
}
