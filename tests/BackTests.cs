/*
 * Checks back and Escape in order. Back first closes the topmost overlay, then steps from a list
 * to the modes and from the modes to the bikes. On the bike shop, back or Escape opens the quit
 * panel, which pauses time and mutes sound until it is closed.
 */
using UnityEngine;
using Xunit;

public class BackTests : ScreenTest
{
    [Fact]
    public void BackClosesTheInsufficientCashPanelThenTheBundleThenOpensAndClosesTheQuitPanel()
    {
        // Bike 1 costs $5000 and fresh prefs hold no cash, so the buy press opens the insufficient
        // cash panel on top of the open bundle.
        Run("changeCarFtn 1", "bundleOpenFtn", "buyFtn buyBtn", "backBtnFtn");

        Assert.False(screen.insufficientCashPanel.activeSelf);
        Assert.True(screen.bundlePanel.activeSelf);

        Run("backBtnFtn");

        Assert.False(screen.bundlePanel.activeSelf);
        Assert.False(screen.quitPanel.activeSelf);

        Run("escape");

        Assert.True(screen.quitPanel.activeSelf);
        // Time.timeScale 0 stops the host's clock, yet the next Escape still reaches Update and
        // closes the panel.
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(0, AudioListener.volume);
        Assert.Contains("Ad: large native", log.ToString());

        Run("escape");

        Assert.False(screen.quitPanel.activeSelf);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(1, AudioListener.volume);
    }

    [Fact]
    public void BackGoesFromAListToTheModesAndFromTheModesToTheBikes()
    {
        Run("playBtnFtn playBtn", "playBtnFtn playBtn", "backBtnFtn");

        Assert.True(screen.gameModePanel.activeSelf);
        Assert.False(screen.levelSelectionPanel.activeSelf);

        Run("backBtnFtn");

        Assert.True(screen.carShopPanel.activeSelf);
        Assert.False(screen.gameModePanel.activeSelf);
        Assert.Equal("Free", screen.priceText.text);
        Assert.True(screen.playBtn.activeSelf);
        Assert.False(screen.quitPanel.activeSelf);
    }

    [Fact]
    public void NoQuitClosesTheQuitPanelAndYesQuitQuits()
    {
        // On the bike shop with no overlay open, back opens the quit panel just as Escape does.
        Run("backBtnFtn", "NoQuit");

        Assert.False(screen.quitPanel.activeSelf);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(1, AudioListener.volume);

        Run("YesQuit");

        Assert.Contains("Quitting", log.ToString());
    }
}
