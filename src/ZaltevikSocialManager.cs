/*
 * Builds share posts for Facebook or Twitter and hands them to ZaltevikWrapper, logging an
 * analytics event first. Each public Post method picks a message for its context (win, loss or
 * main menu). The private share helpers then append the store link plus a one-letter network
 * suffix. The instance accessor finds or creates the component on first use and caches it.
 */
using UnityEngine;
using System;
using zaltevik;

/**
 * This classe managed launch to make a post on facebook/twitter from Sliceween
 */
public class ZaltevikSocialManager : MonoBehaviour {
	// instance
	private static ZaltevikSocialManager so_Instance = null;
	/// <summary>
	/// On first use it searches the scene for an existing component. If none exists, it attaches
	/// one to the "UIManager" object, or to a new GameObject when that object is absent.
	/// </summary>
	public static ZaltevikSocialManager instance {
		get {
						if (so_Instance == null) {
								so_Instance = FindObjectOfType (typeof(ZaltevikSocialManager)) as ZaltevikSocialManager;
								if (so_Instance == null) {
										ZaltevikUtil.showLog ("Could not locate an ZaltevikSocialManager object. Creating one...");
										GameObject _object = GameObject.Find ("UIManager");
										if (_object == null) {
												_object = new GameObject ("ZaltevikSocialManager");
										}
										so_Instance = _object.AddComponent (typeof(ZaltevikSocialManager)) as ZaltevikSocialManager;
								}
						}

						return so_Instance;
				}
	}
	public enum SOCIAL_NETWORK{
		FACEBOOK,
		TWITTER
	}

	/**
 * Method to make a new post on social network when player win!
 * @param _socialNetwork
 */
	public void PostMessageWin(ZaltevikSocialManager.SOCIAL_NETWORK _socialNetwork) {
		// A value outside the two enum members falls to default, so nothing is tracked or shared.
		switch (_socialNetwork) {
				case ZaltevikSocialManager.SOCIAL_NETWORK.FACEBOOK:
						ZaltevikAnalyticsManager.instance.TrackEvent ("Sliceween", "ShareFacebookPopupWin", "Launch", 0);
						shareOnFacebook (ZaltevikConstants.DESCRIPTION, getWinMessage ());
						break;
				case ZaltevikSocialManager.SOCIAL_NETWORK.TWITTER:
						ZaltevikAnalyticsManager.instance.TrackEvent ("Sliceween", "ShareTwitterPopupWin", "Launch", 0);
						// Twitter gets one string with the studio handle appended, while Facebook
						// receives the description and message as separate arguments.
						shareOnTwitter (getWinMessage () + " from @examplestudio");
						break;
				default:
						break;
				}
		}
	

	/**
 * Method to make a new post on social network when player lose!
 * @param _socialNetwork
 */
	public void PostMessageLost(ZaltevikSocialManager.SOCIAL_NETWORK _socialNetwork) {
		switch (_socialNetwork) {
				case ZaltevikSocialManager.SOCIAL_NETWORK.FACEBOOK:
						ZaltevikAnalyticsManager.instance.TrackEvent ("Sliceween", "ShareFacebookPopupLost", "Launch", 0);
						shareOnFacebook (ZaltevikConstants.DESCRIPTION, getLostMessage ());
						break;
				case ZaltevikSocialManager.SOCIAL_NETWORK.TWITTER:
						ZaltevikAnalyticsManager.instance.TrackEvent ("Sliceween", "ShareTwitterPopupLost", "Launch", 0);
						shareOnTwitter (getLostMessage () + " from @examplestudio");
						break;
				default:
						break;
				}
		}

	/**
 * Method to make a new post on social network from the main menu
 * @param _socialNetwork
 */
	public void PostShare(ZaltevikSocialManager.SOCIAL_NETWORK _socialNetwork) {
		switch (_socialNetwork) {
				case ZaltevikSocialManager.SOCIAL_NETWORK.FACEBOOK:
						ZaltevikAnalyticsManager.instance.TrackEvent ("Sliceween", "ShareFacebookMenu", "Launch", 0);
						shareOnFacebook (ZaltevikConstants.DESCRIPTION, getShareMessage ());
						break;
				case ZaltevikSocialManager.SOCIAL_NETWORK.TWITTER:
						ZaltevikAnalyticsManager.instance.TrackEvent ("Sliceween", "ShareTwitterMenu", "Launch", 0);
						// Replace inserts the handle after every "Sliceween", producing "You
						// should try Sliceween from @examplestudio on the Play Store!" for the
						// current share message.
						shareOnTwitter (getShareMessage ().Replace ("Sliceween", "Sliceween from @examplestudio"));
						break;
				default:
						break;
				}
		}

		private void shareOnFacebook (string _description, string _message)
		{
				// The link ends in "af": getLinkToShare adds "a", and this call adds "f".
				ZaltevikWrapper.getInstance ().shareOnFacebook (ZaltevikUtil.GetFacebookURLImage (), getLinkToShare () + "f", _description, _message);
		}

		private void shareOnTwitter (string _message)
		{
				// The tweet is the message, a space, then the link ending in "at".
				ZaltevikWrapper.getInstance ().shareOnTwitter (_message + " " + getLinkToShare () + "t");
		}

		public string getLinkToShare ()
		{
				// Callers append a network letter after the 'a' added below.
				string link = ZaltevikConstants.URL_LINK_STORE;
				// add this 'a' to get the url in the app
				link += "a";
				return link;
		}

		public string getLostMessage ()
		{
				return ZaltevikConstants.MESSAGE_LOST + " playing Sliceween";
		}

		public string getWinMessage ()
		{
				return ZaltevikConstants.MESSAGE_WIN + " playing Sliceween";
		}

		public string getShareMessage ()
		{
				return "You should try Sliceween on the Play Store!";
		}
}
