/*
 * Covers how the game starts: the logo leading to the title, the consent dialog shown under an EU
 * locale, and the later starts that reach the package and level lists. Runs within one test share
 * a data folder, so each one depends on what the runs before it saved.
 */
using System.Text.RegularExpressions;
using Xunit;

public class StartTests : GameRun
{
    [Fact]
    public void LogoLoadsTheTitleWithItsPromptPulsing()
    {
        // With no touch, the transcript ends on the title. Its prompt prints a scale with two
        // decimals, such as x1.05, which the pattern accepts.
        string t_output = Start("wait 0.3");

        Assert.DoesNotContain("consent", t_output);
        Assert.Contains("MainScene", Last(t_output));
        Assert.Matches("touchScreen \"\" x1\\.\\d\\d", Last(t_output));
    }

    [Fact]
    public void AnEuDeviceAsksForConsentFirstUntilAgreed()
    {
        // The German locale puts the device in the EU. Disagreeing still moves on to the title.
        string t_output = StartIn("de_DE.UTF-8", "tap disagree");
        string t_before = t_output.Substring(0, t_output.IndexOf("> tap"));

        Assert.Contains("consent dialog", t_before);
        Assert.DoesNotContain("MainScene", t_before);
        Assert.Contains("MainScene", Last(t_output));

        t_output = StartIn("de_DE.UTF-8", "tap agree");
        Assert.Contains("consent dialog", t_output);
        Assert.Contains("MainScene", Last(t_output));

        // Once consent has been agreed, a start in the same folder skips the dialog.
        Assert.DoesNotContain("consent dialog", StartIn("de_DE.UTF-8"));
    }

    /// <summary>
    /// The first run's touch stores the version, so the next start's touch opens the package list
    /// (after the continue question, as the first run left level 1 open).
    /// </summary>
    [Fact]
    public void LaterStartsOpenThePackageListWithStarsAndLocks()
    {
        // The first run's touch goes straight into play.
        Assert.Contains("PlayScene", Last(Start("touch")));

        string t_packages = Last(Start("touch", "tap no", "tap check", "tap ok", "select 2"));
        Assert.Contains("PackageScene", t_packages);
        // All 8 packages show 0 of 60 stars, and all but the first are locked. Select 2 picks a
        // locked package, so the list stays on screen.
        Assert.Equal(8, Regex.Matches(t_packages, "starCount \"0 / 60\"").Count);
        Assert.Equal(7, Regex.Matches(t_packages, "lockObjs").Count);
        Assert.DoesNotContain("[2]", t_packages);

        string t_levels = Last(Start("touch", "select 1"));
        Assert.Contains("stageTileText \"Aries\"", t_levels);
        // All 20 levels show a best of 0, and every level but the first carries a lock. With
        // nothing played, no stars show.
        Assert.Equal(20, Regex.Matches(t_levels, "bestMoveText \"0\"").Count);
        Assert.Equal(19, Regex.Matches(t_levels, "lockObjs\\[1\\]").Count);
        Assert.DoesNotContain("starObjs", t_levels);
        Assert.DoesNotContain("[2]", t_levels);
    }

    [Fact]
    public void TheLevelListsBackButtonAndBackKeyReturnToThePackages()
    {
        Start("touch");
        Start("touch", "tap no", "tap check", "tap ok");

        // Both the on-screen back button and the device's back key must lead back to the package
        // list.
        Assert.Contains("PackageScene", Last(Start("touch", "select 1", "tap back")));
        Assert.Contains("PackageScene", Last(Start("touch", "select 1", "back")));
    }
}
