/// <summary>
/// State shared by the scenes for the whole run.
/// </summary>
public class GameConstants {
	public static bool isLevelLoaded;
	public static bool wasInGamePlay;
	public static string sceneToLoad;
	public static int AdShowTime;
}
