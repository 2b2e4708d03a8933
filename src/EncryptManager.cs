/// <summary>
/// Hands out the game's names. The names stay hidden in the scripts as written: decode hands its text
/// back unchanged, so each literal is an opaque name that matches wherever the same literal is used.
/// </summary>
public class EncryptManager {
	private static EncryptManager instance;

	public static EncryptManager getInstance () {
		if (instance == null) {
			instance = new EncryptManager ();
		}
		return instance;
	}

	public string decode (string text) {
		return text;
	}
}
