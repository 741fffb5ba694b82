/*
 * Keeps remotely tunable settings in PlayerPrefs and drives ads from them. On Start it downloads a
 * key=value file from the configured server, stores each pair, and opens the store page when the
 * server's version code is newer than the installed one. The static getters read those stored
 * strings with built-in defaults, so they return defaults until a download has saved values.
 * Banner and interstitial objects are created lazily by getBannerView and getInterstitialAd, and
 * showInterstitialAd counts calls to space out interstitial displays.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using GoogleMobileAds.Api;
using System;
using System.Globalization;

public class ServerConfig : MonoBehaviour {

	public static string FB_INVITE_HIDDEN_LOCATION = "FB_INVITE_HIDDEN_LOCATION";

	public static string ADMOB_LOCATION = "ADMOB_LOCATION";
	public static string GOOGLE_PLUS_LOCATION = "GOOGLE_PLUS_LOCATION";
	public static string GOOGLE_PLUS_ID = "GOOGLE_PLUS_ID";

	public static string FeedToId = "FeedToId";
	
	public static string FeedLink = "FeedLink";
	public static string FeedLinkName = "FeedLinkName";
	public static string FeedLinkCaption = "FeedLinkCaption";
	public static string FeedLinkDescription = "FeedLinkDescription";
	
	public static string FeedPicture = "FeedPicture";
	public static string FeedMediaSource = "FeedMediaSource";
	public static string FeedActionName = "FeedActionName";
	public static string FeedActionLink = "FeedActionLink";
	
	public static string FeedReference = "FeedReference";
	
	private const string FILE_NAME = "tmask.cfg";
	public const string PRE_LINK = "https://play.google.com/store/apps/details?id=";
	
	private const string VERSION_CODE = "VERSION_CODE";
	private const string PACKAGE_NAME = "PACKAGE_NAME";

	private const string YOUR_AD_UNIT_ID = "YOUR_AD_UNIT_ID";
	private const string YOUR_AD_INTERSTITIAL_ID = "YOUR_AD_INTERSTITIAL_ID";
	private const string ANALYTICS = "ANALYTICS";
	
	private const string LEADER_BOARD_ID = "LEADER_BOARD_ID";
	
	private const string DOMAIN = "DOMAIN";
	
	private const string TIME_SHOW_BANNER = "TIME_SHOW_BANNER";
	private const string TIME_HIDE_BANNER = "TIME_HIDE_BANNER";
	private const string SPEED = "SPEED";
	
	private const string MORE_GAME = "MORE_GAME";

	private const string IS_SMART_BANNER = "IS_SMART_BANNER";
	private static BannerView bannerView;
	
	private const string KEY_FACEBOOK = "FACEBOOK";
	private const string SCOPE_FACEBOOK = "SCOPE_FACEBOOK";
	public  const string KEY_LOGGED_FACEBOOK = "KEY_LOGGED_FACEBOOK";
	private const string MIN_DISTANCE_TIME_SEND_REQFB = "MIN_DISTANCE_TIME_SEND_REQFB";
	private const string TITLE_FB_REQ = "TITLE_FB_REQ";
	
	
	private const string TOTAL_INTER_ADS = "TOTAL_INTER_ADS";
	private static  InterstitialAd interstitial;
    private static bool firstShowInterstitialAd = false;
	private static  int countToShowInterstitialAd = 0;

	private int currentVersion = 1;
	
	void Awake()
	{
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}

	void Start(){
		currentVersion = VelroRoAPI.getVersionCode();
		// VERSION_CODE persists from an earlier download, so a newer version learned in a previous
		// session sends the user to the store at launch, before this session's fetch finishes.
		if (PlayerPrefs.GetInt(VERSION_CODE) > currentVersion)
		{
			showUpdate();
		}
		StartCoroutine(loadFromServer());
	}

	private void showUpdate(){
		Application.OpenURL (PRE_LINK + getPackageName ());
	}

	public static string getMoreLink(){
		return PlayerPrefs.GetString (MORE_GAME, "https://play.google.com/store/apps/developer?id=RensaVo");
	}
	
	public static bool allowSendHiddenFBRequest(string location){
		if (location == null || location.Length == 0) {
			return false;
		}
		string lb = PlayerPrefs.GetString (FB_INVITE_HIDDEN_LOCATION, "back1 back2 info1 cat level option undo touch");
		// A plain substring test against a space-separated list: with the default list, 'back1'
		// passes and so does any fragment such as 'ack'. Null or empty locations are rejected
		// first.
		bool res = lb.Contains (location);
		if (!res) {
			Debug.Log ("not allow hidden FB Reques| " + lb + " |location: " + location);
		}
		return res;
	}

	public static bool allowAdmob(string location){
		if (location == null || location.Length == 0) {
			return false;
		}
		string lb = PlayerPrefs.GetString (ADMOB_LOCATION, "back over newgame exit");
		// Same substring match as allowSendHiddenFBRequest; the default list allows 'back',
		// 'over', 'newgame' and 'exit'.
		bool res = lb.Contains (location);
		if (!res) {
			Debug.Log ("not allow Admob| " + lb + " |location: " + location);
		}
		return res;
	}
	
	public static void actionUtils(string location){
		showInterstitialAd(location);
		GooglePlus2x.showGooglePlusByLocation(location);
	}

	public static string getTitleReqFacebook(){
		return PlayerPrefs.GetString (TITLE_FB_REQ, " ");
	}

	public static long getFBRequestTime(){
		// int.Parse throws if the stored string is not an integer; the int result widens to long.
		return int.Parse (PlayerPrefs.GetString (MIN_DISTANCE_TIME_SEND_REQFB, "10"));
	}

	public static string getKeyFacebook(){
		return PlayerPrefs.GetString (KEY_FACEBOOK, "YOUR_FACEBOOK_APP_ID");
	}

	public static string getKeyLoggedFacebook(){
		return PlayerPrefs.GetString (KEY_LOGGED_FACEBOOK);
	}
	
	public static string getScopeFacebook(){
		return PlayerPrefs.GetString (SCOPE_FACEBOOK, "email,public_profile,user_friends");
	}
	
	public static string getPackageName(){
		return PlayerPrefs.GetString (PACKAGE_NAME, "vn.pellevex.mask");
	}

	public static string getBaseUrlServer(){
		// Builds an http base from the stored DOMAIN; getUrlServer appends the config file path to
		// it.
		return "http://" + PlayerPrefs.GetString (DOMAIN, "velroro.example");
	}

	public static string getUrlServer(){
		return getBaseUrlServer()+"/nfoxgame/" + FILE_NAME;
	}
	
	public static bool isSmartBanner(){
		// Case-sensitive exact match, so only the string 'true' enables smart banners.
		return PlayerPrefs.GetString(IS_SMART_BANNER, "true").Equals("true");
	}
	
	public static float timeShowBanner(){
		// Invariant culture keeps values like '0.05' readable on devices whose locale uses a comma
		// as decimal separator; speed and timeHideBanner parse the same way.
		return float.Parse(PlayerPrefs.GetString(TIME_SHOW_BANNER, "60"), CultureInfo.InvariantCulture);
	}
	
	public static float speed(){
		return float.Parse(PlayerPrefs.GetString(SPEED, "0.05"), CultureInfo.InvariantCulture);
	}
	
	public static float timeHideBanner(){
		return float.Parse(PlayerPrefs.GetString(TIME_HIDE_BANNER, "10"), CultureInfo.InvariantCulture);
	}
	
	private  IEnumerator loadFromServer(){
		// Runs as a coroutine; after the download yields, a response with no key=value lines
		// stores nothing and goes straight to the ad loading below.
		WWW www = new WWW(getUrlServer());
		Debug.Log("loading from: " + getUrlServer());
		yield return www;
		Debug.Log("---loaded...");
		string content = www.text;
		
		System.IO.StringReader sr = new System.IO.StringReader(content);
		string line =null;
		int version = currentVersion;
		while ((line = sr.ReadLine()) != null) {
			// Splits on the first '=' only, so values may contain '=': 'A=b=c' stores key 'A' with
			// value 'b=c'. Lines without '=' are skipped.
			string[] data = line.Split(new char[] { '=' }, 2);
			Debug.Log("line data: " + line+" | data: " + data.Length);
			if(data.Length < 2){
				continue;
			}

			// The stored version only moves up: with current 5, a server value 7 makes it 7, a
			// value 3 leaves 5. A non-integer value throws and ends the coroutine, leaving later
			// lines unsaved.
			if(VERSION_CODE.Equals(data[0].Trim())){
				if(version < int.Parse(data[1].Trim())){
					version = int.Parse(data[1].Trim());
					Debug.Log ("New version update: " + version);
				}else{
					Debug.Log ("equals version current: " + data[1]);
				}
				PlayerPrefs.SetInt(VERSION_CODE, version);
			}else{
				// Every other key is stored verbatim after trimming, which is how the static
				// getters pick up server overrides.
				PlayerPrefs.SetString(data[0].Trim(), data[1].Trim());
			}
		}
		if (version > currentVersion){
			showUpdate();
		}
		Debug.Log("Saved.... :version: " + version + " |AdUnitActive: " + AdUnitActive()
          + " |AdInterstitialActive: " + AdInterstitialActive());
		// These loads use a bare request, not getAdRequest, so targeting keys are not applied
		// here; the getters create the ad objects now that the stored unit IDs are available.
		if(getBannerView() != null){
			getBannerView().LoadAd(new AdRequest.Builder().Build());
		}
		if(getInterstitialAd() != null){
			getInterstitialAd().LoadAd(new AdRequest.Builder().Build());
		}
	}
	
	
	
	public static void HandleInterAdLoaded (object sender, EventArgs args)
	{
		MonoBehaviour.print("----------HandleInterAdLoaded event loaded------.");
	}
	
	public static void HandleInterAdFailLoaded (object sender,EventArgs args)
	{
		MonoBehaviour.print("----------HandleInterAdFailLoaded event failll------.");
	}

	public static int totalInterAds(){
		return int.Parse (PlayerPrefs.GetString (TOTAL_INTER_ADS, "3"));
	}
	
	public static void showInterstitialAd(string location){
		if (!allowAdmob (location)) {
			return;
		}
		// With USE_STARTAPP set to 'true' interstitials are skipped entirely, before the counter
		// moves.
		if(PlayerPrefs.GetString(USE_STARTAPP,"false").Equals("true")){
			return;
		}
		if(getInterstitialAd() != null) {
			// With TOTAL_INTER_ADS 3: calls 1–3 only count; call 4 shows a loaded ad and resets
			// the count to 0; if nothing is loaded the count keeps rising and from call 6 (count
			// above 5) every call requests a fresh ad.
			countToShowInterstitialAd++;
			if(countToShowInterstitialAd <= totalInterAds()){
				Debug.Log(" getInterstitialAd().IsLoaded()--- counting ++ " + getInterstitialAd().IsLoaded());
				return;
			}
			if (getInterstitialAd().IsLoaded())
			{
				getInterstitialAd().Show();
				Debug.Log(" getInterstitialAd().IsLoaded()--- show for first" + getInterstitialAd().IsLoaded());
				countToShowInterstitialAd=0;//reset
				// Fetches the next interstitial for the following showing.
				loadInterAds();
			}else{
				Debug.Log(" getInterstitialAd().IsLoaded()--- " + getInterstitialAd().IsLoaded());
				if(countToShowInterstitialAd > totalInterAds() + 2){
					loadInterAds();
					Debug.Log(" getInterstitialAd().IsLoaded()--- qua nhieu lai reload " + getInterstitialAd().IsLoaded());
				}
			}
		}
	}
	
	public static void showBannerAd()
	{
		if (getBannerView() != null){
			getBannerView().Show();
		}
	}
	
	public static void hideBannerView(){
		Debug.Log ("hideBannerAd");
		if(getBannerView() != null) {
			getBannerView().Hide();
		}
	}
	
	public static BannerView getBannerView(){
		// Returns null when the Java helper reports Play services unavailable. When the unit ID is
		// 'disable', returns whatever banner already exists, possibly null, without creating one.
		if (!VelroRoAPI.isGooglePlayServicesAvailable ()) {
			return null;
		}

		if (!AdUnitActive ()) {
			return bannerView;
		}
		if (bannerView == null) {
			// Created once; the ID and size are read at that moment, so later changes to
			// YOUR_AD_UNIT_ID or IS_SMART_BANNER do not affect an existing banner.
			bannerView = new BannerView (PlayerPrefs.GetString (YOUR_AD_UNIT_ID),
			                             isSmartBanner () ? AdSize.SmartBanner : AdSize.Banner,
			                             AdPosition.Bottom);
		}
		return bannerView;
	}
	
	public static InterstitialAd getInterstitialAd(){
		if (!VelroRoAPI.isGooglePlayServicesAvailable()) {
			return null;
		}
		if (!AdInterstitialActive ()) {
			return interstitial;
		}
		if(interstitial == null) {
			// Lazily created with the stored ID; loadInterAds clears this field to force a new
			// instance.
			interstitial = new InterstitialAd(PlayerPrefs.GetString(YOUR_AD_INTERSTITIAL_ID));
		}
		return interstitial;
	}

	private const string KEYWORD_ADS = "KEYWORD_ADS";
	private const string SEX_ADS = "SEX_ADS";
	private const string EXTRA_ADS = "EXTRA_ADS";
	public static string keywordAds(){
		return PlayerPrefs.GetString (KEYWORD_ADS, "disable");
	}
	public static string sexAds(){
		return PlayerPrefs.GetString (SEX_ADS, "disable");
	}

	public static string extraAds(){
		return PlayerPrefs.GetString (EXTRA_ADS, "disable");
	}

	private const string USE_STARTAPP = "USE_STARTAPP";
	public  static AdRequest getAdRequest () {
		AdRequest.Builder b = new AdRequest.Builder();
		try {
			if(!sexAds().Equals("disable"))
			{
				// Any value other than 'disable' and 'female' selects Male.
				b.SetGender(sexAds().Equals("female")?Gender.Female:Gender.Male);
				Debug.Log ("added sexAds: " + sexAds());
			}
			if(!keywordAds().Equals("disable"))
			{
				b.AddKeyword(keywordAds());
				Debug.Log ("added keywordAds: " + keywordAds());
			}
			if(!extraAds().Equals("disable"))
			{
				// EXTRA_ADS holds space-separated key,value pairs: 'a,1 b,2' adds extras a=1 and
				// b=2; a token without exactly one comma is skipped.
				string[] extras = extraAds().Trim().Split(' ');
				foreach (string extra in extras) {
					if(string.IsNullOrEmpty(extra)){
						continue;
					}
					string[] kv = extra.Trim().Split(',');
					if(kv.Length == 2)  {
						b.AddExtra(kv[0].Trim(),kv[1].Trim());
						Debug.Log ("added extra: " + kv[0]  + " |value: " + kv[1]);
					}
				}
			}
		} catch (Exception ex) {
			// Any exception is logged and the request built so far is still returned.
			Debug.LogError (ex);
		}
		return b.Build();
	}
	
	public static void loadInterAds(){
		if(PlayerPrefs.GetString(USE_STARTAPP,"false").Equals("true")){
			return;
		}
		// A missing or unloaded interstitial is discarded and rebuilt, so each reload gets a new
		// instance with its own handlers; a loaded one is kept.
		if(interstitial == null || !interstitial.IsLoaded()){
			interstitial=null;
			// Returns with nothing loaded when Play services are unavailable or the interstitial
			// ID is 'disable'.
			if(getInterstitialAd() == null){
				return;
			}
			MonoBehaviour.print("first load");
			getInterstitialAd().LoadAd(getAdRequest());
			// Called when an ad request has successfully loaded.
			getInterstitialAd().AdLoaded += HandleInterAdLoaded;
			
			// Called when an ad request failed to load.
			getInterstitialAd().AdFailedToLoad += HandleInterAdFailLoaded;
			
		}else{
			MonoBehaviour.print("loadInterAds -has loaded before");
		}
	}

	private static bool AdUnitActive(){
		// Only the exact trimmed value 'disable' turns the banner off; any other stored value
		// counts as active.
		return PlayerPrefs.GetString(YOUR_AD_UNIT_ID) != null && !PlayerPrefs.GetString(YOUR_AD_UNIT_ID).Trim().Equals("disable");
	}
	
	private static bool AdInterstitialActive(){
		return PlayerPrefs.GetString(YOUR_AD_INTERSTITIAL_ID) != null && !PlayerPrefs.GetString(YOUR_AD_INTERSTITIAL_ID).Trim().Equals("disable");
	}


}
