/*
 * Covers the main menu and the moves out of it: the sound slider and toggle, the start of the ad,
 * analytics and store services, the Remove Ads button, first-launch defaults, scene changes
 * through loading, and the share scene. Several tests boot MM twice within one test to check that
 * first-launch work, such as the 1000 starting coins, the default prefs and the restore of
 * transactions, happens once only.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void MainMenuSoundFollowsSliderAndToggle()
    {
        Boot("MM");
        Assert.Equal(1f, PlayerPrefs.GetFloat("Sound"));
        var click = Get<MMsoundManager>().sunete[0];
        var music = Get<AudioSource>("Music");
        // Twenty frames with no input show that the click sound does not play by itself at start.
        Frames(20);
        Assert.False(click.isPlaying);

        // Moving the slider writes the Sound pref, sets the music to the same level and starts the
        // click.
        Do("slide SoundSlider 0.4");
        Assert.Equal(0.4f, PlayerPrefs.GetFloat("Sound"));
        Assert.Equal(0.4f, music.volume);
        Assert.True(click.isPlaying);
        Frames(8);
        Do("slide SoundSlider 0.5"); // still playing: not started over
        // Fifteen frames after it began, the click has ended.
        Frames(7);
        Assert.False(click.isPlaying);

        // Off disables the slider and zeroes music and pref; on enables it again and puts slider
        // and pref back at 1, not at the earlier 0.5.
        Do("click SoundToggle off");
        Assert.False(Get<Slider>("SoundSlider").enabled);
        Assert.Equal(0f, music.volume);
        Assert.Equal(0f, PlayerPrefs.GetFloat("Sound"));
        Do("click SoundToggle on");
        Assert.True(Get<Slider>("SoundSlider").enabled);
        Assert.Equal(1f, Get<Slider>("SoundSlider").value);
        Assert.Equal(1f, PlayerPrefs.GetFloat("Sound"));
    }

    [Fact]
    public void ShopStartsServicesGrantsCoinsOnceAndRestoresOnce()
    {
        Boot("MM");
        Assert.Contains("[AppLovin] SDK initialised", Log);
        Assert.Contains("[Unity Ads] initialised", Log);
        Assert.Contains("[Analytics] Restore | Transactions | Launch", Log);
        Assert.Equal(1000m, Coins);
        Assert.True(Obj("RemoveAds").activeSelf);

        // A second boot must neither grant the 1000 coins again nor restore again, so restore:
        // nothing appears once in the log.
        Boot("MM");
        Assert.Equal(1000m, Coins);
        Assert.Single(System.Text.RegularExpressions.Regex.Matches(Log, "restore: nothing"));
    }

    [Fact]
    public void RemoveAdsButtonStaysHiddenWhenOwned()
    {
        Unibiller.SetPurchaseCountForTest("RemoveAds", 1);
        Boot("MM");
        Assert.False(Obj("RemoveAds").activeSelf);
    }

    [Fact]
    public void WithoutInventoryTheShopTurnsItselfOff()
    {
        // Pointing Resources at a folder that does not exist leaves the store with no inventory;
        // the shop object switches itself off and no starting coins are granted.
        Resources.folder = Path.Combine(data, "empty");
        Boot("MM");
        Assert.Contains("You must define your purchasable inventory", Log);
        Assert.False(Obj("Shop").activeSelf);
        Assert.Equal(0m, Coins);
    }

    [Fact]
    public void UnpaidRemoveAdsPurchaseFailsAndKeepsTheButton()
    {
        Boot("MM");
        Do("click Play", "click Play", "key Escape", "click Back", "click RemoveAds"); // the shops left behind hear nothing
        // One failure line and no line ending in | Failed mean that only the menu's store answered
        // the tap; the count stays 0 and the button stays shown.
        Assert.Single(System.Text.RegularExpressions.Regex.Matches(Log, "Purchase failed: RemoveAds"));
        Assert.DoesNotContain("| Failed", Log);
        Assert.Equal(0, Unibiller.GetPurchaseCount("RemoveAds"));
        Assert.True(Obj("RemoveAds").activeSelf);
    }

    [Fact]
    public void FirstLaunchSetsDefaultsOnceOnly()
    {
        Boot("MM");
        Assert.Equal(1, PlayerPrefs.GetInt("Car1Locked"));
        Assert.Equal(0, PlayerPrefs.GetInt("Car2Locked"));
        Assert.Equal(1, PlayerPrefs.GetInt("Car5rosu"));
        Assert.Equal(0, PlayerPrefs.GetInt("Car5verde"));
        // Car7 and 4 make the same kind of key as Car15 in the garage rim test, car number then
        // rim number.
        Assert.Equal(1, PlayerPrefs.GetInt("Car7" + "4"));
        Assert.Equal(0, PlayerPrefs.GetInt("Car7" + "5"));
        Assert.Equal(45, PlayerPrefs.GetInt("Car6Speed"));
        Assert.Equal(29, PlayerPrefs.GetInt("Car6Handling"));
        Assert.Equal(7, PlayerPrefs.GetInt("Car6Breaking"));

        // The changed values must survive a second boot, so defaults are written on the first
        // launch only.
        PlayerPrefs.SetInt("Car6Breaking", 9);
        PlayerPrefs.SetInt("Car5rosu", 0);
        Boot("MM");
        Assert.Equal(9, PlayerPrefs.GetInt("Car6Breaking"));
        Assert.Equal(0, PlayerPrefs.GetInt("Car5rosu"));
    }

    [Fact]
    public void EveryMoveReachesItsSceneThroughLoading()
    {
        Boot("MM");
        Do("click Play");
        Assert.Equal("garaj2", Scene);
        Do("click Back");
        Assert.Equal("MM", Scene);
        Do("click Play", "click Play");
        Assert.Equal("GameMode", Scene);
        Do("click Garage");
        Assert.Equal("garaj2", Scene);
        // Escape in the mode screen, followed by wait 1, goes back to the garage.
        Do("click Play", "key Escape", "wait 1");
        Assert.Equal("garaj2", Scene);
        Do("click Play", "click Desert");
        Assert.Equal("Level1", Scene);
        // The lowercase level pref holds the scene name, while Level, set by the mode screen,
        // holds the map.
        Assert.Equal("Level1", PlayerPrefs.GetString("level"));
    }

    [Fact]
    public void ShareSceneSharesItsText()
    {
        Boot("Share");
        Assert.Contains("[Share] I'm sharing the text", Log);
    }
}
