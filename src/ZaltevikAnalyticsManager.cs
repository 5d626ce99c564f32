using zaltevik;

// Analytics events, handed on to the activity.
public class ZaltevikAnalyticsManager {
	public static readonly ZaltevikAnalyticsManager instance = new ZaltevikAnalyticsManager();

	public void TrackEvent(string _category, string _action, string _label, int _value) {
		ZaltevikWrapper.getInstance().trackEvent(_category, _action, _label, _value);
	}
}
