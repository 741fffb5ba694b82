/*
 * Checks the rules under the game's screens. It covers parsing the remote config text, how often
 * interstitials show, how ad requests are built, the device bridge, Play Games sign-in and the
 * ball's jump and timer rules. Remote config comes from a one-request HTTP server on the loopback
 * address. Output is drained before an action, so a later check sees only what that action logged.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using GoogleMobileAds.Api;
using GooglePlayGames;
using Rooster;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules the game rests on: remote config, ads, the device bridge, play games and the ball's rules.
/// </summary>
public class RuleTests
{
    /// <summary>
    /// Serves the config text on 127.0.0.1 and starts the menu pointed at it.
    /// </summary>
    static void MenuWithConfig(string config)
    {
        // Binding to port 0 lets the OS pick a free port. The probe is stopped so HttpListener can
        // take that port.
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        HttpListener listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        // The server answers exactly one request, on a background task: it checks the path, then
        // writes the config as UTF-8.
        Task.Run(() =>
        {
            HttpListenerContext context = listener.GetContext();
            Assert.Equal("/nfoxgame/tmask.cfg", context.Request.Url.AbsolutePath);
            byte[] body = Encoding.UTF8.GetBytes(config);
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        });
        Play.Menu("127.0.0.1:" + port);
        // The listener stays up for two frames, so the menu's single request can be answered
        // before it stops.
        Play.Do("frames 2");
        listener.Stop();
    }

    [Fact]
    public void RemoteConfigIsSavedAndANewerVersionOpensTheStore()
    {
        // The text tests the parser: spaces around "=" are trimmed, a line without "=" is skipped,
        // a URL that contains "=" keeps its whole value, and "0.5" must parse the same under any
        // culture.
        MenuWithConfig("VERSION_CODE=2\nPACKAGE_NAME=game.package\nTOTAL_INTER_ADS = 5\nnot a setting\nMORE_GAME=https://store.example/apps?id=dev\nSPEED=0.5\n");
        Assert.Equal("5", PlayerPrefs.GetString("TOTAL_INTER_ADS"));
        Assert.Equal("https://store.example/apps?id=dev", ServerConfig.getMoreLink());
        CultureInfo culture = CultureInfo.CurrentCulture;
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        Assert.Equal(0.5f, ServerConfig.speed());
        CultureInfo.CurrentCulture = culture;
        Assert.Equal(2, PlayerPrefs.GetInt("VERSION_CODE"));
        // A VERSION_CODE of 2 is above the app's version of 1, so the store page for PACKAGE_NAME
        // is opened.
        Assert.Contains("OpenURL: " + ServerConfig.PRE_LINK + "game.package", Play.Output());
        Assert.True(ServerConfig.getBannerView().loaded);
        Assert.True(ServerConfig.getInterstitialAd().IsLoaded());
        MenuWithConfig("VERSION_CODE=0\n");
        // A lower remote code of 0 leaves the stored code at the app's 1 and opens nothing.
        Assert.Equal(1, PlayerPrefs.GetInt("VERSION_CODE"));
        Assert.DoesNotContain("OpenURL", Play.Output());
    }

    [Fact]
    public void InterstitialShowsEveryTotalPlusOneCallsWhereAllowed()
    {
        Play.Menu();
        List<int> shows = new List<int>();
        // Drains earlier output, so each check in the loop sees only that call's log.
        Play.Output();
        for (int i = 0; i < 10; i++)
        {
            ServerConfig.showInterstitialAd("over");
            if (Play.Output().Contains("interstitial shown"))
            {
                shows.Add(i);
            }
        }
        // Shows are totalInterAds() + 1 calls apart; with a total of 2 they could fall on calls 1
        // and 4.
        Assert.Equal(ServerConfig.totalInterAds() + 1, shows[1] - shows[0]);
        Assert.True(ServerConfig.getInterstitialAd().IsLoaded());
        Assert.False(ServerConfig.allowAdmob("pause"));
        Assert.False(ServerConfig.allowAdmob(""));
        // With USE_STARTAPP set to "true", no interstitial shows at all.
        PlayerPrefs.SetString("USE_STARTAPP", "true");
        for (int i = 0; i < 10; i++)
        {
            ServerConfig.showInterstitialAd("over");
        }
        Assert.DoesNotContain("interstitial shown", Play.Output());
    }

    [Fact]
    public void AdRequestIsBuiltFromTheSettings()
    {
        Play.Menu();
        AdRequest plain = ServerConfig.getAdRequest();
        Assert.Null(plain.gender);
        Assert.Empty(plain.keywords);
        PlayerPrefs.SetString("SEX_ADS", "female");
        PlayerPrefs.SetString("KEYWORD_ADS", "ball");
        // Extras are space-separated key,value pairs. Extra spaces are ignored and "broken", which
        // has no comma, is dropped, so only a and b remain.
        PlayerPrefs.SetString("EXTRA_ADS", " a,1  b,2 broken");
        AdRequest request = ServerConfig.getAdRequest();
        Assert.Equal(Gender.Female, request.gender);
        Assert.Equal(new[] { "ball" }, request.keywords);
        Assert.Equal("1", request.extras["a"]);
        Assert.Equal("2", request.extras["b"]);
        Assert.Equal(2, request.extras.Count);
    }

    [Fact]
    public void ActionUtilsOpensGooglePlusOnlyWhereListed()
    {
        Play.Menu();
        // GOOGLE_PLUS_LOCATION holds a space-separated list, and a link opens only for a location
        // in it.
        PlayerPrefs.SetString(ServerConfig.GOOGLE_PLUS_LOCATION, "over back");
        PlayerPrefs.SetString(ServerConfig.GOOGLE_PLUS_ID, "page");
        Play.Output();
        ServerConfig.actionUtils("pause");
        Assert.DoesNotContain("OpenURL", Play.Output());
        ServerConfig.actionUtils("back");
        Assert.Contains("OpenURL: https://plus.google.com/page", Play.Output());
    }

    [Fact]
    public void DeviceBridgeAnswersFromThisMachine()
    {
        Play.Menu();
        Assert.Equal(1, VelroRoAPI.getVersionCode());
        Assert.Equal(Environment.UserName, VelroRoAPI.getAccountName());
        Assert.Equal(Environment.MachineName, VelroRoAPI.getDeviceId());
        Assert.False(string.IsNullOrEmpty(VelroRoAPI.getApplicationName()));
        // isAppInstalled is true for "sh", a name present on the test machine, and false for a
        // name that is not.
        Assert.True(VelroRoAPI.isAppInstalled("sh"));
        Assert.False(VelroRoAPI.isAppInstalled("no-such-app"));
        CultureInfo culture = CultureInfo.CurrentUICulture;
        CultureInfo.CurrentUICulture = new CultureInfo("vi-VN");
        // Vietnamese gives 1 and English 0, the same order as the menu's language list.
        Assert.Equal(1, VelroRoAPI.getLanguage());
        CultureInfo.CurrentUICulture = new CultureInfo("en-US");
        Assert.Equal(0, VelroRoAPI.getLanguage());
        CultureInfo.CurrentUICulture = culture;
        VelroRoAPI.compose("123", "hi");
        VelroRoAPI.toast("short");
        VelroRoAPI.toastLong("long");
        string output = Play.Output();
        Assert.Contains("SMS to 123: hi", output);
        Assert.Contains("Toast: short", output);
        Assert.Contains("Toast (long): long", output);
    }

    [Fact]
    public void PlayGamesReportsOnlyWhenSignedIn()
    {
        Play.Menu();
        bool unlocked = false;
        // Before sign-in the unlock callback never runs and no score is stored.
        GPSManager.Instance.UnLockAchievement("first", () => unlocked = true);
        GPSManager.Instance.PutScore(5, "board");
        Assert.False(unlocked);
        Assert.Empty(PlayGamesPlatform.Instance.scores);
        // Showing the achievement UI signs the player in, so the same calls then unlock at 100 and
        // store the score.
        GPSManager.Instance.ShowAchievementUI();
        GPSManager.Instance.UnLockAchievement("first", () => unlocked = true);
        GPSManager.Instance.PutScore(5, "board");
        Assert.True(unlocked);
        Assert.Equal(100, PlayGamesPlatform.Instance.achievements["first"]);
        Assert.Equal(5, PlayGamesPlatform.Instance.scores["board"]);
        Play.Level(1);
        Assert.True(PlayGamesPlatform.Instance.IsAuthenticated());
    }

    [Fact]
    public void ReleasingJumpPicksTheHeightByPriority()
    {
        Play.Level(1);
        // With Jump and Pumper both active, releasing jump gives Jump's 20.7. Once Jump has ended,
        // Pumper's 8.7 applies, and after Deflater the height set by position, 6.5 at x = 17,
        // applies.
        Play.Do("touch Jump", "touch Pumper", "press ButtonJump up");
        Assert.Equal(20.7f, Play.Ball.jumpHeight);
        Play.Do("frames 490", "press ButtonJump up");
        Assert.Equal(8.7f, Play.Ball.jumpHeight);
        Play.Do("touch Deflater", "move 17 0.5", "frames 1", "press ButtonJump up");
        Assert.Equal(6.5f, Play.Ball.jumpHeight);
    }

    [Fact]
    public void ARestartedTimerRunsInFullAndEndsEveryPowerUp()
    {
        Play.Level(1);
        // Jump restarts the timer at frame 240. At frame 490 Jump is still on, and 250 frames
        // later Speed and Jump both end together.
        Play.Do("touch Speed", "frames 240", "touch Jump", "frames 250");
        Assert.Equal(20.7f, Play.Ball.jumpHeight);
        Assert.True(Play.Get<MeshRenderer>("TimerBar").enabled);
        Play.Do("frames 250");
        Assert.Equal(7.7f, Play.Ball.jumpHeight);
        Assert.Equal(3, Play.Ball.moveSpeed);
        Assert.False(Play.Get<MeshRenderer>("TimerBar").enabled);
    }

    [Fact]
    public void CheckpointFiresOnceAndOneHitCostsOneLife()
    {
        Play.Level(1);
        Play.Do("touch CheckPoint", "touch CheckPoint", "touch Spike", "touch Spike");
        // A single "Sounds/checkpoint" splits the output into two parts, so the checkpoint played
        // once. The two spikes in the same step cost one life between them.
        Assert.Equal(2, Play.Output().Split("Sounds/checkpoint").Length);
        Assert.Equal("2", Play.Get<TMPro.TextMeshPro>("TxtLife").text);
        Play.Do("frames 10", "touch Spike");
        Assert.Equal("1", Play.Get<TMPro.TextMeshPro>("TxtLife").text);
    }
}
