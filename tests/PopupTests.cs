/*
 * Plays the game's popups over several runs that share one data folder. Each Start is a fresh
 * process, so a later run sees what earlier runs saved: the stored version, the open level, the
 * wallet and the daily reward date. Packages takes the game to the package list and then runs the
 * test's own commands. After and Count cut the transcript at a command's echo line, which starts
 * with "> ".
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;
using Xunit;

public class PopupTests : GameRun
{
	/// <summary>
	/// Opens package 1 and level 1, lets the guide solve it for ten seconds, then goes back to the
	/// menu.
	/// </summary>
	private static readonly string[] clearFirstLevel = { "select 1", "select 1", "tap guide", "wait 10", "tap menu" };

	/// <summary>Past the first run, declines to continue and takes today's reward: the package list.</summary>
	private string Packages(params string[] _commands)
	{
		// The first run leaves level 1 open, so the second run must answer the continue question
		// with no before claiming the daily reward.
		Start("touch");
		return Start(new[] { "touch", "tap no", "tap check", "tap ok" }.Concat(_commands).ToArray());
	}

	/// <summary>The screen printed after the first such command.</summary>
	private static string After(string _output, string _command)
	{
		// The +1 skips the '>' of the echo. A command that never appears gives -1 + 1 = 0, so the
		// whole output is used.
		string t_rest = _output.Substring(_output.IndexOf("> " + _command + "\n") + 1);
		// Cuts at the next echoed command or keeps the rest. For example, "> tap x\nscreen\n> tap
		// y" gives " tap x\nscreen".
		return t_rest.Substring(0, t_rest.IndexOf("\n> ") < 0 ? t_rest.Length : t_rest.IndexOf("\n> "));
	}

	private static int Count(string _text, string _part)
	{
		// Counts non-overlapping occurrences: splitting "a,b,c" on "," gives 3 parts, so 2.
		return _text.Split(_part).Length - 1;
	}

	[Fact]
	public void ContinuePopupResumesOrDrops()
	{
		// The guide clears Aries 1 and next opens Aries 2, which is left in progress for the runs
		// below.
		Start("touch", "tap guide", "wait 10", "tap next");
		string t_yes = Start("touch", "tap yes");
		Assert.Contains("titleText \"ContinuePopup\"", After(t_yes, "touch"));
		Assert.Contains("levelText \"Aries 2\"", Last(t_yes));

		// Answering no drops the saved level, so the following start goes straight to the
		// packages.
		Assert.Contains("PackageScene", Last(Start("touch", "tap no")));
		string t_next = Start("touch");
		Assert.DoesNotContain("ContinuePopup", t_next);
		Assert.Contains("PackageScene", Last(t_next));
	}

	[Fact]
	public void ExitPopupQuitsOnYesOnly()
	{
		Assert.Contains("titleText \"ExitPopup\"", After(Packages("tap exit"), "tap exit"));
		// Packages has already declined the continue question, so this start's touch lands on the
		// package list directly.
		string t_no = Last(Start("touch", "tap exit", "tap no"));
		Assert.Contains("PackageScene", t_no);
		Assert.DoesNotContain("CommonPopup", t_no);

		string t_yes = Start("touch", "back", "tap yes", "wait 2");
		Assert.Contains("titleText \"ExitPopup\"", After(t_yes, "back"));
		// Yes quits before the game reads the next command, so that command's echo never appears.
		Assert.DoesNotContain("> wait 2", t_yes);
	}

	[Theory]
	[InlineData("feedback", "Feedback", "(mail composer opened)")]
	[InlineData("rate", "Rate", "(store page opened)")]
	[InlineData("no", null, null)]
	public void ClearThenMenuAsksToRateOnceADay(string _button, string _title, string _log)
	{
		// Each case clears level 1 and goes to the menu twice in one run. The rate question must
		// come only the first time, so its title is counted once.
		string t_output = Packages(clearFirstLevel.Concat(new[] { "tap " + _button, "tap yes" }).Concat(clearFirstLevel).ToArray());

		Assert.Contains("titleText \"RatePopup\"", After(t_output, "tap menu"));
		Assert.Equal(1, Count(t_output, "titleText \"RatePopup\""));
		if (_log != null)
		{
			Assert.Contains("titleText \"" + _title + "\"", After(t_output, "tap " + _button));
			// The host's log line comes right after the echo of the yes that confirms the popup.
			Assert.Contains("> tap yes\n" + _log, t_output);
		}
		Assert.Contains("PackageScene", Last(t_output));
	}

	[Fact]
	public void QuestPopupListsQuestsInOrder()
	{
		// Opening feedback from the settings finishes a quest before the quest list is opened.
		string t_quests = After(Packages("tap setting", "tap feedback", "tap close", "tap quest"), "tap quest");

		Assert.Equal(18, Count(t_quests, "QuestItem"));
		Assert.Equal(1, Count(t_quests, "<icn_trophy>"));
		// Only the quest finished by feedback carries the trophy; its icon line comes directly
		// before that quest's title.
		Assert.Contains("<icn_trophy>\n      titleText \"Thanks for", t_quests);
		// The titles are matched as printed, where a line break shows as a backslash and n. The
		// assertion holds when sorting the titles by position leaves them unchanged.
		string[] t_order = { "Welcome to", "Baa baa", "Are you\\ncomfortable", "Thanks for", "I love you" };
		Assert.Equal(t_order, t_order.OrderBy(t => t_quests.IndexOf(t)));
	}

	[Fact]
	public void StoreBuyingIsUnpaidAndVideoGivesAGuide()
	{
		// Select 1 buys a pack of five hints, which goes unpaid. Select 5 plays a video for a
		// guide. The last two selects open level 1 to show the wallet.
		string t_output = Packages("tap shop", "select 1", "select 5", "tap ok", "tap close", "select 1", "select 1");

		Assert.Equal(5, Count(After(t_output, "tap shop"), "StoreItem"));
		Assert.Contains("> select 1\n(store: hint5 not paid)", t_output);
		Assert.DoesNotContain("LOCKED", t_output);
		Assert.Contains("(video videoReward played)", t_output);
		Assert.Contains("titleText \"RewardGuidePopup\"", After(t_output, "select 5"));
		// The hint count is unchanged from the starting 3. Guides reach 5 from 3 at the start,
		// plus 1 from the daily reward and 1 from the video.
		Assert.Contains("hintCountText \"3\"", Last(t_output));
		Assert.Contains("guideCountText \"5\"", Last(t_output));
	}

	[Fact]
	public void SettingsSwitchControlsAndGiveEachQuestOnce()
	{
		string t_output = Packages("tap setting", "tap control", "tap control", "tap control", "tap feedback", "tap feedback",
									"tap rate", "tap rate", "tap close", "select 1", "select 1");

		// The mode alternates Swipe, Button, Swipe, Button over three taps, so play ends in Button
		// mode and shows the arrow buttons.
		Assert.Contains("controlTypeText \"Swipe\"", After(t_output, "tap setting"));
		Assert.Contains("controlTypeText \"Button\"", After(t_output, "tap control"));
		// Each second tap opens the composer or store page again, but the guide total checked
		// below counts each quest's reward once.
		Assert.Equal(2, Count(t_output, "(mail composer opened)"));
		Assert.Equal(2, Count(t_output, "(store page opened)"));
		// 3, one from the daily reward, one from each of the three setting quests.
		Assert.Contains("guideCountText \"7\"", Last(t_output));
		Assert.Contains("arrowButtons", Last(t_output));
	}

	[Fact]
	public void DailyRewardOncePerDayThenTheNextDay()
	{
		Start("touch");
		// Claiming the first day's reward gives a guide, which takes the count from 3 to 4.
		string t_first = Start("touch", "tap no", "tap check", "tap ok", "select 1", "select 1");
		Assert.Contains("titleText \"RewardGuidePopup\"", After(t_first, "tap check"));
		Assert.Contains("guideCountText \"4\"", Last(t_first));
		// The same day, a new start shows no daily popup.
		Assert.DoesNotContain("DailyPopup", Start("touch", "tap no"));

		string t_file = Path.Combine(dataDir, "prefs.json");
		// The game's own state is a JSON string stored under the "Game" key, so it is parsed,
		// changed and written back inside the prefs file.
		Dictionary<string, string> t_prefs = JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(t_file));
		JsonNode t_game = JsonNode.Parse(t_prefs["Game"]);
		// Moving the claim date into the past makes the next start offer the reward again.
		t_game["dailyItemDate"] = "2000-01-01";
		t_prefs["Game"] = t_game.ToJsonString();
		File.WriteAllText(t_file, JsonSerializer.Serialize(t_prefs));

		string t_next = Start("touch", "tap check", "tap ok", "select 1", "select 1");
		Assert.Contains("titleText \"RewardHintPopup\"", After(t_next, "tap check"));
		// The second day's reward is hints, which take the count from the starting 3 to 5.
		Assert.Contains("hintCountText \"5\"", Last(t_next));
	}

	[Fact]
	public void PauseRegistersTheReminderUnlessSwitchedOff()
	{
		// Pausing prints the reminder, resuming prints nothing, and after notifications are
		// switched off a second pause prints no reminder.
		string t_output = Packages("pause", "resume", "tap setting", "tap notification", "tap close", "pause");

		// The invariant culture keeps the expected date text independent of the test machine's
		// locale.
		string t_tomorrow = DateTime.Today.AddDays(1).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
		Assert.Matches("notification: .* at " + t_tomorrow + " 18:00", After(t_output, "pause"));
		Assert.DoesNotContain("notification:", After(t_output, "resume"));
		Assert.Contains("notificationText \"Off\"", After(t_output, "tap notification"));
		Assert.DoesNotContain("notification:", Last(t_output));
	}
}
