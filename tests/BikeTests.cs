/*
 * Covers the bike shop. Browsing shows only the chosen bike with its sprites and price, owned
 * bikes offer play and save their colour, and buying compares the saved cash with the price. Bikes
 * 0 to 4 cost Free, $5000, $10,000, $20,000 and $50,000.
 */
using UnityEngine;
using Xunit;

public class BikeTests : ScreenTest
{
    [Fact]
    public void BrowsingShowsOnlyThatBikeWithItsSpritesPriceAndBuy()
    {
        Run("changeCarFtn 1");

        // Only the chosen index is active, and index 1 is blueCar in the host's order.
        Assert.Equal(new[] { false, true, false, false, false }, System.Array.ConvertAll(screen.cars, car => car.activeSelf));
        Assert.Same(screen.carSpecs[1], screen.specs.sprite);
        Assert.Same(screen.carImages[1], screen.carImage.sprite);
        Assert.Equal("$5000", screen.priceText.text);
        Assert.True(screen.buyBtn.activeSelf);
        Assert.False(screen.playBtn.activeSelf);
    }

    [Theory]
    [InlineData(0, "orangeCar", "Free", "orange")]
    [InlineData(1, "blueCar", "$5000", "blue")]
    [InlineData(2, "yellowCar", "$10,000", "yellow")]
    [InlineData(3, "whiteCar", "$20,000", "white")]
    [InlineData(4, "redCar", "$50,000", "red")]
    public void EachOwnedBikeShowsItsPriceAndPlayAndSavesItsColour(int bike, string name, string price, string colour)
    {
        // A bike counts as owned when its "<name>Purchased" pref holds the string "true".
        Run($"pref {name}Purchased true", $"changeCarFtn {bike}");

        Assert.Equal(price, screen.priceText.text);
        Assert.True(screen.playBtn.activeSelf);

        Run("playBtnFtn playBtn");

        Assert.Equal(colour, PlayerPrefs.GetString("selectedCar"));
    }

    [Fact]
    public void BuyingWithEnoughCashOwnsTheBikeAndCountsTheCashDownToCashLessPrice()
    {
        // Cash ends at 12345 − 5000 = 7345, reached within the second of frames that follows the
        // buy press.
        Run("pref cash 12345", "changeCarFtn 1", "buyFtn buyBtn");

        Assert.Equal("true", PlayerPrefs.GetString("blueCarPurchased"));
        Assert.True(screen.playBtn.activeSelf);
        Assert.False(screen.buyBtn.activeSelf);
        Assert.Equal(7345, PlayerPrefs.GetInt("cash"));
    }

    [Fact]
    public void TheCountDownFromAGapOverFiveThousandStopsExactlyAtCashLessPrice()
    {
        // The gap is 60003 − 50000 = 10003, over 5000. The trailing empty line adds another second
        // of frames before the check that cash stops exactly at that value.
        Run("pref cash 60003", "changeCarFtn 4", "buyFtn buyBtn", "");

        Assert.Equal(10003, PlayerPrefs.GetInt("cash"));
    }

    [Fact]
    public void BuyingWithTooLittleCashOpensThePanelAndChangesNothing()
    {
        // 4999 is one short of bike 1's $5000, so no purchase pref is written and the cash stays
        // as it was.
        Run("pref cash 4999", "changeCarFtn 1", "buyFtn buyBtn");

        Assert.True(screen.insufficientCashPanel.activeSelf);
        Assert.False(PlayerPrefs.HasKey("blueCarPurchased"));
        Assert.Equal(4999, PlayerPrefs.GetInt("cash"));
        Assert.True(screen.buyBtn.activeSelf);

        Run("closeInsufficientCashFtn");

        Assert.False(screen.insufficientCashPanel.activeSelf);
    }

    [Fact]
    public void ChoosingTheBikeHidesTheShopAndShowsTheModesAndTheWays()
    {
        Run("pref Mode endless");
        // Reopening makes the screen start with endless already saved; with endless as the mode,
        // choosing the bike also brings up the ways panel.
        Reopen();
        Run("playBtnFtn playBtn");

        Assert.Equal("orange", PlayerPrefs.GetString("selectedCar"));
        Assert.False(screen.carShopPanel.activeSelf);
        Assert.True(screen.gameModePanel.activeSelf);
        Assert.Contains("Ad: Heyzap and AdMob", log.ToString());
        Assert.True(screen.oneWayPanel.activeSelf);
        Assert.Equal("wayAnimationStart", screen.oneWayPanel.GetComponent<Animation>().playing);
    }
}
