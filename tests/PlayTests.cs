using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.RegularExpressions;
using Xunit;

public class PlayTests : GameRun
{
    private static readonly JsonElement packages = JsonDocument.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", "Data", "packages.json"))).RootElement;

    private static string Hint(int _package, int _level)
    {
        return packages[_package].GetProperty("levels")[_level].GetProperty("hint").GetString();
    }

    /// <summary>The moves of a hint as swipes, e.g. "UR" gives swipe up, swipe right.</summary>
    private static IEnumerable<string> Swipes(string _moves)
    {
        return _moves.Select(m => "swipe " + new[] { "up", "right", "down", "left" }["URDL".IndexOf(m)]);
    }

    private static string Board(string _screen)
    {
        return string.Join("\n", _screen.Split('\n').Where(l => l.StartsWith("|") || l.StartsWith("block")));
    }

    [Fact]
    public void FirstRunPlaysLevelOneAndItsClearIsRecorded()
    {
        string t_clear = Last(Start(new[] { "touch" }.Concat(Swipes(Hint(0, 0))).ToArray()));
        Assert.Contains("titleText \"Aries 1 Clear!\"", t_clear);
        Assert.Contains("Welcome to", t_clear);
        Assert.Contains("\"Wallet_coin\":\"10\"", File.ReadAllText(Path.Combine(dataDir, "prefs.json")));

        string t_levels = Last(Start("touch", "tap no", "tap check", "tap ok", "select 1"));
        Assert.Equal(3, Regex.Matches(t_levels, "starObjs").Count);
        Assert.Contains("bestMoveText \"" + Hint(0, 0).Length + "\"", t_levels);
        Assert.Contains("LevelItem [2]", t_levels);
    }

    /// <summary>
    /// On level 1 (block standing at the bottom, goal to its right, two rows above) a right roll
    /// leaves the lying block half over the edge, and two up rolls stand it beyond the top row.
    /// </summary>
    [Fact]
    public void RollingOffTheEdgeStartsTheLevelAgain()
    {
        string t_output = Start("touch", "swipe right", "swipe up", "swipe up");
        string[] t_screens = t_output.Split("----");
        string t_start = Board(t_screens[2]);

        Assert.Contains("moveText \"0\"", t_screens[3]);
        Assert.Equal(t_start, Board(t_screens[3]));
        Assert.Contains("moveText \"1\"", t_screens[4]);
        Assert.Contains("moveText \"0\"", t_screens[5]);
        Assert.Equal(t_start, Board(t_screens[5]));
    }

    /// <summary>
    /// Level 1 takes 3 moves by design; each up-down pair adds two moves and changes nothing.
    /// </summary>
    [Fact]
    public void StarsFollowTheMovesAndTheBestIsKept()
    {
        List<string> t_commands = new List<string> { "touch" };
        foreach (string t_extra in new[] { "UDUD", "UD", "", "UDUD" })
        {
            t_commands.AddRange(Swipes(t_extra + Hint(0, 0)));
            t_commands.Add("tap retry");
        }
        string[] t_clears = Start(t_commands.ToArray()).Split("> tap retry");

        int[] t_stars = t_clears.Take(4).Select(c => Regex.Matches(Last(c), "starObjs").Count).ToArray();
        Assert.Equal(new[] { 1, 2, 3, 3 }, t_stars);
        Assert.Contains("7 moves (best 7)", t_clears[0]);
        Assert.Contains("5 moves (best 5)", t_clears[1]);
        Assert.Contains("7 moves (best 3)", t_clears[3]);
    }

