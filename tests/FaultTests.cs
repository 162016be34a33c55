/*
 * Checks three paths end to end. On fresh prefs, career level 1 loads the race scene. Choosing the
 * free chowk track after desert makes chowk current again. A track bought after going back and
 * reopening the list is saved under the track's own name, not under the name of the selected
 * button.
 */
using UnityEngine;
using Xunit;

/// <summary>The three faults that stopped career level 1, the free track and buying a track from the list.</summary>
public class FaultTests : ScreenTest
{
    [Fact]
    public void CareerLevelOneStartsOnAFreshInstall()
    {
        Run("playBtnFtn playBtn", "playBtnFtn playBtn", "levelSelection level1", "playBtnFtn playBtn");

        Assert.Contains("Loading scene \"scene\"", log.ToString());
        Assert.True(screen.loadingBarCareerPanel.activeSelf);
    }

    [Fact]
    public void ChoosingTheFreeTrackAgainMakesItCurrent()
    {
        Run("playBtnFtn playBtn", "ModeSelectedFtn endless", "playBtnFtn playBtn", "envSelection desert", "envSelection chowk");

        Assert.Equal(0, PlayerPrefs.GetInt("tracks"));
        Assert.True(screen.glowBarEnv[0].activeSelf);
    }

    [Fact]
    public void ATrackBoughtFromTheListThePlayButtonOpenedIsSavedUnderItsOwnName()
    {
        // Back and play again reopen the track list with desert still chosen. The buy press
        // selects buyBtn, yet the purchase goes to desert: 30000 − 10000 = 20000.
        Run("pref cash 30000", "playBtnFtn playBtn", "ModeSelectedFtn endless", "playBtnFtn playBtn",
            "envSelection desert", "backBtnFtn", "playBtnFtn playBtn", "buyFtn buyBtn");

        Assert.Equal("true", PlayerPrefs.GetString("desertPurchased"));
        Assert.False(PlayerPrefs.HasKey("playBtnPurchased"));
        Assert.Equal(20000, PlayerPrefs.GetInt("cash"));
        Assert.True(screen.playBtn.activeSelf);
    }
}
