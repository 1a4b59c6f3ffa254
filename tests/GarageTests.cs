/*
 * Checks the garage scene: which car it opens on and how that car looks, browsing between
 * positions 1 and 10, the stat labels, picking and buying colours and rims, and its coin shop. The
 * Garaj, BodyColor and Wheels helpers read the GarajManager in the scene, whose car array is
 * indexed by car number, so a test can compare the car on show with the saved prefs. Prices appear
 * only through balances: a test credits coins through Unibiller, taps a Buy button and reads what
 * is left.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GarageTests : GameTest
{
    static GarajManager Garaj { get { return Get<GarajManager>(); } }
    /// <summary>
    /// Reads the material colour of the given car's caroserie renderer.
    /// </summary>
    static Color BodyColor(int car) { return Garaj.car[car].caroserie.material.color; }
    static GameObject[] Wheels(int car)
    {
        // Wheels are found by the child name Roata; swapping rims must still leave four of them.
        return Garaj.car[car].GetComponentsInChildren<Transform>().Where(t => t.name == "Roata").Select(t => t.gameObject).ToArray();
    }

    [Fact]
    public void GarageOpensOnTheSavedCarInItsColourWithItsPurchases()
    {
        Boot("MM");
        // The sound level is set in the main menu before entering, and the garage's first sound
        // source must carry 0.5 over.
        Do("slide SoundSlider 0.5");
        PlayerPrefs.SetString("color1", "albastru");
        Do("click Play");
        // Car 1 is the car shown on a first launch, and its colour comes from the color1 value
        // written just before, albastru giving blue.
        Assert.True(Garaj.car[1].gameObject.activeSelf);
        Assert.Equal(Color.blue, BodyColor(1));
        Assert.Equal(4, Wheels(1).Length);
        Assert.Equal("25", TextOf("SpeedValue"));
        Assert.Equal(4f, Get<Slider>("BreakingSlider").value);
        Assert.True(Tappable("rosu"));
        Assert.False(Tappable("verde"));
        Assert.True(Obj("Buyverde").activeSelf);
        Assert.True(Tappable("rim4"));
        Assert.False(Tappable("rim5"));
        Assert.True(Obj("Buyrim5").activeSelf);
        Assert.Equal(0.5f, Get<SFXManagerGaraj>().sunete[0].volume);
    }

    [Fact]
    public void BrowsingShowsLockedAndOwnedCarsAndStopsAtTheEnds()
    {
        FirstLaunchTo("garaj2");
        // Set before moving right, so the slider for car 2 must show this saved 50 rather than a
        // default.
        PlayerPrefs.SetInt("Car2Speed", 50);
        Do("click Right");
        Assert.Equal(2, Garaj.pozitieMasina);
        Assert.True(Obj("LockedPanel").activeSelf);
        Assert.Equal("Car2", TextOf("LockedCar"));
        Assert.False(Tappable("Play"));
        Assert.Equal(50f, Get<Slider>("SpeedSlider").value);
        Assert.False(Garaj.car[1].gameObject.activeSelf);
        Assert.True(Garaj.car[2].gameObject.activeSelf);

        Do("click Left");
        Assert.Equal(1, Garaj.pozitieMasina);
        Assert.False(Obj("LockedPanel").activeSelf);
        Assert.True(Tappable("Play"));
        // Coming back to the open car 1 writes galben into the color pref.
        Assert.Equal("galben", PlayerPrefs.GetString("color"));
        Assert.Equal(25f, Get<Slider>("SpeedSlider").value);
    }

    [Fact]
    public void BrowsingStopsAtCarOneAndAtTheLastCar()
    {
        FirstLaunchTo("garaj2");
        Do("click Left");
        Assert.Equal(1, Garaj.pozitieMasina);
        // Twelve Right taps from car 1 would pass position 13, but browsing stops at car 10.
        for (int i = 0; i < 12; i++) Do("click Right");
        Assert.Equal(10, Garaj.pozitieMasina);
        Assert.True(Garaj.car[10].gameObject.activeSelf);
    }

    [Fact]
    public void StatLabelsCopyTheirSliders()
    {
        FirstLaunchTo("garaj2");
        Do("slide SpeedSlider 40", "slide HandlingSlider 35", "slide BreakingSlider 8");
        Assert.Equal("40", TextOf("SpeedValue"));
        Assert.Equal("35", TextOf("HandlingValue"));
        Assert.Equal("8", TextOf("BreakingValue"));
    }

    [Fact]
    public void PickedColourAndRimAreSavedAndRaced()
    {
        FirstLaunchTo("garaj2");
        // Kept so the test can show that rim3 puts four new wheel objects in place of the old
        // ones, none reused.
        var oldWheels = Wheels(1);
        Do("click rosu", "click rim3", "wait 2");
        Assert.Equal(Color.red, BodyColor(1));
        Assert.Equal("rosu", PlayerPrefs.GetString("color1"));
        var wheels = Wheels(1);
        Assert.Equal(4, wheels.Length);
        Assert.DoesNotContain(wheels, w => oldWheels.Contains(w));

        // Play stores car, colour and rim in the prefs the race reads, and the race then builds
        // RaceCar1 in red with Rim3 at all four rim points.
        Do("click Play");
        Assert.Equal(1, PlayerPrefs.GetInt("car"));
        Assert.Equal("rosu", PlayerPrefs.GetString("color"));
        Assert.Equal(3, PlayerPrefs.GetInt("rim"));
        Do("click Hills", "wait 2");
        var car = Obj("CarHolder").transform.GetChild(0);
        Assert.Equal("RaceCar1", car.name);
        Assert.Equal(Color.red, car.GetComponentsInChildren<Renderer>().First(r => r.name == "Body").material.color);
        for (int i = 0; i < 4; i++) Assert.Equal("Rim3", Obj("RimPoint" + i).transform.GetChild(0).name);
    }

    [Fact]
    public void RimIsBoughtOnlyWithMoreCoinsThanItsPrice()
    {
        FirstLaunchTo("garaj2");
        // With the starting 1000 coins the rim is refused: the shop opens and nothing is spent.
        Do("click Buyrim5");
        Assert.Contains("Rim | purchase | bani insuficienti", Log);
        Assert.True(Obj("ShopPanel").activeSelf);
        Assert.Equal(1000m, Coins);

        // 1000 plus 1251 gives 2251 and the buy leaves 1, so the rim costs 2250; it is saved under
        // Car15, car 1 then rim 5.
        Unibiller.CreditBalance("Coin", 1251);
        Do("click CloseShop", "click Buyrim5");
        Assert.Equal(1m, Coins);
        Assert.Equal(1, PlayerPrefs.GetInt("Car15"));
        Assert.True(Tappable("rim5"));
        Assert.False(Obj("Buyrim5").activeSelf);
        Assert.False(Obj("ShopPanel").activeSelf);
    }

    [Fact]
    public void ColourAtExactlyItsPriceIsRefusedAndAboveItIsBought()
    {
        FirstLaunchTo("garaj2");
        // 1000 plus 1000 gives 2000 and the refused buy keeps it all; one more coin makes 2001 and
        // the buy leaves 1, so the colour costs 2000 and exactly that much is not enough.
        Unibiller.CreditBalance("Coin", 1000);
        Do("click Buyverde");
        Assert.Equal(2000m, Coins);
        Assert.Equal(0, PlayerPrefs.GetInt("Car1verde"));
        Assert.True(Obj("ShopPanel").activeSelf);

        Unibiller.CreditBalance("Coin", 1);
        Do("click Buyverde");
        Assert.Equal(1m, Coins);
        Assert.Equal(1, PlayerPrefs.GetInt("Car1verde"));
        Assert.True(Tappable("verde"));
        Assert.False(Get<ColorPurchase>("Buyverde").Lacat.activeSelf);
    }

    [Fact]
    public void GarageShopIsUnpaidButAdsAndPagesPay()
    {
        FirstLaunchTo("garaj2");
        Do("click OpenShop");
        Assert.Equal("$0.99", TextOf("Cash1"));
        Assert.Equal("1000", TextOf("Bani"));
        // Both are paid purchases that fail here, so the balance stays 1000, and Restore only
        // logs.
        Do("click CoinPack1", "click CoinDoubler");
        Assert.Contains("Purchase - Shop | 5000 Coins | Failed", Log);
        Assert.Contains("Purchase - Shop | Coin Doubler | Failed", Log);
        Do("click Restore");
        Assert.Contains("Transactions restored.", Log);
        Assert.Equal(1000m, Coins);

        // The ad adds 500; the two Facebook taps and one Twitter tap, each followed by wait 60,
        // add 2000 more, and the Bani label follows the balance.
        Do("click WatchAd");
        Assert.Equal(1500m, Coins);
        Do("click Facebook", "wait 60", "click Facebook", "wait 60", "click Twitter", "wait 60");
        Assert.Equal(3500m, Coins);
        Assert.Equal("3500", TextOf("Bani"));
    }
}
