/*
 * Checks what opening the screen does with the saved prefs. Empty prefs get the defaults Levels,
 * oneWay, level 1 and track 0, and the orange bike becomes owned. Saved values bring back the
 * bike, way, mode, level and track glows. The cash label shows the saved cash with thousands
 * separators.
 */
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

    [Fact]
    public void ReopeningRestoresTheSavedBikeWayModeLevelAndTrack()
    {
        Run("pref Mode endless", "pref Way twoWay", "pref levels 3", "pref tracks 2", "pref hillPurchased true");
        // counter is static on the script and set here by hand; the reopened screen is expected to
        // show bike 2.
        carSelectionScript.counter = 2;
        // The prefs written above survive the reopen, so Awake reads them.
        Reopen();

        Assert.Equal(new[] { false, false, true, false, false }, System.Array.ConvertAll(screen.cars, car => car.activeSelf));
        Assert.Same(screen.carSpecs[2], screen.specs.sprite);
        Assert.True(Object("two Way glow").activeSelf);
        Assert.False(Object("One Way glow").activeSelf);
        Assert.True(Object("endless glow").activeSelf);
        Assert.False(Object("career glow").activeSelf);
        Assert.Same(screen.levelNames[2], screen.levelName.sprite);
        Assert.Same(screen.levelDescription[2], screen.levelDescrip.sprite);
        Assert.True(screen.glowBarCareer[2].activeSelf);
        Assert.Equal(new[] { false, false, true }, System.Array.ConvertAll(screen.glowBarEnv, glow => glow.activeSelf));
    }

    [Fact]
    public void TheCashLabelShowsTheSavedCashWithThousandsSeparators()
    {
        // No handler runs for a pref line, so the label is updated during the frames that follow,
        // not only at start.
        Run("pref cash 12345");

        Assert.Equal("$12,345", screen.cashText.text);
    }
}
