/*
 * Plays the game the way a player would, through the Play helper. Play.Menu and Play.Level start a
 * scene, Play.Do runs commands in order (clicks, key and button presses, touches, ball moves, sent
 * messages and runs of frames) and Play.Output returns the logged engine and ad calls. Waits such
 * as "frames 10" come before checks on scene loads and popups, because those only show after
 * frames have run. Timings assume 60 frames to a second: the 61 frames in the game-start test
 * bring totalTime to 1.
 */
using System;
using System.Globalization;
using System.Linq;
using GooglePlayGames;
using Rooster;
using UnityEngine;
using Xunit;

/// <summary>
/// What a player does, one test each, played from the scene the player reaches it through.
/// </summary>
public class PlayerTests
{
    [Fact]
    public void MenuFirstRunStoresDefaultsShowsBannerAndPlaysMusic()
    {
        Play.Menu();
        Assert.Equal(1, GameSharedPref.GetMaxLevel());
        // A first run stores three lives, and "btn_2" is the sprite both sound buttons show while
        // on.
        Assert.Equal(3, PlayerPrefs.GetInt("LIFE"));
        Assert.Equal("btn_2", Play.Get<tk2dSprite>("btnMusic").spriteName);
        Assert.Equal("btn_2", Play.Get<tk2dSprite>("btnSound").spriteName);
        string output = Play.Output();
        Assert.Contains("Ad: banner shown", output);
        Assert.Contains("Music: Sounds/music", output);
    }

    [Fact]
    public void MenuButtonsToggleSoundsSignInAndOpenTheMap()
    {
        Play.Menu();
        // The rank button is what signs the player in to Play Games; the next two asserts depend
        // on it.
        Play.Do("click btnMusic", "click btnSound", "click btnRank");
        Assert.Equal("btn_disable", Play.Get<tk2dSprite>("btnMusic").spriteName);
        Assert.Equal("btn_disable", Play.Get<tk2dSprite>("btnSound").spriteName);
        Assert.False(SoundManager.Instance.GetComponent<AudioSource>().isPlaying);
        Assert.True(PlayGamesPlatform.Instance.IsAuthenticated());
        Assert.Contains("Play Games leaderboards", Play.Output());
        Play.Do("click btnPlay", "frames 10");
        Assert.Equal("MapScene", Play.Scene);
    }

    [Fact]
    public void EscapeAsksToExitNoHidesYesQuits()
    {
        Play.Menu();
        Play.Do("key Escape down", "frames 1");
        Assert.True(Play.Active("Block"));
        Assert.Equal("Exit Game", Play.Get<UILabel>("Message").text);
        // Forty frames let the popup and its Block finish hiding before both are checked as
        // inactive.
        Play.Do("send PopupConfirm OnClickNo", "frames 40");
        Assert.False(Play.Active("Block"));
        Assert.False(Play.Active("Popup"));
        Assert.False(Engine.QuitCalled);
        // Escape is released before it is pressed again, so the second press counts as a new
        // key-down.
        Play.Do("key Escape up", "key Escape down", "frames 1", "send PopupConfirm OnClickYes");
        Assert.True(Engine.QuitCalled);
    }

    [Fact]
    public void LanguageListHoldsTheKnownLanguagesAndSetsTheChosenOne()
    {
        Play.Menu();
        UIPopupList list = Play.Get<UIPopupList>("LanguageSelection");
        Assert.Equal(new[] { "English", "Vietnamese" }, list.items);
        Assert.Equal("English", list.value);
        // Vietnamese is the only other item, so one click moves the value to it and sets the
        // language.
        Play.Do("click LanguageSelection");
        Assert.Equal("Vietnamese", Localization.language);
    }

    [Fact]
    public void ButtonActivateShowsItsTarget()
    {
        Play.Menu();
        Assert.False(Play.Active("ActivateTarget"));
        Play.Do("click ButtonActivate");
        Assert.True(Play.Active("ActivateTarget"));
    }

    [Fact]
    public void MapOpensLevelsUpToTheMaxAndLocksTheRest()
    {
        Play.Menu();
        // Set after Play.Menu, because the menu's first-run defaults leave the max at 1.
        GameSharedPref.SetMaxLevel(3);
        Play.Do("click btnPlay", "frames 10", "frames 10");
        Assert.Equal("btn_level", Play.Get<UISprite>("MapItem3").spriteName);
        Assert.False(Play.Active("Lock3"));
        Assert.Equal("btn_disable", Play.Get<UISprite>("MapItem4").spriteName);
        Assert.True(Play.Active("Lock4"));
        // Level 4 is above the max of 3, so its item is locked and clicking it leaves the map
        // scene in place.
        Play.Do("click MapItem4", "frames 10");
        Assert.Equal("MapScene", Play.Scene);
        Play.Do("click MapItem3", "frames 10");
        Assert.True(Play.Active("Level3"));
        // A fresh menu and map are needed, because the map was left inside level 3.
        Play.Menu();
        Play.Do("click btnPlay", "frames 10", "send MapManager OnClickBack", "frames 10");
        Assert.Equal("MenuScene", Play.Scene);
    }

