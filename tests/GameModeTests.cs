/*
 * Drives the game-mode scene through player taps and checks what it writes to PlayerPrefs, how a
 * locked map is bought with coins, and that the coin pack offered there pays nothing. Every test
 * starts from a first launch through FirstLaunchTo, so the balance begins at 1000 and Rain, Snow
 * and City begin locked.
 */
using UnityEngine;
using Xunit;

public class GameModeTests : GameTest
{
    [Fact]
    public void ModeAndMapChoiceAreSavedAndStartTheRace()
    {
        FirstLaunchTo("GameMode");
        Do("click ModeTimeTrial");
        Assert.Equal("Trial", PlayerPrefs.GetString("Type"));
        // A type name the manager does not know must leave the saved Trial value in place rather
        // than overwrite it.
        Get<GameModeManager>().GameType("Unknown");
        Assert.Equal("Trial", PlayerPrefs.GetString("Type"));
        // lightning is set before the Hills tap, and afterwards both it and light must read on.
        PlayerPrefs.SetString("lightning", "on");
        Do("click Hills");
        Assert.Equal("Level1", Scene);
        Assert.Equal("Hills", PlayerPrefs.GetString("Level"));
        Assert.Equal("on", PlayerPrefs.GetString("light"));
        Assert.Equal("on", PlayerPrefs.GetString("lightning"));
        Assert.Equal("Trial", Get<ModeManager>().Mode);
    }

    [Fact]
    public void BoughtRainMapStartsWithItsLightAndRain()
    {
        PlayerPrefs.SetInt("Rain", 1);
        FirstLaunchTo("GameMode");
        Assert.True(Tappable("Rain"));
        Do("click Rain", "wait 2");
        Assert.Equal("off", PlayerPrefs.GetString("light"));
        Assert.Equal("on", PlayerPrefs.GetString("lightning"));
        Assert.True(Obj("Ploaie").activeSelf);
        Assert.Equal(new Color(0.3f, 0.3f, 0.3f, 1), Get<Light>("Lumina").color);
    }

    [Fact]
    public void LockedMapIsBoughtWithEnoughCoins()
    {
        FirstLaunchTo("GameMode");
        Assert.False(Tappable("Rain"));
        Assert.False(Tappable("Snow"));
        Assert.False(Tappable("City"));
        Assert.Equal("1000", TextOf("Coins"));
        Assert.Equal("$0.99", TextOf("Cash1"));

        // With only the starting 1000 coins the buy is refused: the shop panel opens, the 15000
        // price is logged and the Rain flag stays 0.
        Do("click BuyRain");
        Assert.True(Obj("ShopPanel").activeSelf);
        Assert.Contains("Track | purchase | bani insuficienti | 15000", Log);
        Assert.Equal(0, PlayerPrefs.GetInt("Rain"));

        // 1000 plus 14000 is exactly the logged 15000, and the balance then falls to 0, so a map
        // is bought at exactly its price.
        Unibiller.CreditBalance("Coin", 14000);
        Do("click CloseShop", "click BuyRain");
        Assert.Equal(0m, Coins);
        Assert.Equal("0", TextOf("Coins"));
        Assert.Equal(1, PlayerPrefs.GetInt("Rain"));
        Assert.True(Tappable("Rain"));
        Assert.False(Obj("BuyRain").activeSelf);
    }

    [Fact]
    public void MapShopCoinPackIsUnpaid()
    {
        FirstLaunchTo("GameMode");
        Do("click OpenShop", "click CoinPack4");
        // The pack is a paid purchase that fails here, so the balance stays at the starting 1000.
        Assert.Contains("Purchase - Shop | 100000 Coins | Failed", Log);
        Assert.Equal(1000m, Coins);
    }
}
