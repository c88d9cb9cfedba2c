using System.Linq;
using UnityEngine;
using Xunit;

// The level scene (scenes 4 to 23, levels 1 to 20), played as the car selection leaves it.
public class GameplayTests : Play
{
    /// <summary>
    /// Seeds the prefs the car selection leaves for Car1, then opens the scene. With started true
    /// it also waits 4.1 s, past the name label's slide in and out, so the level is already
    /// playing.
    /// </summary>
    static void Enter(int scene, bool started = true)
    {
        PlayerPrefs.SetString("selected_car", "Car1");
        PlayerPrefs.SetInt("engine", 50);
        PlayerPrefs.SetInt("steer", 20);
        PlayerPrefs.SetInt("carscore", 250);
        Open(scene);
        if (started) Run("wait 4.1");
    }

    static Transform Car { get { return GameObject.Find("Car1").transform; } }

    static bool SeenWithin(float seconds, string texture)
    {
        // Runs seconds × 60 single frames (30 for 0.5 s) and stops at the first frame whose GUI
        // draws the texture, so an image shown only briefly is still caught.
        for (int i = 0; i < seconds * 60; i++)
        {
            Player.Frame();
            if (Drawn("texture", texture)) return true;
        }
        return false;
    }

    [Fact]
    public void LevelStartsOnceTheNameLabelHasSlidInAndOut()
    {
        Enter(4, false);
        Assert.Equal(new[] { true, false, false, false }, Script<GamePlayScript>().cars.Select(c => c.activeSelf));
        Assert.Contains("ads: banner hidden", Player.Printed);
        Assert.Contains("analytics: screen Level 1", Player.Printed);
        Run("wait 1");
        // After 1 s the label is at x 0.2. Pause is refused and the engine sound has not started
        // until the label leaves, at x 2 about 4 s in.
        Assert.Equal(0.2f, GameObject.Find("Label").transform.position.x, 2);
        Run("tap Button_Pause", "screen");
        Assert.False(Drawn("texture", "Dialog_Pause"));
        Assert.DoesNotContain("sound car1", Player.Printed);
        Run("wait 3");
        Assert.Equal(2f, GameObject.Find("Label").transform.position.x, 2);
        Assert.Contains("sound car1", Player.Printed);
        Assert.Contains("sound sound_idle (loop)", Player.Printed);
        Run("tap Button_Pause", "screen");
        Assert.True(Drawn("texture", "Dialog_Pause"));
    }

    [Fact]
    public void DrivingMovesAndTurnsTheCarWithTheCameraAndWheels()
    {
        Enter(4);
        var camera = GameObject.Find("Main Camera").transform;
        var wheel = GameObject.Find("Wheel").transform;
        Run("drive 0.3 0 1");
        Assert.Equal(3f, Car.position.z, 1);
        Assert.True(camera.position.z > -9);
        Assert.True(wheel.forward.z < 0.9f);
        Run("drive 1 1 1");
        // A forward x of 0.866 is sin 60°, so one second of full steering turns the car 60
        // degrees.
        Assert.Equal(0.866f, Car.forward.x, 2);
    }

    [Fact]
    public void ParkingCompletesTheLevelWithCashStarsBestTimeAndTheNextLevel()
    {
        int cash = 0;
        foreach (var play in new[] { new[] { 90, 1 }, new[] { 0, 3 }, new[] { 60, 2 } })
        {
            Enter(4);
            Player.Printed.Clear();
            // Waits of 90, 0 and 60 s before driving give 1, 3 and 2 stars: the longer the wait,
            // the fewer stars.
            Run("wait " + play[0], "drive 1 0 2", "wait 7", "screen");
            Assert.True(Drawn("texture", "gamecomplete dialog"));
            int time = PlayerPrefs.GetInt("mm") * 60 + PlayerPrefs.GetInt("ss");
            // Cash is (100 + (int)((30 − time) / 60 × 100) + carscore 250) × 10. For a time of 7 s
            // that is (100 + 38 + 250) × 10 = 3880.
            Assert.Equal((100 + (int)((30 - time) / 60f * 100) + 250) * 10, Pref("cash_level0"));
            cash += Pref("cash_level0");
            Assert.Equal(play[1], Player.Printed.Count(l => l == "sound star"));
            Assert.Contains("sound win", Player.Printed);
            Assert.Contains("ads: interstitial interstitial-on-gameplay-end shown", Player.Printed);
        }
        // The prefs keep the best of the three plays: 3 stars, and the 6 to 8 s time of the play
        // with no wait.
        Assert.Equal(3, Pref("level_star0"));
        Assert.InRange(Pref("time_level0"), 6, 8);
        Assert.Equal(2, Pref("levels"));
        Assert.Equal(1, Pref("UnlockedLevel"));
        Assert.Equal(cash, Pref("cash"));
    }

    [Fact]
    public void TheCoinCountsAndPaysItsBoxBonusOnce()
    {
        PlayerPrefs.SetInt("sound", 0);
        Enter(9);
        Run("drive 1 0 2", "screen");
        Assert.True(Drawn("label", "1"));
        Assert.Contains("animation CoinCollisionAnimation", Player.Printed);
        Assert.DoesNotContain("sound CoinGrab", Player.Printed);
        Run("wait 7");
        Assert.Equal(300, Pref("coins"));
        Assert.Equal(3, Pref("box_level5"));
        Enter(9);
        // A collected coin stays gone when the level is entered again, so driving the same path
        // adds no more coins.
        Assert.Null(GameObject.Find("Coin"));
        Run("drive 1 0 2", "wait 7");
        Assert.Equal(300, Pref("coins"));
    }

