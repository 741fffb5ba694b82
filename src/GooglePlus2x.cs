/*
 * Opens the saved Google+ page when the location is not empty and is found within the saved
 * location string.
 */
using UnityEngine;

public class GooglePlus2x
{
	public static void showGooglePlusByLocation(string location){
		if (location == null || location.Length == 0) {
			return;
		}
		if (PlayerPrefs.GetString (ServerConfig.GOOGLE_PLUS_LOCATION).Contains (location)) {
			Application.OpenURL ("https://plus.google.com/" + PlayerPrefs.GetString (ServerConfig.GOOGLE_PLUS_ID));
		}
	}
}
