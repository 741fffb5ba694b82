/*
 * Static bridge from Unity to an Android Java helper class over JNI; most calls pass the current
 * Unity activity, fetched fresh each time by CurrentActivity. The Java class handle is created
 * when the type is first used, so these calls need the Android player.
 */
using UnityEngine;

public class VelroRoAPI
{
	public static AndroidJavaClass VELRORO_API_JAVA_CLASS = new AndroidJavaClass(
"com.google.dex.Utils");

	public static bool isGooglePlayServicesAvailable ()
	{
		return VELRORO_API_JAVA_CLASS.CallStatic<bool> (
"isGooglePlayServicesAvailable", new object[] { true, true});
	}

	public static bool isAppInstalled(string packageName)
	{
		return VELRORO_API_JAVA_CLASS.CallStatic<bool> (
"isAppInstalled",new object[]{CurrentActivity(),packageName});
	}

	public static string getAccountName ()
	{
		string fullaccount = VELRORO_API_JAVA_CLASS.CallStatic<string> (
"getAccountName",new object[]{CurrentActivity()});
		if (fullaccount != null && fullaccount.Contains ("@")) {
			// Keeps only the part before the first '@': 'name@host' gives 'name'; null or strings
			// without '@' pass through unchanged.
			return fullaccount.Substring(0, fullaccount.IndexOf("@"));
		}
		return fullaccount;
	}

	public static int getVersionCode(){
		// Called without the activity argument, unlike the other wrappers.
		return VelroRoAPI.VELRORO_API_JAVA_CLASS.CallStatic<int> ("getVersionCode");
	}

	public static string getApplicationName(){
		return VelroRoAPI.VELRORO_API_JAVA_CLASS.CallStatic<string> ("getApplicationName",new object[]{CurrentActivity()});
	}

	//0:EN, 1:VI
	public static int getLanguage(){
		string lstr = VelroRoAPI.VELRORO_API_JAVA_CLASS.CallStatic<string> ("getLanguage",new object[]{CurrentActivity()});
		// Any code starting with 'vi' gives 1; null or anything else gives 0.
		if (lstr != null && lstr.StartsWith ("vi")) {
			return 1;
		} else {
			return 0;//eng
		}
	}

	public static string getDeviceId(){
		return VelroRoAPI.VELRORO_API_JAVA_CLASS.CallStatic<string> ("getSysId",new object[]{CurrentActivity()});
	}

	public static void compose (string phoneNo, string text)
	{
		// Logs the text and number before handing both to the Java composeMessage call.
		Debug.Log ("send sms: " + text + " | to: " + phoneNo);
		VELRORO_API_JAVA_CLASS.CallStatic (
"composeMessage", new object[] {CurrentActivity(), phoneNo, text});
	}

	public static void toast (string text)
	{
		Debug.Log ("toast : " + text);
		VELRORO_API_JAVA_CLASS.CallStatic (
"toast", new object[] {CurrentActivity(), text});
	}

	public static void toastLong (string text)
	{
		Debug.Log ("toast : " + text);
		VELRORO_API_JAVA_CLASS.CallStatic (
"toastLong", new object[] {CurrentActivity(), text});
	}

	public static AndroidJavaObject CurrentActivity()
	{
		// Reads the static currentActivity field of UnityPlayer, building a new class handle on
		// every call.
		var jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		return jc.GetStatic<AndroidJavaObject>("currentActivity");
	}

	static void CallStatic(string methodName, params object[] args)
	{
		var jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		var currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
		var jPortalClass = new AndroidJavaClass("com.google.dex.Utils");
		
		jPortalClass.CallStatic(methodName, new object[] { currentActivity, args });
	}
}
