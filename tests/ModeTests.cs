/*
 * Covers the mode panel reached by choosing the bike. The saved Mode differs from the button name
 * (career saves "Levels", time trail "timeTrail"), and the way buttons save "oneWay" or "twoWay".
 * Confirming opens the level list for career and the track list for the other modes, with the
 * first entry glowing. Mode and way glows have no script fields, so they are looked up by object
 * name.
 */
using UnityEngine;
using Xunit;

public class ModeTests : ScreenTest
{
    [Fact]
    public void ChoosingAModeSavesItMovesTheGlowAndShowsOrHidesTheWays()
    {
        Run("playBtnFtn playBtn", "ModeSelectedFtn endless");

        Assert.Equal("endless", PlayerPrefs.GetString("Mode"));
        Assert.True(Object("endless glow").activeSelf);
        Assert.False(Object("career glow").activeSelf);
        // Choosing a mode other than career plays the ways panel's start clip; the Animation
        // records the name of the last clip played.
        Assert.Equal("wayAnimationStart", screen.oneWayPanel.GetComponent<Animation>().playing);

        Run("ModeSelectedFtn time trail");

        Assert.Equal("timeTrail", PlayerPrefs.GetString("Mode"));
        Assert.True(Object("time trail glow").activeSelf);
        Assert.False(Object("endless glow").activeSelf);

        Run("ModeSelectedFtn career");

        Assert.Equal("Levels", PlayerPrefs.GetString("Mode"));
        Assert.True(Object("career glow").activeSelf);
        Assert.False(Object("time trail glow").activeSelf);
        // Career has no ways, so the ways panel is hidden again.
        Assert.False(screen.oneWayPanel.activeSelf);
    }

    [Fact]
    public void ChoosingAWaySavesItAndMovesTheGlow()
    {
        // "two Way" reaches the handler as one argument, because the host splits a line only at
        // its first space.
        Run("playBtnFtn playBtn", "ModeSelectedFtn endless", "waySelectedFtn two Way");

        Assert.Equal("twoWay", PlayerPrefs.GetString("Way"));
        Assert.True(Object("two Way glow").activeSelf);
        Assert.False(Object("One Way glow").activeSelf);

        Run("waySelectedFtn One Way");

        Assert.Equal("oneWay", PlayerPrefs.GetString("Way"));
        Assert.True(Object("One Way glow").activeSelf);
        Assert.False(Object("two Way glow").activeSelf);
    }

    [Fact]
    public void ConfirmingCareerOpensTheLevelList()
    {
        Run("playBtnFtn playBtn", "playBtnFtn playBtn");

        Assert.True(screen.levelSelectionPanel.activeSelf);
        Assert.False(screen.gameModePanel.activeSelf);
        Assert.True(screen.glowBarCareer[0].activeSelf);
        Assert.True(screen.playBtn.activeSelf);
    }

    [Fact]
    public void ConfirmingAnotherModeOpensTheTrackList()
    {
        Run("playBtnFtn playBtn", "ModeSelectedFtn time trail", "playBtnFtn playBtn");

        Assert.True(screen.envSelectionPanel.activeSelf);
        Assert.False(screen.levelSelectionPanel.activeSelf);
        Assert.True(screen.glowBarEnv[0].activeSelf);
        Assert.True(screen.playBtn.activeSelf);
    }

    [Fact]
    public void PlayAfterModeOpensTheListAtOnce()
    {
        // playAfterModeFtn replaces the second play press. With the default career mode, it opens
        // the level list and hides the ways panel.
        Run("playBtnFtn playBtn", "playAfterModeFtn");

        Assert.True(screen.levelSelectionPanel.activeSelf);
        Assert.False(screen.gameModePanel.activeSelf);
        Assert.False(screen.oneWayPanel.activeSelf);
    }
}
