using UnityEngine;
using Xunit;

public class OpenScreenTests : ScreenTest
{
    [Fact]
    public void OpeningOnEmptyPrefsWritesTheDefaultsAndOwnsTheFirstBike()
    {
        Assert.Equal("Levels", PlayerPrefs.GetString("Mode"));
        Assert.Equal("oneWay", PlayerPrefs.GetString("Way"));
        Assert.Equal(1, PlayerPrefs.GetInt("levels"));
        Assert.Equal(0, PlayerPrefs.GetInt("tracks"));
        Assert.Equal("true", PlayerPrefs.GetString("orangeCarPurchased"));
        Assert.True(screen.playBtn.activeSelf);
        Assert.False(screen.buyBtn.activeSelf);
        Assert.Equal("Free", screen.priceText.text);
        Assert.Contains("Ad: interstitial", log.ToString());
    }
}