    [Fact]
    public void AnUncollectedCoinExpires()
    {
        Enter(9, false);
        Run("wait 14");
        Assert.NotNull(GameObject.Find("Coin"));
        Run("wait 2");
        // The coin is still there at 14 s and gone by 16 s, and its box goes with it.
        Assert.Null(GameObject.Find("Coin"));
        Assert.Null(GameObject.Find("Coin Box"));
    }

    [Fact]
    public void CrashingCostsALifeAndTheLastLifeEndsTheGame()
    {
        Enter(9);
        Run("drive -1 0 1", "screen");
        Assert.True(Drawn("label", "x 4"));
        Assert.True(SeenWithin(0.5f, "life box2"));
        Run("drive 1 0 1.2");
        // Leaving one life makes the next crash the last one, which ends the game and zeroes the
        // level's cash pref.
        GamePlayScript.life = 1;
        PlayerPrefs.SetInt("cash_level5", 500);
        Run("drive -1 0 1.2", "screen");
        Assert.True(Drawn("texture", "gameover dialog"));
        Assert.Contains("sound fail", Player.Printed);
        Assert.Equal(0, Pref("cash_level5"));
    }

    [Fact]
    public void TimeRunsOutAtFourTimesTheWorstTime()
    {
        Enter(4);
        // The time-up dialog appears between 119 and 121 s of play.
        Run("wait 119", "screen");
        Assert.False(Drawn("texture", "timeup dialog"));
        Run("wait 2", "screen");
        Assert.True(Drawn("texture", "timeup dialog"));
    }

    [Fact]
    public void ATimePenaltyAddsToTheElapsedTime()
    {
        Enter(4);
        var timer = GameObject.Find("GameTimer(Clone)").GetComponent<GameTimer>();
        timer.Decrement(10);
        Run("wait 1");
        // The 10 s penalty plus 1 s of waiting gives 11.
        Assert.Equal(11, timer.GetElapsedTime());
    }

    [Fact]
    public void PauseStopsTheCarAndTheClockUntilResume()
    {
        Enter(4);
        Run("key Escape", "drive 1 0 1", "screen");
        Assert.True(Drawn("texture", "Dialog_Pause"));
        Assert.Equal(0f, Car.position.z, 2);
        Run("wait 3", "tap Button_Resume", "drive 1 0 1");
        Assert.Equal(10f, Car.position.z, 0);
        // The 3 s spent paused are not counted, so the clock shows only the 1 to 2 s of driving.
        Assert.InRange(GameObject.Find("GameTimer(Clone)").GetComponent<GameTimer>().GetElapsedTime(), 1, 2);
    }

    [Theory]
    [InlineData(0, "Button_Restart", 4)]
    [InlineData(1, "Button_Home", 0)]
    public void PauseMenuRestartAndHomeAskToConfirm(int adsRemoved, string button, int scene)
    {
        PlayerPrefs.SetInt("showAds", adsRemoved);
        Enter(4);
        Run("tap Button_Pause", "tap " + button, "tap Button_No", "screen");
        Assert.True(Drawn("texture", "Dialog_Pause"));
        Assert.Null(GameObject.Find("Loading"));
        // The interstitial shows only when showAds is 0.
        Assert.Equal(adsRemoved == 0, Player.Printed.Contains("ads: interstitial interstitial-on-gameplay-end shown"));
        Player.Printed.Clear();
        Run("tap " + button, "tap Button_Yes");
        Assert.Equal(scene, Application.loadedLevel);
        Assert.Contains("scene " + scene + ": " + Application.loadedLevelName, Player.Printed);
        // rateus ends at 1 − scene / 4 in integer division: 0 after restarting scene 4, and 1
        // after going home to scene 0.
        Assert.Equal(1 - scene / 4, Pref("rateus"));
    }

    [Theory]
    [InlineData("Button_Next", 5)]
    [InlineData("Button_Restart", 4)]
    [InlineData("Button_Home", 0)]
    public void GameOverDialogGoesOn(string button, int scene)
    {
        Enter(4);
        Run("drive 1 0 2", "wait 7", "tap " + button);
        Assert.Equal(scene, Application.loadedLevel);
        Assert.Contains("scene " + scene + ": " + Application.loadedLevelName, Player.Printed);
    }

    [Fact]
    public void NextIsOfferedUpToLevelThirteen()
    {
        PlayerPrefs.SetInt("showAds", 1);
        Enter(16);
        Run("drive 1 0 2", "wait 7", "screen");
        // Scene 16, level 13, offers Next; scene 17, level 14, completes without it.
        Assert.True(Drawn("button", "Button_Next"));
        Enter(17);
        Run("drive 1 0 2", "wait 7", "screen");
        Assert.True(Drawn("texture", "gamecomplete dialog"));
        Assert.False(Drawn("button", "Button_Next"));
    }
}
