/*
 * Checks the small menu buttons. Music flips between its two sprites and between full and zero
 * volume. The bundle panel replaces the insufficient cash panel. Share, more games and home each
 * print what the share sheet, the store link and the main menu load would do.
 */
using UnityEngine;
using Xunit;

public class MenuTests : ScreenTest
{
    [Fact]
    public void MusicTogglesTheButtonSpriteAndTheVolume()
    {
        Run("music");

        Assert.Same(screen.musicprite[1], screen.musicbtn.sprite);
        Assert.Equal(0, AudioListener.volume);

        Run("music");

        Assert.Same(screen.musicprite[0], screen.musicbtn.sprite);
        Assert.Equal(1, AudioListener.volume);
    }

    [Fact]
    public void TheBundleOpensClosingTheInsufficientCashPanelAndCloses()
    {
        // Buying bike 1 with no cash opens the insufficient cash panel, which opening the bundle
        // has to close.
        Run("changeCarFtn 1", "buyFtn buyBtn", "bundleOpenFtn");

        Assert.True(screen.bundlePanel.activeSelf);
        Assert.False(screen.insufficientCashPanel.activeSelf);

        Run("bundleCloseFtn");

        Assert.False(screen.bundlePanel.activeSelf);
    }

    [Fact]
    public void ShareMoreGamesAndHomeReachTheShareSheetTheStoreAndTheMainMenu()
    {
        Run("shareFtn", "moreFtn", "homeFtn");

        Assert.Contains("Share: ", log.ToString());
        Assert.Contains("Opening https://play.google.com/store/apps/developer", log.ToString());
        Assert.Contains("Loading level \"MainMenu 4\"", log.ToString());
    }
}