    /// <summary>
    /// Plays Aries 1 to 10 by their hints. On the way: Aries 3's soft switch is stood on, left and
    /// stood on again; Aries 4's teleport, 7's hard switch, 9's walker and 10's size change are
    /// reached by the hint; on Aries 6 the block first stands on a weak tile.
    /// </summary>
    [Fact]
    public void SpecialTilesDoWhatTheySay()
    {
        string[] t_parts = { "URD next", "RRURD next", "LL", "RL", "RL", "RDL next", "RUR", "RDL next", "URRDLUR next",
                             "RDL", "ULDRUUL next", "LDR", "U", "RRD next", "DLLDRUR next", "RULDRU", "LL next", "DLDLUR" };
        List<string> t_commands = new List<string> { "touch" };
        int[] t_at = new int[t_parts.Length];
        for (int i = 0; i < t_parts.Length; ++i)
        {
            t_commands.AddRange(Swipes(t_parts[i].Split(' ')[0]));
            t_at[i] = t_commands.Count + 1;
            if (t_parts[i].EndsWith("next"))
            {
                t_commands.Add("tap next");
            }
        }
        string[] t_screens = Start(t_commands.ToArray()).Split("----");
        Func<int, string> t_board = i => Board(t_screens[t_at[i]]);

        // Aries 3: standing on the soft switch shows its hidden tile, standing on it again hides it.
        Assert.Contains("+", t_board(2));
        Assert.DoesNotContain("+", t_board(3));
        Assert.Contains("+", t_board(4));
        // Aries 4: the teleport sends the block to its target.
        Assert.Contains("|.#..   |", t_board(6));
        // Aries 6: standing on a weak tile breaks it and starts the level again.
        Assert.Contains("moveText \"0\"", t_screens[t_at[9]]);
        Assert.Equal(Board(t_screens[t_at[8] + 1]), t_board(9));
        // Aries 7: standing on the hard switch shows its hidden tiles.
        Assert.Contains("++", t_board(11));
        Assert.Contains("H", t_board(12));
        // Aries 9: the moving walker carries the block one tile on; Aries 10: the size change.
        Assert.Contains("|G.m# ..|", t_board(15));
        Assert.Contains("block: SHORT", t_board(17));
    }

    [Fact]
    public void GuideSpendsOneAndSolvesTheLevelByItself()
    {
        List<string> t_commands = new List<string> { "touch" };
        for (int i = 0; i < 4; ++i)
        {
            t_commands.AddRange(new[] { "tap guide", "wait 5", "tap retry" });
        }
        t_commands.Add("tap guide");
        string[] t_guides = Start(t_commands.ToArray()).Split("> tap retry");

        Assert.Contains("Aries 1 Clear!", t_guides[0]);
        Assert.Contains("It's easy, right?", t_guides[0]);
        Assert.DoesNotContain("It's easy, right?", t_guides[1]);
        Assert.Contains("guideCountText \"3\"", Last(t_guides[0].Substring(0, t_guides[0].IndexOf("ClearPopup"))));
        Assert.Contains("guideCountText \"2\"", t_guides[1]);
        Assert.Contains("StorePopup", Last(t_guides[4]));
    }

    [Fact]
    public void HintSpendsOneAndShowsTheMoves()
    {
        string t_last = Last(Start("touch", "tap hint"));

        Assert.Contains("hintText \"" + Hint(0, 0) + "\"", t_last);
        Assert.Contains("hintCountText \"2\"", t_last);
    }

    [Fact]
    public void EveryLevelsHintClearsItAndEachLastLevelOpensTheNextPackage()
    {
        List<string> t_commands = new List<string> { "touch" };
        for (int i = 0; i < packages.GetArrayLength(); ++i)
        {
            for (int j = 0; j < 20; ++j)
            {
                t_commands.AddRange(Swipes(Hint(i, j)));
                t_commands.Add("tap next");
            }
        }
        string t_output = Start(t_commands.ToArray());

        for (int i = 0; i < packages.GetArrayLength(); ++i)
        {
            for (int j = 0; j < 20; ++j)
            {
                Assert.Contains("\"" + packages[i].GetProperty("display").GetString() + " " + (j + 1) + " Clear!\"", t_output);
            }
        }
        Assert.Contains("Guardian of the", t_output);
        Assert.Equal(8, Regex.Matches(Last(t_output), "starCount \"60 / 60\"").Count);
        Assert.DoesNotContain("lockObjs", Last(t_output));
    }
}
