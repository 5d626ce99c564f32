// Texts and links of the game, set by the menu.
public static class ZaltevikConstants {
	public static string DESCRIPTION = "";
	public static string URL_LINK_STORE = "";
	public static string MESSAGE_WIN = "I just cleared a level";
	public static string MESSAGE_LOST = "I just lost a level";
}
