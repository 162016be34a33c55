/*
 * Checks starting a race. An owned track in a mode other than career loads "scene" with the plain
 * loading panel, career levels 7 and 8 load "scene 1", and a locked level or an unbought track
 * loads nothing. Loads counts the "Loading scene" lines in the log, which catches both missing and
 * repeated loads.
 */
using System.Text.RegularExpressions;
using Xunit;

public class RaceTests : ScreenTest
{
    int Loads() => Regex.Matches(log.ToString(), "Loading scene").Count;

    /// <summary>
    /// The fourth play press starts the race on chowk, the free track that is current by default.
    /// </summary>
    void StartEndlessRace() => Run("playBtnFtn playBtn", "ModeSelectedFtn endless", "playBtnFtn playBtn", "playBtnFtn playBtn");

    [Fact]
    public void AnotherModeOnAnOwnedTrackLoadsSceneWithThePlainLoadingPanel()
    {
        StartEndlessRace();

        Assert.Contains("Loading scene \"scene\"", log.ToString());
        Assert.True(screen.loadingBarPanel.activeSelf);
        Assert.False(screen.loadingBarCareerPanel.activeSelf);
    }

    [Fact]
    public void CareerLevelsSevenAndEightLoadSceneOne()
    {
        Run("pref level7Unlocked true", "playBtnFtn playBtn", "playBtnFtn playBtn", "levelSelection level7", "playBtnFtn playBtn");

        Assert.Contains("Loading scene \"scene 1\"", log.ToString());
    }

    [Fact]
    public void ALockedLevelAndAnUnownedTrackStartNoLoad()
    {
        Run("playBtnFtn playBtn", "playBtnFtn playBtn", "levelSelection level2", "playBtnFtn playBtn");

        Assert.Equal(0, Loads());

        Run("backBtnFtn", "ModeSelectedFtn endless", "playBtnFtn playBtn", "envSelection desert", "playBtnFtn playBtn");

        Assert.Equal(0, Loads());
        Assert.False(screen.loadingBarPanel.activeSelf);
    }

    [Fact]
    public void TheLoadingBarsAndBadgesFollowTheLoadAndAreFullFromPointEightNine()
    {
        StartEndlessRace();

        // One second of frames after the load started gives progress 1 × 0.45 = 0.45. Both bars
        // show that value, and the percent badges sit at fill × 570 and fill × 170.
        Assert.Equal(0.45, screen.LoadingBar.fillAmount, 2);
        Assert.Equal(screen.LoadingBar.fillAmount, screen.loadingBarCareer.fillAmount);
        Assert.Equal(screen.LoadingBar.fillAmount * 570, screen.percentBG.transform.localPosition.x, 2);
        Assert.Equal(screen.LoadingBar.fillAmount * 170, screen.careerpercentBG.transform.localPosition.x, 2);

        // After another second, progress reaches the 0.9 cap, above 0.89, so both bars show 1 and
        // the badges sit at 570 and 170.
        Run("");

        Assert.Equal(1, screen.LoadingBar.fillAmount);
        Assert.Equal(1, screen.loadingBarCareer.fillAmount);
        Assert.Equal(570, screen.percentBG.transform.localPosition.x);
        Assert.Equal(170, screen.careerpercentBG.transform.localPosition.x);
    }

    [Fact]
    public void ASecondPressAndEscapeAfterTheLoadStartedDoNothing()
    {
        StartEndlessRace();
        // Once loading has started, another play press starts no second load, and Escape opens no
        // quit panel; the track list stays shown.
        Run("playBtnFtn playBtn", "escape");

        Assert.Equal(1, Loads());
        Assert.False(screen.quitPanel.activeSelf);
        Assert.True(screen.envSelectionPanel.activeSelf);
    }
}
