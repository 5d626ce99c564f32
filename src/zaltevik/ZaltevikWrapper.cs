/*
 * Bridges Unity C# code to a Java activity on Android through raw JNI. A lazily created singleton
 * does all lookups once in its constructor: it resolves method IDs on CalnelixUnityPlayerActivity,
 * takes a global reference to the activity from a static field, and reads the Admob size and
 * Gravity constants into static ints. The action and query methods then call one of those Java
 * methods on that single activity object, packing arguments into jvalue arrays and turning null
 * strings into empty ones. The static compileWithoutWrapper flag short-circuits the constructor
 * and each call, returning fixed debug values, and the getLoad* methods return only default
 * MyStruct values.
 */
using System;
using UnityEngine;

namespace zaltevik
{
	/// <summary>
	/// Obtained only through getInstance, since the constructor is private; all state below belongs
	/// to the one shared instance.
	/// </summary>
	public class ZaltevikWrapper 
	{
		/// <summary>
		/// Besides each call, the constructor also reads this flag. Set it before the first
		/// getInstance call: when it is true at construction, the method IDs and activity reference
		/// stay IntPtr.Zero.
		/// </summary>
		public static bool compileWithoutWrapper = false;	//when compiling a build for e.g. iOS, this bool must be set to true because otherwise the JAVA functions will not be found because they are not implemented within the iOS environment and it will get developers problems with the build in the iTunesConnect.
		public static bool disableAndroidMarketDependencies;
		private static ZaltevikWrapper instance;

		/// <summary>
		/// Filled from the static int fields of the Java Admob class when the singleton is first
		/// built. They stay 0 until then, and stay 0 if compileWithoutWrapper was true at
		/// construction.
		/// </summary>
		public static int ANDROID_BANNER;
		public static int ANDROID_IAB_BANNER;
		public static int ANDROID_IAB_LEADERBOARD;
		public static int ANDROID_IAB_MRECT;

		/// <summary>
		/// Copied from android.view.Gravity at construction, so callers can pass platform Gravity
		/// values as the gravity argument of createBanner without hard-coding them.
		/// </summary>
		public static int ANDROID_AD_BOTTOM;
		public static int ANDROID_AD_TOP;
		public static int ANDROID_AD_LEFT;
		public static int ANDROID_AD_RIGHT;
		public static int ANDROID_AD_CENTER;
		public static int ANDROID_AD_CENTER_HORIZONTAL;
		public static int ANDROID_AD_CENTER_VERTICAL;

		/// <summary>
		/// The getLoad* methods return this struct as new MyStruct(), so stringValue is null in
		/// every value they hand out.
		/// </summary>
		public struct MyStruct
		{
			public string stringValue;
		}
		
		/// <summary>
		/// Global JNI reference to the activity, captured once in the constructor. Every native
		/// call targets this object, so a later change to the Java static field is not seen here.
		/// </summary>
		private IntPtr mCalnelixUnityPlayerActivityInstance;
		/// <summary>
		/// A method ID is only valid together with the JNI signature it was looked up with. Each
		/// call site must pass a jvalue array that matches that signature.
		/// </summary>
		private IntPtr mPostCreateBannerMethodID = IntPtr.Zero;
		private IntPtr mPostCreateBannerWithPosMethodID = IntPtr.Zero;
		private IntPtr mPostShowBannerMethodID = IntPtr.Zero;
		private IntPtr mPostHideBannerMethodID = IntPtr.Zero;

		private IntPtr mSocialMethodID = IntPtr.Zero;
		private IntPtr mShareFacebookMethodID = IntPtr.Zero;
		private IntPtr mShareTwitterMethodID = IntPtr.Zero;
		private IntPtr mSendEmailMethodID = IntPtr.Zero;
		private IntPtr mIsAccountCreatedMethodID = IntPtr.Zero;
		private IntPtr mPostExitPopUpID;
		private IntPtr mTrackEventID;
		private IntPtr mDisplayZaltevikReferenceListID;
		private IntPtr mGetDeviceModelID = IntPtr.Zero;
		private IntPtr mGetDeviceDisplayDensityID = IntPtr.Zero;
		private IntPtr mGetDeviceDisplayLayoutSizeID = IntPtr.Zero;
		private IntPtr mGetDeviceUDID = IntPtr.Zero;
		private IntPtr mGetSecurityNameID = IntPtr.Zero;
		private IntPtr mGetInstallerPNameID = IntPtr.Zero;
		private IntPtr mGetPackageNameID = IntPtr.Zero;
		private IntPtr mGetVersionNameID = IntPtr.Zero;
		private IntPtr mGetVersionCodeID = IntPtr.Zero;
		private IntPtr mGetAndroidVersionID  = IntPtr.Zero;
		private IntPtr mGetLanguageID = IntPtr.Zero;
		private IntPtr mGetCountryID = IntPtr.Zero;
		private IntPtr mIsNetworkReachableID = IntPtr.Zero;
		private IntPtr mShowRatePopupID = IntPtr.Zero;
		private IntPtr mShowPopupDisableBannerID = IntPtr.Zero;
		private IntPtr mIsBannerRemovedID = IntPtr.Zero;
		private IntPtr mSearchMarketForApplicationID = IntPtr.Zero;
		private IntPtr mStartInAppDialogID = IntPtr.Zero;
		private IntPtr mGetTotalTimeSpentOnApplicationID = IntPtr.Zero; 
		private IntPtr mOnUnityGameStartedID = IntPtr.Zero;
		private IntPtr mStartHeyzapButtonID = IntPtr.Zero;
		