    [Fact]
    public void GameStartLoadsTheLevelWithLivesRingsBallCameraAndTimer()
    {
        Play.Level(1);
        Assert.True(Play.Active("Level1"));
        Assert.Equal("3", Play.Get<TMPro.TextMeshPro>("TxtLife").text);
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("Coin").Length);
        // Icons counts the rings still to collect, two at the start of level 1.
        Assert.Equal(2, Play.Icons);
        Assert.Equal(new Vector3(0, 0.5f), Play.Ball.transform.position);
        Assert.Equal(1, Play.Ball.transform.localScale.x);
        Assert.Contains("Ad: banner hidden", Play.Output());
        Play.Do("move 50 20", "frames 1");
        // With the ball at (50, 20) the camera stops at (30, 10) instead of on the ball, and a
        // ball back at (-9, 0.5) brings it to (0, 0.5).
        Assert.Equal(new Vector3(30, 10), Play.Get<APCamera>("APCamera").transform.position);
        Play.Do("move -9 0.5", "frames 60");
        Assert.Equal(new Vector3(0, 0.5f), Play.Get<APCamera>("APCamera").transform.position);
        Assert.Equal(1, LevelManager.Instance.totalTime);
        Play.Level(2);
        // The level 2 ball starts at scale 1.5 rather than level 1's 1.
        Assert.Equal(1.5f, Play.Ball.transform.localScale.x);
    }

    [Fact]
    public void BallMovesRollsStopsAtWallsAndJumps()
    {
        Play.Level(1);
        Play.Do("key LeftArrow down", "frames 3");
        // The base move speed is 3, so holding left gives -3, and a ball rolling left turns Rotate
        // to a positive z angle.
        Assert.Equal(-3, Play.Body.velocity.x);
        Assert.True(Play.Get<Rotate>("Rotate").transform.localRotation.eulerAngles.z > 0);
        // At x = -4 the ball meets a wall, and its x velocity drops to 0 while left is still held.
        Play.Do("move -4 0.5", "frames 1");
        Assert.Equal(0, Play.Body.velocity.x);
        Play.Do("key LeftArrow up", "press ButtonRight down", "frames 10");
        Assert.Equal(3, Play.Body.velocity.x);
        Assert.True(Play.Get<Rotate>("Rotate").transform.localRotation.eulerAngles.z < 0);
        Play.Do("press ButtonRight up", "press ButtonJump down", "frames 1");
        // The jump takes off at the base jumpHeight of 7.7.
        Assert.Equal(7.7f, Play.Body.velocity.y);
        Play.Do("move 12 0.5", "frames 1");
        // Jump height depends on where the ball is: 9.2 (7.7 + 1.5) at x = 12, 6.5 at x = 17 and
        // back to 7.7 at x = 0.
        Assert.Equal(7.7f + 1.5f, Play.Ball.jumpHeight);
        Play.Do("press ButtonJump up", "move 17 0.5", "frames 1");
        Assert.Equal(6.5f, Play.Ball.jumpHeight);
        Play.Do("move 0 0.5", "frames 1");
        Assert.Equal(7.7f, Play.Ball.jumpHeight);
    }

    [Fact]
    public void PowerUpsRunForEightSecondsOnTheTimerBar()
    {
        Play.Level(1);
        // Eight seconds is 480 frames, so after 240 frames the bar is about half its width, and
        // 490 frames in all are past its end.
        Play.Do("touch Speed", "frames 240");
        Assert.Equal(7, Play.Ball.moveSpeed);
        Assert.True(Play.Get<MeshRenderer>("TimerBar").enabled);
        Assert.InRange(Play.Get<tk2dClippedSprite>("TimerBar").ClipRect.width, 0.45f, 0.55f);
        Play.Do("frames 250");
        Assert.Equal(3, Play.Ball.moveSpeed);
        Assert.False(Play.Get<MeshRenderer>("TimerBar").enabled);
        Play.Do("touch Jump");
        Assert.Equal(20.7f, Play.Ball.jumpHeight);
        // Each wait of 490 frames lets the last power-up end before the next one is touched.
        Play.Do("frames 490", "touch Gravity");
        Assert.Equal(-1, Play.Body.gravityScale);
        // Pressing jump with gravity reversed flips gravityScale back to 1.
        Play.Do("press ButtonJump down");
        Assert.Equal(1, Play.Body.gravityScale);
        Play.Do("press ButtonJump up", "frames 490", "touch Pumper");
        Assert.Equal(1.5f, Play.Ball.transform.localScale.x);
        // Pumper makes the ball bigger and raises its jump by 1 to 8.7.
        Assert.Equal(8.7f, Play.Ball.jumpHeight);
        // 1 << 8 is 256, the bit for layer 8 alone; Deflater sets int.MinValue, which has only bit
        // 31 set.
        Assert.Equal(1 << 8, Play.Get<BuoyancyEffector2D>("Water").colliderMask);
        Play.Do("touch Deflater");
        Assert.Equal(1, Play.Ball.transform.localScale.x);
        Assert.Equal(int.MinValue, Play.Get<BuoyancyEffector2D>("Water").colliderMask);
    }

    [Fact]
    public void HazardsCostLivesAndTheLastLosesTheLevel()
    {
        Play.Level(1);
        // The spike sends the ball back to the checkpoint at (6, 3), not to its start at (0, 0.5)
        // or to x = 20.
        Play.Do("touch CheckPoint", "move 20 0.5", "touch Spike", "frames 10");
        Assert.Equal("atlas/3", Play.Get<tk2dSprite>("CheckPoint").spriteName);
        Assert.Equal("2", Play.Get<TMPro.TextMeshPro>("TxtLife").text);
        Assert.Equal(new Vector3(6, 3), Play.Ball.transform.position);
        Play.Do("touch Life", "frames 1");
        Assert.Equal("3", Play.Get<TMPro.TextMeshPro>("TxtLife").text);
        Assert.False(Play.Active("Life"));
        // After Life brings the count back to 3, three hits take all three lives. Each hit comes
        // ten frames after the last, because hits close together cost only one life.
        Play.Do("touch Thorn", "frames 10", "touch Spike", "frames 10", "touch Spike", "frames 1");
        Assert.False(Play.Active("Bounce"));
        Assert.True(Play.Active("PopupLose"));
    }

    [Fact]
    public void MovingThornStartsLateThenGoesBackAndForth()
    {
        Play.Level(1);
        // The thorn stays at y = 3 for the first 50 frames, is near 5 at frame 180 and is back
        // near 3 at frame 300.
        Play.Do("frames 50");
        Assert.Equal(3, Play.Get<Transform>("Thorn").position.y);
        Play.Do("frames 130");
        Assert.InRange(Play.Get<Transform>("Thorn").position.y, 4.9f, 5);
        Play.Do("frames 120");
        Assert.InRange(Play.Get<Transform>("Thorn").position.y, 3, 3.1f);
    }

    [Fact]
    public void RingsOpenTheDoorAndTheDoorWins()
    {
        Play.Level(1);
        // The big ring is collected while the ball is pumped, leaving one icon, and the door does
        // nothing while a ring remains.
        Play.Do("touch Pumper", "touch Ring", "touch RingBig");
        Assert.Equal(1, Play.Icons);
        Assert.Equal("ring_big_top_disable_max", Play.Get<tk2dSprite>("RingBig").spriteName);
        Play.Do("touch Door");
        Assert.False(Play.Active("PopupWin"));
        // The small ring is taken after Deflater. Collecting the last ring starts the door
        // animation, and 120 frames run before the door is touched.
        Play.Do("touch Deflater", "touch Ring");
        Assert.True(Play.Get<tk2dSpriteAnimator>("Door").isPlaying);
        Play.Do("frames 120", "touch Door");
        Assert.True(Play.Active("PopupWin"));
        // Winning level 1 unlocks level 2, and the time posted to "leaderboard_time" is the
        // level's totalTime.
        Assert.Equal(2, GameSharedPref.GetMaxLevel());
        Assert.True(LevelManager.Instance.totalTime >= 2);
        Assert.Equal(LevelManager.Instance.totalTime, PlayGamesPlatform.Instance.scores["leaderboard_time"]);
        Play.Do("send PopupWin OnClickNext", "frames 10");
        Assert.True(Play.Active("Level2"));
    }

    [Fact]
    public void PauseStopsControlsUntilResume()
    {
        Play.Level(1);
        Play.Do("click ButtonPause", "frames 1", "press ButtonLeft down", "frames 1");
        Assert.True(Play.Active("PopupSettings"));
        // While paused, holding left gives the ball no velocity.
        Assert.Equal(0, Play.Body.velocity.x);
        Play.Do("send PopupSettings OnClickResume", "frames 10", "press ButtonLeft down", "frames 1");
        Assert.Equal(-3, Play.Body.velocity.x);
        Assert.True(Play.Active("UIRoot"));
        // Ninety frames after resuming, UIRoot hides.
        Play.Do("frames 90");
        Assert.False(Play.Active("UIRoot"));
        Play.Do("click ButtonPause", "send PopupSettings OnClickReplay", "frames 10");
        // Replay restarts the level, so totalTime goes back to 0.
        Assert.Equal(0, LevelManager.Instance.totalTime);
        Play.Do("click ButtonPause", "send PopupSettings OnClickExit", "frames 10");
        Assert.Equal("MenuScene", Play.Scene);
    }

    [Theory]
    [InlineData("OnClickMap", "MapScene")]
    [InlineData("OnClickReplay", "MainGameScene")]
    [InlineData("OnClickMenu", "MenuScene")]
    public void LosePopupButtons(string button, string scene)
    {
        Play.Level(1);
        // Three spaced spike hits use up all three lives; the lose popup then gets the button's
        // message.
        Play.Do("touch Spike", "frames 10", "touch Spike", "frames 10", "touch Spike", "frames 1", "send PopupLose " + button, "frames 10");
        Assert.Equal(scene, Play.Scene);
    }
}
