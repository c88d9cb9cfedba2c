/*
 * Drives the main menu and the exit screen through the Play base. Each test opens a scene by index
 * and feeds it tap, key and wait commands. It then checks what the player printed, what it drew in
 * its last GUI pass, what it stored in PlayerPrefs and which scene it loaded. Ads, analytics,
 * billing and opened links are each checked by the line they print.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Main menu (scene 0) and the exit screen, reached as a player does.
public class MenuTests : Play
{
    [Fact]
    public void MenuOpensWithAdsAnalyticsAndTheSoundSkins()
    {
        Open(0);
        Assert.Contains("ads: banner shown", Player.Printed);
        Assert.Contains("ads: interstitial interstitial-on-selection loaded", Player.Printed);
        Assert.Contains("analytics: screen Menu Scene", Player.Printed);
        var menu = Script<MainMenuSceneScript>();
        // Default prefs leave music on, which the music button shows with the sound1 image.
        Assert.Equal("sound1", menu.skin_mainmenu_music.button.normal.background.name);
        Assert.Equal("score_sound1", menu.skin_mainmenu_sound.button.normal.background.name);

        Player.Reset();
        // A showAds value of 1 means ads are off. It is the same value the remove-ads purchase
        // writes, so no ads line is printed and the remove-ads button is hidden.
        PlayerPrefs.SetInt("showAds", 1);
        // With music at 0, the music button takes the score_sound1 image that the sound button
        // also uses.
        PlayerPrefs.SetInt("music", 0);
        Open(0);
        Assert.DoesNotContain(Player.Printed, l => l.StartsWith("ads:"));
        Assert.Equal("score_sound1", Script<MainMenuSceneScript>().skin_mainmenu_music.button.normal.background.name);
        Assert.False(Drawn("button", "skin_mainmenu_removeads"));
    }

    [Theory]
    [InlineData("skin_mainmenu_play", 1)]
    [InlineData("skin_mainmenu_coinshop", 3)]
    public void MenuButtonsOpenTheirScenes(string button, int scene)
    {
        Open(0);
        Run("tap " + button);
        Assert.Equal(scene, Application.loadedLevel);
    }

    [Fact]
    public void MoreAppsOpensTheStoreLink()
    {
        Open(0);
        Run("tap skin_mainmenu_more");
        Assert.Contains("open market://search?q=pub:developer", Player.Printed);
    }

    [Fact]
    public void RemoveAdsAsksBillingAndOnlyAPaidPurchaseRemovesThem()
    {
        Open(0);
        Run("tap skin_mainmenu_removeads");
        Assert.Contains("billing: buy com.bus.removeads: not paid", Player.Printed);
        // Tapping only sends the purchase request. showAds stays 0 until billing reports the item
        // as paid and a frame has run.
        Assert.Equal(0, Pref("showAds"));
        IAPPlugin.ReportPaidPurchaseForTest("com.bus.removeads");
        Player.Frame();
        Assert.Equal(1, Pref("showAds"));
        Assert.Contains("ads: banner destroyed", Player.Printed);
        Assert.False(Drawn("button", "skin_mainmenu_removeads"));
    }

    [Fact]
    public void RestoreAsksBillingToRestore()
    {
        Open(0);
        Run("tap skin_mainmenu_restore");
        Assert.Contains("billing: restore: nothing restored", Player.Printed);
    }

    [Fact]
    public void RateUsShowsAtThreeReturns()
    {
        PlayerPrefs.SetInt("rateus", 3);
        Open(0);
        // A rateus count of 3 opens the rate-us dialog on load, and the play button beneath it is
        // drawn disabled.
        Assert.Contains(Player.LastGUI, r => r.skin == "skin_mainmenu_play" && !r.enabled);
        Run("tap Button_Sure", "screen");
        // Sure sets the count to -1 and opens the game's store page.
        Assert.Equal(-1, Pref("rateus"));
        Assert.Contains("open market://details?id=game", Player.Printed);
        Assert.False(Drawn("button", "Button_Sure"));

        Player.Reset();
        PlayerPrefs.SetInt("rateus", 3);
        Open(0);
        Run("tap Button_NotNow", "screen");
        Assert.False(Drawn("button", "Button_Sure"));
        // Not now resets the count to 0 and leaves the menu usable again.
        Assert.Equal(0, Pref("rateus"));
        Run("tap skin_mainmenu_play");
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void EscapeOpensTheExitScreenWhereYesQuitsAndNoReturns()
    {
        Open(0);
        Run("key Escape", "wait 0.1");
        // After a short wait the exit scene is loaded and shows the interstitial that the menu
        // preloaded.
        Assert.Equal("exit", Application.loadedLevelName);
        Assert.Contains("ads: interstitial interstitial-on-selection shown", Player.Printed);
        Run("tap No", "wait 0.1");
        Assert.Equal(0, Application.loadedLevel);
        // Escape reopens the exit screen, and Yes quits without any wait.
        Run("key Escape", "tap Yes");
        Assert.True(Player.HasQuit);
    }
}
