/*
 * Walks level selection, car selection and the store as a player would. PlayerPrefs are set first
 * to fix the unlocked levels, stored stats, cash and coins. Each test then checks the last frame's
 * GUI records, the saved prefs and the loaded scene. ThumbnailY reads the y of a level thumbnail
 * drawn at x 0, and BarWidth reads the width of the last steering bar drawn, which changes while
 * the bars ease. Paid purchases are reported straight to IAPPlugin, because a tap only sends the
 * request.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Level selection (scene 1), car selection (scene 2) and the store (scene 3).
public class SelectionTests : Play
{
    static float ThumbnailY(string name)
    {
        return Player.LastGUI.First(r => r.kind == "texture" && r.text == name && r.rect.x == 0).rect.y;
    }

    [Fact]
    public void LevelSelectionShowsLocksScrollsAndTheSelectedLevelsStats()
    {
        PlayerPrefs.SetInt("levels", 3);
        PlayerPrefs.SetInt("time_level1", 42);
        PlayerPrefs.SetInt("cash_level1", 3880);
        PlayerPrefs.SetInt("level_star1", 2);
        Open(1);
        // With levels at 3, all 14 numbered thumbnails are drawn, and 11 locks appear: one for
        // each level beyond the 3 unlocked.
        Assert.Equal(14, Enumerable.Range(1, 14).Count(i => Drawn("texture", "" + i)));
        Assert.Equal(11, Player.LastGUI.Count(r => r.text == "lock"));

        // This drag leaves the first thumbnail at y 40. The next drag tests the opposite limit.
        Run("drag 100 400 -100", "screen");
        Assert.Equal(40, ThumbnailY("1"), 0);
        // Past the first thumbnail's end the drag stops at its last step in range.
        Run("drag 100 100 600", "screen");
        Assert.Equal(100, ThumbnailY("1"), 0);

        // Tapping at y 170 selects a thumbnail, which is then drawn at 160. The stats panel shows
        // the prefs written above: 42 seconds, 3880 cash and two small stars.
        Run("tap 100 170", "screen");
        Assert.Equal(160, ThumbnailY("02"), 0);
        Assert.True(Drawn("label", "42 Sec"));
        Assert.True(Drawn("label", "3880"));
        Assert.Equal(2, Player.LastGUI.Count(r => r.text == "smallstar"));
    }

    [Fact]
    public void PlayOpensCarSelectionForAnUnlockedLevelOnly()
    {
        PlayerPrefs.SetInt("levels", 2);
        Open(1);
        // With two levels unlocked, the tap at y 230 picks level 2. Play saves it as level and
        // opens car selection.
        Run("tap 100 230", "tap skin_button_play");
        Assert.Equal(2, Pref("level"));
        Assert.Equal(2, Application.loadedLevel);

        Open(1);
        // The tap at y 290 picks a locked level, so play shows the locked dialog and stays on
        // scene 1.
        Run("tap 100 290", "tap skin_button_play");
        Assert.Equal(1, Application.loadedLevel);
        Assert.True(Drawn("texture", "Dialog_Level_Locked"));
        Run("tap Button_Ok", "screen");
        Assert.False(Drawn("button", "Button_Ok"));
        Run("tap skin_button_back");
        Assert.Equal(0, Application.loadedLevel);
    }

    static float BarWidth()
    {
        return Player.LastGUI.Last(r => r.text == "bar_steering").rect.width;
    }

    [Fact]
    public void CarSelectionShowsOneCarAtATimeWithEasingBarsAndLocks()
    {
        Open(2);
        var cars = Script<CarSelectionSceneScript>().cars;
        Assert.Equal("(-400, -167, 800, 480)", GameObject.FindGameObjectWithTag("bg1").guiTexture.pixelInset.ToString());
        // After 1.1 s the first car's steering bar has settled at 6.4, and that car has no lock.
        Run("wait 1.1", "screen");
        Assert.Equal(6.4f, BarWidth(), 1);
        Assert.False(Drawn("texture", "texture_lock"));
        // Next leaves only the second car active. Half a second later its bar is still moving,
        // somewhere between 6.5 and 15.9, and that car is drawn locked.
        Run("tap skin_button_next", "wait 0.5", "screen");
        Assert.Equal(new[] { false, true, false, false }, cars.Select(c => c.activeSelf));
        Assert.InRange(BarWidth(), 6.5f, 15.9f);
        Assert.True(Drawn("texture", "texture_lock"));
        Run("tap skin_button_prev");
        Assert.True(cars[0].activeSelf);
        Assert.False(cars[1].activeSelf);
    }

    [Fact]
    public void UnlockPaysWithCashThenCoinsElseSaysNotEnoughCash()
    {
        PlayerPrefs.SetInt("cash", 100000);
        PlayerPrefs.SetInt("coins", 1500);
        Open(2);
        // Choosing No in the unlock dialog changes no pref and leaves play enabled.
        Run("tap skin_button_next", "tap skin_tapToUnlock", "tap Button_No");
        Assert.Equal(0, Pref("car2"));
        Assert.Contains(Player.LastGUI, r => r.skin == "skin_button_play" && r.enabled);
        // Yes buys the second car with cash: 100000 - 69000 = 31000 spent.
        Run("tap skin_tapToUnlock", "tap Button_Yes");
        Assert.Equal(1, Pref("car2"));
        Assert.Equal(69000, Pref("cash"));
        // The third car is paid from coins: 1500 - 300 = 1200 spent.
        Run("tap skin_button_next", "tap skin_tapToUnlock", "tap Button_Yes");
        Assert.Equal(1, Pref("car3"));
        Assert.Equal(300, Pref("coins"));
        // For the fourth car the remaining money does not cover the price, so car4 stays 0 and the
        // not-enough-cash dialog opens. Ok closes it and re-enables play.
        Run("tap skin_button_next", "tap skin_tapToUnlock", "tap Button_Yes", "screen");
        Assert.Equal(0, Pref("car4"));
        Assert.True(Drawn("texture", "Dialog_Not_Enough_Cash"));
        Run("tap Button_Ok", "screen");
        Assert.False(Drawn("texture", "Dialog_Not_Enough_Cash"));
        Assert.Contains(Player.LastGUI, r => r.skin == "skin_button_play" && r.enabled);
    }

    [Fact]
    public void PlayStoresTheCarAndLoadsTheLevelButALockedCarAsksToUnlock()
    {
        PlayerPrefs.SetInt("level", 2);
        Open(2);
        // Play on a locked car opens the unlock dialog instead of loading a level.
        Run("tap skin_button_next", "tap skin_button_play", "screen");
        Assert.True(Drawn("texture", "Dialog_Unlock"));
        Assert.Equal(2, Application.loadedLevel);
        // Play on the first car saves its name and its steer, engine, carscore and fourwheeldrive
        // values. It then loads the scene named after the stored level 2.
        Run("tap Button_No", "tap skin_button_prev", "tap skin_button_play");
        Assert.Equal("Car1", PlayerPrefs.GetString("selected_car"));
        Assert.Equal(new[] { 20, 50, 250, 0 }, new[] { "steer", "engine", "carscore", "fourwheeldrive" }.Select(Pref));
        Assert.Equal("Level 2", Application.loadedLevelName);
    }

    [Theory]
    [InlineData("tap skin_button_back")]
    [InlineData("key Escape")]
    public void BackAndEscapeReturnToLevelSelection(string command)
    {
        Open(1);
        // Play first opens car selection, and the back button or Escape leads back to scene 1.
        Run("tap skin_button_play", command);
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void StorePacksAskBillingAndAPaidPackAddsCoins()
    {
        Open(3);
        // Tapping packs 1 and 4 only sends billing requests, which are not paid here, so coins
        // stay 0.
        Run("tap skin_strip1", "tap skin_strip4");
        Assert.Contains("billing: buy bps3d_purchase1: not paid", Player.Printed);
        Assert.Contains("billing: buy bps3d_purchase4: not paid", Player.Printed);
        Assert.Equal(0, Pref("coins"));
        // Paid reports for all four packs add 7000 coins in total, with no frame run in between.
        foreach (var pack in new[] { 1, 2, 3, 4 }) IAPPlugin.ReportPaidPurchaseForTest("bps3d_purchase" + pack);
        Assert.Equal(7000, Pref("coins"));
        Run("tap skin_button_back");
        Assert.Equal(0, Application.loadedLevel);
    }

    [Fact]
    public void UnlockAllOpensEveryCarAndLevelAndRemovesAds()
    {
        Open(3);
        Run("tap skin_strip5");
        Assert.Contains("billing: buy bps3d_unlock_all: not paid", Player.Printed);
        // The paid unlock-all sets showAds to 1 and every car pref to 1 at once. Level selection
        // then draws no locks.
        IAPPlugin.ReportPaidPurchaseForTest("bps3d_unlock_all");
        Assert.Equal(1, Pref("showAds"));
        Assert.Equal(new[] { 1, 1, 1, 1 }, new[] { 1, 2, 3, 4 }.Select(i => Pref("car" + i)));
        Open(1);
        Assert.DoesNotContain(Player.LastGUI, r => r.text == "lock");
    }
}
