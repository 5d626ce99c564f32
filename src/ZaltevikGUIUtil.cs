// Global switches of the menu widgets.
public class ZaltevikGUIUtil {
	// When true, a button touch is logged through ZaltevikUtil.showLog
	public static bool debug = false;
}
