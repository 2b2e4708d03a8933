/// <summary>
/// State kept for the whole run. The level map shows the big ad the first time it opens.
/// </summary>
public class GameContex {
	public static bool showAdmodSelectLevel = true;
}