		/// <summary>
		/// Cache for getDeviceUDID; null means the native value has not been fetched yet.
		/// </summary>
		private string deviceUDID = null;

		/// <summary>
		/// Runs once from getInstance. If compileWithoutWrapper is set, it returns before any JNI
		/// lookup and leaves every ID at its default.
		/// </summary>
		private ZaltevikWrapper ()
		{
			if (compileWithoutWrapper) {
				return;
			}
	
			//Find CalnelixUnityPlayerActivity class
			IntPtr myCalnelixUnityPlayerActivityClass = AndroidJNI.FindClass("com/prilaro/android/library/activity/CalnelixUnityPlayerActivity");
			
			// Get Ad Methods
			mPostCreateBannerMethodID = AndroidJNI.GetMethodID(myCalnelixUnityPlayerActivityClass, "postCreateBanner", "(II)V");
			// Same Java method name as the line above but a six-int signature, so JNI resolves the
			// second overload used by createBanner(adSize, gravity, left, top, right, bottom).
			mPostCreateBannerWithPosMethodID = AndroidJNI.GetMethodID(myCalnelixUnityPlayerActivityClass, "postCreateBanner", "(IIIIII)V");
			
			mPostShowBannerMethodID = AndroidJNI.GetMethodID(myCalnelixUnityPlayerActivityClass, "postShowBanner", "()V");
			mPostHideBannerMethodID = AndroidJNI.GetMethodID(myCalnelixUnityPlayerActivityClass, "postHideBanner", "()V");
			
			// Get Zaltevik Methods
			mSocialMethodID = AndroidJNI.GetMethodID(myCalnelixUnityPlayerActivityClass, "startSocialActivity", "()V");
			// Four strings, in the order picture, link, description, message, matching the jvalue
			// order built in shareOnFacebook.
			mShareFacebookMethodID = AndroidJNI.GetMethodID(myCalnelixUnityPlayerActivityClass, "shareOnFacebook", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V");
			mShareTwitterMethodID = AndroidJNI.GetMethodID(myCalnelixUnityPlayerActivityClass, "shareOnTwitter", "(Ljava/lang/String;)V");
			mSendEmailMethodID = AndroidJNI.GetMethodID(myCalnelixUnityPlayerActivityClass, "sendEmail", "()V");
			mIsAccountCreatedMethodID = AndroidJNI.GetMethodID(myCalnelixUnityPlayerActivityClass, "isAccountCreated", "()Z");
			mPostExitPopUpID = AndroidJNI.GetMethodID (myCalnelixUnityPlayerActivityClass, "startExitPopUp", "()V");
			// Three strings and one int, matching the four jvalue slots filled in trackEvent.
			mTrackEventID = AndroidJNI.GetMethodID (myCalnelixUnityPlayerActivityClass, "trackEvent", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;I)V");
			mDisplayZaltevikReferenceListID = AndroidJNI.GetMethodID (myCalnelixUnityPlayerActivityClass, "displayZaltevikReferenceList", "()V");
			
			// Get Security Methods
			mGetDeviceModelID = AndroidJNI.GetMethodID(myCalnelixUnityPlayerActivityClass, "getDeviceModel", "()Ljava/lang/String;");
			mGetDeviceDisplayDensityID = AndroidJNI.GetMethodID(myCalnelixUnityPlayerActivityClass, "getDeviceDisplayDensity", "()Ljava/lang/String;");
			mGetDeviceDisplayLayoutSizeID = AndroidJNI.GetMethodID(myCalnelixUnityPlayerActivityClass, "getDeviceDisplayLayoutSize", "()Ljava/lang/String;");
			// The Java method is getDeviceId; its ID is stored in mGetDeviceUDID and used only by
			// getDeviceUDID.
			mGetDeviceUDID = AndroidJNI.GetMethodID(myCalnelixUnityPlayerActivityClass, "getDeviceId", "()Ljava/lang/String;");
			mGetSecurityNameID = AndroidJNI.GetMethodID(myCalnelixUnityPlayerActivityClass, "getSecurityName", "()Ljava/lang/String;");
			mGetInstallerPNameID = AndroidJNI.GetMethodID (myCalnelixUnityPlayerActivityClass, "getInstallerPName", "()Ljava/lang/String;");
			mGetPackageNameID = AndroidJNI.GetMethodID (myCalnelixUnityPlayerActivityClass, "getAppPackageName", "()Ljava/lang/String;");
			mGetVersionNameID = AndroidJNI.GetMethodID(myCalnelixUnityPlayerActivityClass, "getVersionName", "()Ljava/lang/String;");
			// These two return a Java int ("()I"), so their wrappers use CallIntMethod and convert
			// the result to a string instead of CallStringMethod.
			mGetVersionCodeID = AndroidJNI.GetMethodID(myCalnelixUnityPlayerActivityClass, "getVersionCode", "()I");
			mGetAndroidVersionID = AndroidJNI.GetMethodID(myCalnelixUnityPlayerActivityClass, "getAndroidVersion", "()I");
			mGetLanguageID = AndroidJNI.GetMethodID(myCalnelixUnityPlayerActivityClass, "getLanguage", "()Ljava/lang/String;");
			mGetCountryID = AndroidJNI.GetMethodID(myCalnelixUnityPlayerActivityClass, "getCountry", "()Ljava/lang/String;");
			
			// Get Internet Connection Method
			mIsNetworkReachableID = AndroidJNI.GetMethodID(myCalnelixUnityPlayerActivityClass, "isNetworkReachable", "()Z");
			
			//Get Rate PopUp Method
			mShowRatePopupID = AndroidJNI.GetMethodID (myCalnelixUnityPlayerActivityClass, "postShowRatePopup", "()V");
			
			//Get show PopUp to disable banner
			mShowPopupDisableBannerID = AndroidJNI.GetMethodID (myCalnelixUnityPlayerActivityClass, "postShowPopupDisableBanner", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V");
			// Boolean result ("()Z"), read with CallBooleanMethod in isBannerRemoved.
			mIsBannerRemovedID = AndroidJNI.GetMethodID(myCalnelixUnityPlayerActivityClass, "isBannerRemoved", "()Z");
			// One string argument, the package to look up, passed by searchStoreForApplication.
			mSearchMarketForApplicationID = AndroidJNI.GetMethodID(myCalnelixUnityPlayerActivityClass, "searchMarketForApplication", "(Ljava/lang/String;)V");

			// One string argument, the share message passed by startHeyzapButton.
			mStartHeyzapButtonID = AndroidJNI.GetMethodID(myCalnelixUnityPlayerActivityClass, "startHeyzapButton", "(Ljava/lang/String;)V");

			// One string argument, the item ID passed by startInAppDialog.
			mStartInAppDialogID = AndroidJNI.GetMethodID(myCalnelixUnityPlayerActivityClass, "startInAppDialog", "(Ljava/lang/String;)V");


			// Get started Method
			mOnUnityGameStartedID = AndroidJNI.GetMethodID(myCalnelixUnityPlayerActivityClass, "onUnityGameStarted", "()V");

			// Get total time spent Method
			mGetTotalTimeSpentOnApplicationID = AndroidJNI.GetMethodID(myCalnelixUnityPlayerActivityClass, "getTotalTimeSpentOnApplication", "()J");

			
			//Get Activity Instance
			IntPtr fieldID = AndroidJNI.GetStaticFieldID(myCalnelixUnityPlayerActivityClass, "mCurrentCalnelixUnityPlayerActivity", "Lcom/prilaro/android/library/activity/CalnelixUnityPlayerActivity;");
			// The method IDs above are resolved on the class, while the calls below need an
			// instance. This reads the activity instance from the static field and keeps it as a
			// global reference, which stays valid for the later calls.
			mCalnelixUnityPlayerActivityInstance = AndroidJNI.NewGlobalRef(AndroidJNI.GetStaticObjectField(myCalnelixUnityPlayerActivityClass, fieldID));


			// Get Admob ad sizes
			IntPtr admobClass = AndroidJNI.FindClass("com/prilaro/android/library/thirdparty/admob/Admob");
			// fieldID is reused for each lookup: every static field ID is fetched and read at
			// once, so overwriting the previous one is harmless.
			fieldID = AndroidJNI.GetStaticFieldID(admobClass, "BANNER", "I");
			ANDROID_BANNER = AndroidJNI.GetStaticIntField(admobClass, fieldID);
			fieldID = AndroidJNI.GetStaticFieldID(admobClass, "IAB_BANNER", "I");
			ANDROID_IAB_BANNER = AndroidJNI.GetStaticIntField(admobClass, fieldID);
			fieldID = AndroidJNI.GetStaticFieldID(admobClass, "IAB_LEADERBOARD", "I");
			ANDROID_IAB_LEADERBOARD = AndroidJNI.GetStaticIntField(admobClass, fieldID);
			fieldID = AndroidJNI.GetStaticFieldID(admobClass, "IAB_MRECT", "I");
			ANDROID_IAB_MRECT = AndroidJNI.GetStaticIntField(admobClass, fieldID);

			// Get Gravity constants
			IntPtr gravityClass = AndroidJNI.FindClass("android/view/Gravity");
			// Same two-step pattern on the platform Gravity class: fetch the static field ID, then
			// read its int into the matching ANDROID_AD_* field.
			fieldID = AndroidJNI.GetStaticFieldID (gravityClass, "BOTTOM", "I");
			ANDROID_AD_BOTTOM = AndroidJNI.GetStaticIntField (gravityClass, fieldID);
			fieldID = AndroidJNI.GetStaticFieldID (gravityClass, "TOP", "I");
			ANDROID_AD_TOP = AndroidJNI.GetStaticIntField (gravityClass, fieldID);
			fieldID = AndroidJNI.GetStaticFieldID (gravityClass, "LEFT", "I");
			ANDROID_AD_LEFT = AndroidJNI.GetStaticIntField (gravityClass, fieldID);
			fieldID = AndroidJNI.GetStaticFieldID (gravityClass, "RIGHT", "I");
			ANDROID_AD_RIGHT = AndroidJNI.GetStaticIntField (gravityClass, fieldID);
			fieldID = AndroidJNI.GetStaticFieldID (gravityClass, "CENTER", "I");
			ANDROID_AD_CENTER = AndroidJNI.GetStaticIntField (gravityClass, fieldID);
			fieldID = AndroidJNI.GetStaticFieldID (gravityClass, "CENTER_HORIZONTAL", "I");
			ANDROID_AD_CENTER_HORIZONTAL = AndroidJNI.GetStaticIntField (gravityClass, fieldID);
			fieldID = AndroidJNI.GetStaticFieldID (gravityClass, "CENTER_VERTICAL", "I");
			ANDROID_AD_CENTER_VERTICAL = AndroidJNI.GetStaticIntField (gravityClass, fieldID);

		}
		
		/// <summary>
		/// The first call builds the instance and runs all JNI lookups. Later calls return that
		/// same object, so the lookups happen only once per process.
		/// </summary>
		public static ZaltevikWrapper getInstance ()
		{
			if (instance == null) {
				instance = new ZaltevikWrapper ();
			}

			return instance;
		}

		/// <summary>
		/// Asks the Java side to start its exit popup; the Java method takes no arguments.
		/// </summary>
		public void launchExitPopUp()
		{
			ZaltevikUtil.showLog ("Call launchExitPopUp");
			if (compileWithoutWrapper) {
				return;
			}
			// Empty argument array for a "()V" method.
			jvalue[] jValueParams = { };

			AndroidJNI.CallVoidMethod (this.mCalnelixUnityPlayerActivityInstance, this.mPostExitPopUpID, jValueParams);
		}

		/// <summary>
		/// Uses the ANDROID_BANNER size read at construction, so only the placement is chosen by
		/// the caller. It targets the two-int postCreateBanner overload.
		/// </summary>
		public void createBanner(int gravity)
		{
			ZaltevikUtil.showLog ("Call createBanner");
			if (compileWithoutWrapper) {
				return;
			}
			jvalue[] jValueParams = { new jvalue(), new jvalue() };
			jValueParams [0].l = new IntPtr (ZaltevikWrapper.ANDROID_BANNER);
			jValueParams [1].l = new IntPtr (gravity);
			AndroidJNI.CallVoidMethod (this.mCalnelixUnityPlayerActivityInstance, this.mPostCreateBannerMethodID, jValueParams);
		}
		
		/// <summary>
		/// Passes all six ints in the order of the six-int Java overload: ad size, gravity, then
		/// the left, top, right and bottom values.
		/// </summary>
		public void createBanner(int adSize, int gravity, int left, int top, int right, int bottom)
		{
			ZaltevikUtil.showLog ("Call createBanner");
			if (compileWithoutWrapper) {
				return;
			}
			jvalue[] jValueParams = { new jvalue(), new jvalue(), new jvalue(), new jvalue(), new jvalue(), new jvalue() };
			jValueParams [0].l = new IntPtr (adSize);
			jValueParams [1].l = new IntPtr (gravity);
			jValueParams [2].l = new IntPtr (left);
			jValueParams [3].l = new IntPtr (top);
			jValueParams [4].l = new IntPtr (right);
			jValueParams [5].l = new IntPtr (bottom);
			AndroidJNI.CallVoidMethod (this.mCalnelixUnityPlayerActivityInstance, this.mPostCreateBannerWithPosMethodID, jValueParams);
		}

		/// <summary>
		/// Makes visible again a banner already created through createBanner; takes no arguments.
		/// </summary>
		public void showBanner()
		{
			ZaltevikUtil.showLog ("Call showBanner");
			if (compileWithoutWrapper) {
				return;
			}
			jvalue[] jValueParams = { };

			AndroidJNI.CallVoidMethod (this.mCalnelixUnityPlayerActivityInstance, this.mPostShowBannerMethodID, jValueParams);
		}

		public void hideBanner()
		{
			ZaltevikUtil.showLog ("Call hideBanner");
			if (compileWithoutWrapper) {
				return;
			}
			jvalue[] jValueParams = { new jvalue(), };
			AndroidJNI.CallVoidMethod (this.mCalnelixUnityPlayerActivityInstance, this.mPostHideBannerMethodID, jValueParams);
		}

		/// <summary>
		/// Opens the Java social activity (startSocialActivity); no arguments and nothing returned.
		/// </summary>
		public void launchZaltevikAccount()
		{
			ZaltevikUtil.showLog ("Call social activity");
			if (compileWithoutWrapper) {
				return;
			}
			AndroidJNI.CallVoidMethod(this.mCalnelixUnityPlayerActivityInstance, this.mSocialMethodID, new jvalue[0]);
		}

		/// <summary>
		/// Each argument is turned into a new Java string with NewStringUTF before the call, in the
		/// order the Java signature expects.
		/// </summary>
		public void shareOnFacebook(string picture, string link, string description, string msg)
		{
			ZaltevikUtil.showLog ("Call share facebook");
			if (compileWithoutWrapper) {
				return;
			}
			jvalue[] jValueParams = { new jvalue(), new jvalue(), new jvalue(), new jvalue() };
			jValueParams [0].l = AndroidJNI.NewStringUTF (picture);
			jValueParams [1].l = AndroidJNI.NewStringUTF (link);
			jValueParams [2].l = AndroidJNI.NewStringUTF (description);
			jValueParams [3].l = AndroidJNI.NewStringUTF (msg);
			AndroidJNI.CallVoidMethod(this.mCalnelixUnityPlayerActivityInstance, this.mShareFacebookMethodID, jValueParams);
		}

		/// <summary>
		/// Wraps the single message as a Java string for the one-argument shareOnTwitter method.
		/// </summary>
		public void shareOnTwitter(string msg)
		{
			ZaltevikUtil.showLog ("Call share twitter");
			if (compileWithoutWrapper) {
				return;
			}
			jvalue[] jValueParams = { new jvalue(), };
			jValueParams [0].l = AndroidJNI.NewStringUTF (msg);
			AndroidJNI.CallVoidMethod(this.mCalnelixUnityPlayerActivityInstance, this.mShareTwitterMethodID, jValueParams);
		}

		/// <summary>
		/// The Java method takes six strings. This wrapper fills five from the caller and always
		/// passes an empty string as the sixth.
		/// </summary>
		public void showPopupDisableBanner(string pictureFacebook, string linkFacebook, string descriptionFacebook, string msgFacebook, string msgTwitter)
		{
			ZaltevikUtil.showLog ("Call showPopupDisableBanner");
			if (compileWithoutWrapper) {
				return;
			}
			jvalue[] jValueParams = { new jvalue(), new jvalue(), new jvalue(), new jvalue(), new jvalue(), new jvalue() };
			jValueParams [0].l = AndroidJNI.NewStringUTF (pictureFacebook);
			jValueParams [1].l = AndroidJNI.NewStringUTF (linkFacebook);
			jValueParams [2].l = AndroidJNI.NewStringUTF (descriptionFacebook);
			jValueParams [3].l = AndroidJNI.NewStringUTF (msgFacebook);
			jValueParams [4].l = AndroidJNI.NewStringUTF (msgTwitter);
			jValueParams [5].l = AndroidJNI.NewStringUTF ("");
			AndroidJNI.CallVoidMethod(this.mCalnelixUnityPlayerActivityInstance, this.mShowPopupDisableBannerID, jValueParams);
		}

		/// <summary>
		/// Starts the Java sendEmail action; no arguments.
		/// </summary>
		public void sendEmail()
		{
			ZaltevikUtil.showLog ("Call send Email");
			if (compileWithoutWrapper) {
				return;
			}
			AndroidJNI.CallVoidMethod(this.mCalnelixUnityPlayerActivityInstance, this.mSendEmailMethodID, new jvalue[0]);
		}

		/// <summary>
		/// The first three arguments become Java strings; val is placed in the fourth slot for the
		/// Java int parameter.
		/// </summary>
		public void trackEvent(string category, string action, string label, int val)
		{
			ZaltevikUtil.showLog ("Call trackEvent");

			if (compileWithoutWrapper) {
				return;
			}
			jvalue[] jValueParams = { new jvalue(), new jvalue(), new jvalue(), new jvalue()};
			jValueParams [0].l = AndroidJNI.NewStringUTF (category);
			jValueParams [1].l = AndroidJNI.NewStringUTF (action);
			jValueParams [2].l = AndroidJNI.NewStringUTF (label);
			jValueParams [3].l = new IntPtr (val);
			AndroidJNI.CallVoidMethod(this.mCalnelixUnityPlayerActivityInstance, this.mTrackEventID, jValueParams);
		}

		/// <summary>
		/// Returns the cached value once set, so the native ID is fetched at most once per
		/// instance.
		/// </summary>
		public string getDeviceUDID()
		{
			if (this.deviceUDID != null) {
				return this.deviceUDID;
			}

			ZaltevikUtil.showLog ("Call getDeviceUDID");

			// The debug value is returned before the cache assignment, so it is never stored in
			// deviceUDID.
			if (compileWithoutWrapper) {
				return "DebugAppUDID";
			}

			string returnValue = string.Empty;
			string nativeReturnValue = AndroidJNI.CallStringMethod(this.mCalnelixUnityPlayerActivityInstance, this.mGetDeviceUDID, new jvalue[0]);
			if (nativeReturnValue != null) {
				returnValue = nativeReturnValue;
			}
			// A null native result is stored as the empty string. An empty ID is therefore cached
			// too, and the Java method is not asked again.
			this.deviceUDID = returnValue;
			
			return returnValue;
		}

		/// <summary>
		/// Same pattern as the other string queries: log, return a debug value when the wrapper is
		/// off, otherwise call Java and map a null result to string.Empty.
		/// </summary>
		public string getDeviceModel()
		{
			ZaltevikUtil.showLog ("Call getDeviceModel");

			if (compileWithoutWrapper) {
				return "DebugAppDeviceModel";
			}
			
			string returnValue = string.Empty;
			string nativeReturnValue = AndroidJNI.CallStringMethod(this.mCalnelixUnityPlayerActivityInstance, this.mGetDeviceModelID, new jvalue[0]);
			if (nativeReturnValue != null) {
				returnValue = nativeReturnValue;
			}
			return returnValue;
		}

		public string getDeviceDisplayDensity()
		{
			ZaltevikUtil.showLog ("Call getDeviceDisplayDensity");

			if (compileWithoutWrapper) {
				return "DebugAppDeviceDisplayDensity";
			}
			
			string returnValue = string.Empty;
			string nativeReturnValue = AndroidJNI.CallStringMethod(this.mCalnelixUnityPlayerActivityInstance, this.mGetDeviceDisplayDensityID, new jvalue[0]);
			if (nativeReturnValue != null) {
				returnValue = nativeReturnValue;
			}
			return returnValue;
		}
		
		/// <summary>
		/// Makes no native call and returns a default MyStruct whose stringValue is null.
		/// </summary>
		public MyStruct getDisplayDensity()
		{
			ZaltevikUtil.showLog ("Call getLoadCountry");
			return new MyStruct();
		}

		public string getDeviceDisplayLayoutSize()
		{
			ZaltevikUtil.showLog ("Call getDeviceDisplayLayoutSize");

			if (compileWithoutWrapper) {
				return "DebugAppDeviceDisplayLayoutSize";
			}
			
			string returnValue = string.Empty;
			string nativeReturnValue = AndroidJNI.CallStringMethod(this.mCalnelixUnityPlayerActivityInstance, this.mGetDeviceDisplayLayoutSizeID, new jvalue[0]);
			if (nativeReturnValue != null) {
				returnValue = nativeReturnValue;
			}
			return returnValue;
		}

		/// <summary>
		/// Returns a default MyStruct without any native call.
		/// </summary>
		public MyStruct getLoadDisplayLayoutSize()
		{
			ZaltevikUtil.showLog ("getLoadDisplayLayoutSize");
			return new MyStruct();
		}

		public string getLanguage()
		{
			ZaltevikUtil.showLog ("Call getLanguage");

			if (compileWithoutWrapper) {
				return "DebugAppLanguage";
			}
			
			string returnValue = string.Empty;
			string nativeReturnValue = AndroidJNI.CallStringMethod(this.mCalnelixUnityPlayerActivityInstance, this.mGetLanguageID, new jvalue[0]);
			if (nativeReturnValue != null) {
				returnValue = nativeReturnValue;
			}
			return returnValue;
		}

		/// <summary>
		/// Builds a default struct and logs it. Concatenating a null stringValue adds nothing, so
		/// the log shows only the prefix.
		/// </summary>
		public ZaltevikWrapper.MyStruct getLoadLanguage()
		{
			ZaltevikUtil.showLog ("Call getLoadLanguage");
			MyStruct returnValue = new MyStruct();
			ZaltevikUtil.showLog ("getLoadLanguage  " + returnValue.stringValue);
			return returnValue;
		}


		public string getCountry()
		{
			ZaltevikUtil.showLog ("Call getCountry");

			if (compileWithoutWrapper) {
				return "DebugAppCountry";
			}
			
			string returnValue = string.Empty;
			string nativeReturnValue = AndroidJNI.CallStringMethod(this.mCalnelixUnityPlayerActivityInstance, this.mGetCountryID, new jvalue[0]);
			if (nativeReturnValue != null) {
				returnValue = nativeReturnValue;
			}
			return returnValue;
		}

		/// <summary>
		/// Like getLoadLanguage: no native call, a default struct is logged and returned.
		/// </summary>
		public MyStruct getLoadCountry()
		{
			ZaltevikUtil.showLog ("Call getLoadCountry");
			MyStruct returnValue = new MyStruct ();
			ZaltevikUtil.showLog ("getLoadCountry  " + returnValue.stringValue);
			return returnValue;
		}

		/// <summary>
		/// Reports true when the wrapper is disabled, so non-Android builds behave as if an account
		/// exists.
		/// </summary>
		public bool isAccountCreated()
		{
			ZaltevikUtil.showLog ("Call isAccountCreated");

			if (compileWithoutWrapper) {
				return true;
			}
			
			return AndroidJNI.CallBooleanMethod(this.mCalnelixUnityPlayerActivityInstance, this.mIsAccountCreatedMethodID, new jvalue[0]);
		}

		/// <summary>
		/// Asks the Java side to show its displayZaltevikReferenceList screen; no arguments.
		/// </summary>
		public void launchZaltevikReferenceList()
		{
			ZaltevikUtil.showLog ("Call launchZaltevikReferenceList");

			if (compileWithoutWrapper) {
				return;
			}
			
			AndroidJNI.CallVoidMethod(this.mCalnelixUnityPlayerActivityInstance, this.mDisplayZaltevikReferenceListID, new jvalue[0]);
		}

		public string getSecurityName()
		{
			ZaltevikUtil.showLog ("Call getSecurityName");

			if (compileWithoutWrapper) {
				return "DebugAppSecurityName";
			}
			
			string returnValue = string.Empty;
			string nativeReturnValue = AndroidJNI.CallStringMethod(this.mCalnelixUnityPlayerActivityInstance, this.mGetSecurityNameID, new jvalue[0]);
			if (nativeReturnValue != null) {
				returnValue = nativeReturnValue;
			}
			return returnValue;
		}

		/// <summary>
		/// Returns a default struct without calling Java; the log line carries only its prefix.
		/// </summary>
		public MyStruct getLoadSecurityName()
		{
			MyStruct returnValue = new MyStruct ();
			ZaltevikUtil.showLog ("getSecurityName  " + returnValue.stringValue);
			
			return returnValue;
		}

		public string getPackageName()
		{
			ZaltevikUtil.showLog ("Call getPackageName");

			if (compileWithoutWrapper) {
				return "DebugAppPackageName";
			}
			
			string returnValue = string.Empty;
			string nativeReturnValue = AndroidJNI.CallStringMethod(this.mCalnelixUnityPlayerActivityInstance, this.mGetPackageNameID, new jvalue[0]);
			if (nativeReturnValue != null) {
				returnValue = nativeReturnValue;
			}
			return returnValue;
		}

		/// <summary>
		/// Returns a default MyStruct; the native package name is available through getPackageName
		/// instead.
		/// </summary>
		public MyStruct getLoadProdName()
		{
			ZaltevikUtil.showLog ("Call getLoadProdName");
			return new MyStruct();
		}

		public string getVersionName()
		{
			ZaltevikUtil.showLog ("Call getVersionName");

			if (compileWithoutWrapper) {
				return "DebugAppVersionName";
			}
			
			string returnValue = string.Empty;
			string nativeReturnValue = AndroidJNI.CallStringMethod(this.mCalnelixUnityPlayerActivityInstance, this.mGetVersionNameID, new jvalue[0]);
			if (nativeReturnValue != null) {
				returnValue = nativeReturnValue;
			}
			return returnValue;
		}

		/// <summary>
		/// Default struct only; getVersionName holds the native value.
		/// </summary>
		public MyStruct getLoadVersion()
		{
			MyStruct returnValue = new MyStruct ();
			ZaltevikUtil.showLog ("getLoadVersion  " + returnValue.stringValue);
			
			return returnValue;
		}

		/// <summary>
		/// The Java int is returned as its decimal string, so a version code of 42 comes back as
		/// "42". ToString never yields null, so the result is never empty.
		/// </summary>
		public string getVersionCode()
		{
			ZaltevikUtil.showLog ("Call getVersionCode");

			if (compileWithoutWrapper) {
				return "DebugAppVersionCode";
			}
			
			string returnValue = string.Empty;
			string nativeReturnValue = AndroidJNI.CallIntMethod(this.mCalnelixUnityPlayerActivityInstance, this.mGetVersionCodeID, new jvalue[0]).ToString();
			if (nativeReturnValue != null) {
				returnValue = nativeReturnValue;
			}
			return returnValue;
		}

		/// <summary>
		/// Default struct only; getVersionCode holds the native value.
		/// </summary>
		public MyStruct getLoadBuild()
		{
			MyStruct returnValue = new MyStruct ();
			ZaltevikUtil.showLog ("getLoadBuild  " + returnValue.stringValue);
			
			return returnValue;
		}

		/// <summary>
		/// Same int-to-string conversion as getVersionCode: an int 30 from Java is returned as
		/// "30".
		/// </summary>
		public string getAndroidVersion()
		{
			ZaltevikUtil.showLog ("Call getAndroidVersion");

			if (compileWithoutWrapper) {
				return "DebugAppAndroidVersion";
			}
			
			string returnValue = string.Empty;
			string nativeReturnValue = AndroidJNI.CallIntMethod(this.mCalnelixUnityPlayerActivityInstance, this.mGetAndroidVersionID, new jvalue[0]).ToString();
			if (nativeReturnValue != null) {
				returnValue = nativeReturnValue;
			}
			return returnValue;
		}

		/// <summary>
		/// Calls the Java getInstallerPName method; a null result, as for any string query here,
		/// becomes string.Empty.
		/// </summary>
		public string getInstallerPackageName()
		{
			ZaltevikUtil.showLog ("Call getInstallerPackageName");

			if (compileWithoutWrapper) {
				return "DebugAppInstallerPackageName";
			}
			
			string returnValue = string.Empty;
			string nativeReturnValue = AndroidJNI.CallStringMethod(this.mCalnelixUnityPlayerActivityInstance, this.mGetInstallerPNameID, new jvalue[0]);
			if (nativeReturnValue != null) {
				returnValue = nativeReturnValue;
			}
			return returnValue;
		}

		/// <summary>
		/// Reports true when the wrapper is disabled, so non-Android builds act as if online.
		/// </summary>
		public bool isNetworkReachable()
		{
			ZaltevikUtil.showLog ("Call isNetworkReachable");

			if (compileWithoutWrapper) {
				return true;
			}
			
			return AndroidJNI.CallBooleanMethod(this.mCalnelixUnityPlayerActivityInstance, this.mIsNetworkReachableID, new jvalue[0]);
		}

		/// <summary>
		/// Triggers the Java postShowRatePopup method; no arguments and no result.
		/// </summary>
		public void launchRatePopup()
		{
			ZaltevikUtil.showLog ("Call launchRatePopup");

			if (compileWithoutWrapper) {
				return;
			}
			
			AndroidJNI.CallVoidMethod(this.mCalnelixUnityPlayerActivityInstance, this.mShowRatePopupID, new jvalue[0]);
		}

		/// <summary>
		/// The package string is passed to the Java searchMarketForApplication method as its single
		/// argument.
		/// </summary>
		public void searchStoreForApplication(string _applicationPackage)
		{
			ZaltevikUtil.showLog ("Call searchStoreForApplication");

			if (compileWithoutWrapper) {
				return;
			}


			jvalue[] jValueParams = { new jvalue() };
			jValueParams [0].l = AndroidJNI.NewStringUTF (_applicationPackage);

			AndroidJNI.CallVoidMethod (this.mCalnelixUnityPlayerActivityInstance, this.mSearchMarketForApplicationID, jValueParams);
		}

		/// <summary>
		/// Reports false when the wrapper is disabled, so banners are treated as still enabled.
		/// </summary>
		public bool isBannerRemoved()
		{
			ZaltevikUtil.showLog ("Call isBannerRemoved");

			if (compileWithoutWrapper) {
				return false;
			}
			
			return AndroidJNI.CallBooleanMethod(this.mCalnelixUnityPlayerActivityInstance, this.mIsBannerRemovedID, new jvalue[0]);
		}

		/// <summary>
		/// Passes the item ID as a Java string to startInAppDialog; any purchase result is handled
		/// on the Java side, since nothing is returned here.
		/// </summary>
		public void startInAppDialog(string _itemID)
		{
			ZaltevikUtil.showLog ("Call startInAppDialog");

			if (compileWithoutWrapper) {
				return;
			}
			
			jvalue[] jValueParams = { new jvalue() };
			jValueParams [0].l = AndroidJNI.NewStringUTF (_itemID);

			AndroidJNI.CallVoidMethod(this.mCalnelixUnityPlayerActivityInstance, this.mStartInAppDialogID, jValueParams);
		}

		/// <summary>
		/// Passes the share message as a single Java string.
		/// </summary>
		public void startHeyzapButton(string _shareMessage)
		{
			ZaltevikUtil.showLog ("Call startHeyzapButton");

			if (compileWithoutWrapper) {
				return;
			}

			jvalue[] jValueParams = { new jvalue() };
			jValueParams [0].l = AndroidJNI.NewStringUTF (_shareMessage);
			
			AndroidJNI.CallVoidMethod(this.mCalnelixUnityPlayerActivityInstance, this.mStartHeyzapButtonID, jValueParams);
		}

		/// <summary>
		/// Notifies the activity through onUnityGameStarted; no arguments.
		/// </summary>
		public void onUnityGameStarted()
		{
			ZaltevikUtil.showLog ("Call onUnityGameStarted");

			if (compileWithoutWrapper) {
				return;
			}

			AndroidJNI.CallVoidMethod (this.mCalnelixUnityPlayerActivityInstance, this.mOnUnityGameStartedID, new jvalue[0]);
		}

		/// <summary>
		/// Reads a Java long ("()J") with CallLongMethod and logs it before returning. It returns 0
		/// when the wrapper is disabled.
		/// </summary>
		public long getTotalTimeSpentOnApplication()
		{
			ZaltevikUtil.showLog ("Call getTotalTimeSpentOnApplication");

			if (compileWithoutWrapper) {
				return 0;
			}
			
			long returnValue = AndroidJNI.CallLongMethod (this.mCalnelixUnityPlayerActivityInstance, this.mGetTotalTimeSpentOnApplicationID, new jvalue[0]);
			ZaltevikUtil.showLog ("getTotalTimeSpentOnApplication  " + returnValue.ToString());

			return returnValue;
		}
	}
}
