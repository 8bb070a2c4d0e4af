/// <summary>
/// Settings read by the menu's music player: music follows the same switch as the in-game sound
/// button, StaticParams.isMusic.
/// </summary>
public static class GameSettings {

	public static bool IsMusicEnabled() {
		return StaticParams.isMusic;
	}
}
