/*
 * Covers the career level list and the endless track list. Choosing an entry saves its number,
 * moves the glow, swaps the sprites or price, and shows play, buy or lock depending on the saved
 * unlock or purchase. Art and Preference read a track button's Image sprite and its
 * trackPreference, to check which art checkTexture chose.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ListTests : ScreenTest
{
    Sprite Art(string track) => Object(track).GetComponent<Image>().sprite;
    trackPreference Preference(string track) => Object(track).GetComponent<trackPreference>();

    /// <summary>
    /// Choosing the bike, then endless, then confirming lands on the track list.
    /// </summary>
    void OpenTrackList() => Run("playBtnFtn playBtn", "ModeSelectedFtn endless", "playBtnFtn playBtn");

    [Fact]
    public void ChoosingALevelSavesItWithItsGlowNameAndLockOrPlay()
    {
        // Level 2 has no "level2Unlocked" pref yet, so lock shows instead of play. levels holds
        // the 1-based number 2, while the glow and sprite arrays use index 1.
        Run("playBtnFtn playBtn", "playBtnFtn playBtn", "levelSelection level2");

        Assert.Equal(2, PlayerPrefs.GetInt("levels"));
        Assert.True(screen.lockBtn.activeSelf);
        Assert.False(screen.playBtn.activeSelf);
        Assert.True(screen.glowBarCareer[1].activeSelf);
        Assert.False(screen.glowBarCareer[0].activeSelf);
        Assert.Same(screen.levelNames[1], screen.levelName.sprite);
        Assert.Same(screen.levelDescription[1], screen.levelDescrip.sprite);

        Run("pref level2Unlocked true", "levelSelection level2");

        Assert.True(screen.playBtn.activeSelf);
        Assert.False(screen.lockBtn.activeSelf);
    }

    [Fact]
    public void ChoosingATrackSavesItWithItsPriceGlowAndBuyOrPlay()
    {
        OpenTrackList();
        Run("envSelection desert");

        // tracks is 0 for chowk, 1 for desert and 2 for hill; desert costs $10,000 and hill
        // $15,000.
        Assert.Equal(1, PlayerPrefs.GetInt("tracks"));
        Assert.Equal("$10,000", screen.priceText.text);
        Assert.True(screen.buyBtn.activeSelf);
        Assert.True(screen.glowBarEnv[1].activeSelf);
        Assert.False(screen.glowBarEnv[0].activeSelf);

        Run("pref hillPurchased true", "envSelection hill");

        Assert.Equal(2, PlayerPrefs.GetInt("tracks"));
        Assert.Equal("$15,000", screen.priceText.text);
        Assert.True(screen.playBtn.activeSelf);
        Assert.False(screen.buyBtn.activeSelf);
    }

    [Fact]
    public void BuyingATrackOwnsItMakesItCurrentAndRechecksBothTracksArt()
    {
        OpenTrackList();
        // Cash ends at 20000 − 15000 = 5000. Desert stays unbought, so after the recheck its art
        // has to remain the locked sprite.
        Run("pref cash 20000", "envSelection hill", "buyFtn buyBtn");

        Assert.Equal("true", PlayerPrefs.GetString("hillPurchased"));
        Assert.Equal(2, PlayerPrefs.GetInt("tracks"));
        Assert.True(screen.playBtn.activeSelf);
        Assert.Same(Preference("hill").unlockedSprite, Art("hill"));
        Assert.Same(Preference("desert").lockedSprite, Art("desert"));
        Assert.Equal(5000, PlayerPrefs.GetInt("cash"));
    }

    [Fact]
    public void ATrackUnlockedByAVideoShowsPlayAndItsArt()
    {
        OpenTrackList();
        // The purchase pref is set by hand first, and resetTrackAfterVideo then has to show play,
        // hide buy and lock, and switch desert to its unlocked art.
        Run("envSelection desert", "pref desertPurchased true", "resetTrackAfterVideo desert");

        Assert.True(screen.playBtn.activeSelf);
        Assert.False(screen.buyBtn.activeSelf);
        Assert.False(screen.lockBtn.activeSelf);
        Assert.Same(Preference("desert").unlockedSprite, Art("desert"));
    }
}
