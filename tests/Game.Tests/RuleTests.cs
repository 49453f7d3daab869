using System;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

/// <summary>The rules, branches and error paths the jobs rest on, each case played through the host.
/// Stage layouts (x right, y up, rows printed top first) are those of notes/REQUESTS.md "[from data]":
/// stage 3 "Plain" BBBBB/YYYYY/GGGGG/GGGGG/GGGGG, player green at 0,0, yellow ink at 2,2, blue ink at 2,0
/// (star mode: stars at 0,1 0,2 2,1); stage 61 "Tunnel" BBBBB/GGGBB/BBBBB/BBGGG/BBBBB, player green at 0,3,
/// tunnel pair at 2,3 and 2,1, blue ink at 4,1, green ink at 4,3.</summary>
public class RuleTests
{
	const string Start = "click Panel Title Portrait/Button Start\n";
	/// <summary>
	/// Three Nexts: from world 1 to world 4 (stages 61 to 80).
	/// </summary>
	const string ToWorld4 = "click Button Next\nclick Button Next\nclick Button Next\n";

	/// <summary>The board's colour rows (top first, joined by '/') printed in one command's output.</summary>
	static string Board(string block)
	{
		// Rows follow the "board:" line, each indented two spaces; the first word holds the
		// colours, e.g. "BBBBB".
		var lines = block.Split('\n').SkipWhile(l => !l.StartsWith("board:")).Skip(1).TakeWhile(l => l.StartsWith("  "));
		return string.Join("/", lines.Select(l => l.Trim().Split(' ')[0]));
	}

	/// <summary>The text a message file holds for an id (the file the language setting names).</summary>
	static string Message(string file, int id)
	{
		// The message files are copied to the test output under Resources/Message.
		string path = Path.Combine(AppContext.BaseDirectory, "Resources", "Message", file + ".msg.json");
		// The "data" array is indexed by message id.
		return (string)JObject.Parse(File.ReadAllText(path))["data"][id];
	}

	[Fact]
	public void Slide_StopsBeforeAnotherColourPassesStarsStopsAtAnInkAndFallsOffTheEdge()
	{
		// star mode, stage 3: up over the star at 0,1 onto the star at 0,2, stopped by the yellow row;
		// up again: the yellow tile is next, no move; right: stops before the yellow ink at 2,2 and jumps in;
		// left: slides over the new yellow region off the edge.
		var run = HostRun.Play(Start + "click Stage3\nswipe up\nswipe up\nswipe right\nswipe left",
			HostRun.SaveWith(2, starMode: true));
		// Output 2 is the stage click (1 is Start).
		string start = run.After(2), up = run.After(3), blocked = run.After(4), ink = run.After(5), fall = run.After(6);
		Assert.Contains("stage: 3 world=1", start);
		Assert.Contains("stars: 0", start);
		Assert.Contains("moves=1 hint=off color=GREEN pos=0,2 lose=0", up);
		Assert.Contains("stars: 2", up);
		Assert.Equal("BBBBB/YYYYY/GGGGG/GGGGG/GGGGG", Board(up));
		Assert.Contains("moves=1 hint=off color=GREEN pos=0,2 lose=0", blocked);
		Assert.Contains("moves=2 hint=off color=YELLOW pos=2,2 lose=0", ink);
		Assert.Contains("stars: 2", ink);
		Assert.Equal("BBBBB/YYYYY/YYYYY/YYYYY/YYYYY", Board(ink));
		// In star mode the tracked page begins /s/, and its number is the stage's minus one: stage
		// 3 gives 2.
		Assert.Contains("[Native] TrackPageView(\"/s/gameover/2\")", fall);
		Assert.Contains("moves=0 hint=off color=GREEN pos=0,0 lose=1", fall);
		Assert.Equal("BBBBB/YYYYY/GGGGG/GGGGG/GGGGG", Board(fall));
	}

	[Fact]
	public void FloodFill_ChangesOnlyTheConnectedRegionAndOneColourClearsWithItemsLeft()
	{
		// stage 61: right goes through the tunnel into the lower green region and jumps into the blue ink:
		// that region turns blue, the other green region (top) and the blue tiles stay;
		// up jumps into the green ink: the blue region turns green, the board is one colour while the
		// tunnels are still on it: the stage is cleared.
		var run = HostRun.Play(Start + ToWorld4 + "click Stage61\nswipe right\nswipe up", HostRun.SaveWith(60));
		// Output 5 is the stage click, after Start and three Nexts.
		string start = run.After(5), fill = run.After(6), clear = run.After(7);
		Assert.Equal("BBBBB/GGGBB/BBBBB/BBGGG/BBBBB", Board(start));
		Assert.Equal("BBBBB/GGGBB/BBBBB/BBBBB/BBBBB", Board(fill));
		Assert.Contains("color=BLUE pos=4,1", fill);
		Assert.Contains("game=PLAYER_WAIT", fill);
		Assert.Equal("GGGGG/GGGGG/GGGGG/GGGGG/GGGGG", Board(clear));
		Assert.Contains("game=CLEAR", clear);
		Assert.Contains("TUNNEL", clear.Split('\n').First(l => l.StartsWith("items:")));
		// Stage 61 is tracked as 60, under /n/ in normal mode.
		Assert.Contains("[Native] TrackPageView(\"/n/clear/60\")", clear);
		Assert.DoesNotContain("gameover", run.Output);
	}

	[Fact]
	public void ClearAndGameOver_PlayGoesOnWhileInksRemainAndTheLastInkMakingOneColourClears()
	{
		// stage 3: right uses the blue ink, two colours left but the yellow ink remains: play goes on;
		// up uses the last ink, two colours left: game over and the stage restarts;
		// up, right, down: the last ink makes the board one colour: a clear, not a game over.
		var run = HostRun.Play(Start + "click Stage3\nswipe right\nswipe up\nswipe up\nswipe right\nswipe down", HostRun.SaveWith(2));
		// Output 3 is the first swipe, 4 the second, 7 the last.
		string one = run.After(3), over = run.After(4), clear = run.After(7);
		Assert.Equal("BBBBB/YYYYY/BBBBB/BBBBB/BBBBB", Board(one));
		Assert.Contains("state: app=GAME game=PLAYER_WAIT", one);
		Assert.Contains("moves=1 hint=off color=BLUE pos=2,0 lose=0", one);
		Assert.DoesNotContain("gameover", one);
		Assert.Contains("[Native] TrackPageView(\"/n/gameover/2\")", over);
		Assert.Contains("moves=0 hint=off color=GREEN pos=0,0 lose=1", over);
		Assert.Equal("BBBBB/YYYYY/GGGGG/GGGGG/GGGGG", Board(over));
		Assert.Contains("state: app=GAME game=CLEAR", clear);
		Assert.Contains("[Native] TrackPageView(\"/n/clear/2\")", clear);
		Assert.DoesNotContain("gameover", clear);
		// moves counts from the restart; lose keeps the earlier game over.
		Assert.Contains("moves=3 hint=off color=BLUE pos=2,0 lose=1", clear);
		Assert.Equal("BBBBB/BBBBB/BBBBB/BBBBB/BBBBB", Board(clear));
	}

	[Fact]
	public void Tutorials_EachMessageOnceItsStageAndStepRememberedInTheSave()
	{
		// Without CHROMA_LANGUAGE the host shows the English texts.
		string a00 = Message("Game_en", (int)global::Message.Game_msg.TUTORIAL_A_00);
		string a01 = Message("Game_en", (int)global::Message.Game_msg.TUTORIAL_A_01);
		string a02 = Message("Game_en", (int)global::Message.Game_msg.TUTORIAL_A_02);
		string b00 = Message("Game_en", (int)global::Message.Game_msg.TUTORIAL_B_00);

		// the first boot closes only stage 1's first message
		var first = HostRun.Play(Start + "click Stage1\nclick Panel Dialog/Button OK");
		Assert.Contains("dialog: " + a00, first.After(2));
		// Only key 0 is stored.
		Assert.Contains("\\\"tutorials\\\":{\\\"0\\\":true}", first.Prefs);

		// the next boot: not the seen one, the unseen ones after the first move, then stage 2's own
		var second = HostRun.Play(Start + "click Stage1\nswipe right\nclick Panel Dialog/Button OK\nclick Panel Dialog/Button OK\nswipe up\nclick Button Next Icon", first.SaveDir);
		Assert.DoesNotContain("dialog:", second.After(2));
		Assert.Contains("game=PLAYER_WAIT", second.After(2));
		Assert.Contains("dialog: " + a01, second.After(3));
		Assert.Contains("dialog: " + a02, second.After(4));
		Assert.Contains("game=CLEAR", second.After(6));
		Assert.Contains("stage: 2 world=1", second.After(7));
		Assert.Contains("dialog: " + b00, second.After(7));
		Assert.Contains("\\\"tutorials\\\":{\\\"0\\\":true,\\\"1\\\":true,\\\"2\\\":true", second.Prefs);

		// a stage without a tutorial, and stage 1 in star mode, show none though none was seen
		var other = HostRun.Play(Start + "click Stage3", HostRun.SaveWith(2, tutorialsSeen: false));
		Assert.DoesNotContain("dialog:", other.After(2));
		Assert.Contains("game=PLAYER_WAIT", other.After(2));
		var star = HostRun.Play(Start + "click Stage1", HostRun.SaveWith(2, tutorialsSeen: false, starMode: true));
		Assert.DoesNotContain("dialog:", star.After(2));
		Assert.Contains("stage: 1 world=1", star.After(2));
	}

	[Fact]
	public void RewardDialog_OnlyOnTheBootThatMeetsTheIntervalAndOncePerBoot()
	{
		string text = Message("Game_en", (int)global::Message.Game_msg.HINT_INSTALL);
		// playCount 3, so the first run below is boot 4. All three runs share this folder and must
		// run in order.
		string save = HostRun.SaveWith(0, playCount: 3);

		// boot 4 of an interval of 5: Start goes straight to stage select
		var fourth = HostRun.Play(Start, save);
		Assert.DoesNotContain("dialog:", fourth.Output);
		Assert.Contains("app=STAGESELECT", fourth.After(1));

		// boot 5: the dialog first; OK leads on; back on the title, Start does not ask again
		var fifth = HostRun.Play(Start + "click Panel Dialog/Button OK\nclick Panel Stage Select Portrait/StageGroup/Button Close\n" + Start, save);
		Assert.Contains("dialog: " + text, fifth.After(1));
		Assert.Contains("app=MENU", fifth.After(1));
		Assert.Contains("app=STAGESELECT", fifth.After(2));
		Assert.Contains("app=MENU", fifth.After(3));
		Assert.DoesNotContain("dialog:", fifth.After(4));
		Assert.Contains("app=STAGESELECT", fifth.After(4));
		// The fifth run wrote its count.
		Assert.Contains("\\\"m_PlayCount\\\":5", fifth.Prefs);

		// boot 6: none again
		var sixth = HostRun.Play(Start, save);
		Assert.DoesNotContain("dialog:", sixth.Output);
	}

	[Fact]
	public void SaveVersion_AnotherCustomVersionDropsOnlyTheCustomDataAndTheNextSaveSticks()
	{
		// custom data of another version: 20 stages cleared, 2 hints; system data: BGM off, a ranking name
		string save = HostRun.SaveWith(20, customVersion: "SaveData_9998", playCount: 7,
			systemFields: ",\"m_BGMEnabled\":false,\"m_SEEnabled\":false,\"m_UserName\":\"abc1\",\"m_RegisterFlag\":true");
		var dropped = HostRun.Play(Start + "click Stage2\nclick Stage1\nclick Panel Dialog/Button OK", save);
		// 5 is the hint count that dropped custom data gives; the save held 2.
		Assert.Contains("hints: 5", dropped.After(0));
		// Stage 2 is locked again, though 20 stages were cleared.
		Assert.Contains("is not enabled", dropped.After(2));
		Assert.Contains("dialog: ", dropped.After(3));
		// The BGM and SE settings of the system data survive.
		Assert.DoesNotContain("[Sound]", dropped.Output);
		Assert.Contains("\\\"m_PlayCount\\\":8", dropped.Prefs);
		Assert.Contains("\\\"m_UserName\\\":\\\"abc1\\\"", dropped.Prefs);
		Assert.Contains("\\\"m_CustomSaveDataVersion\\\":\\\"SaveData_9999\\\"", dropped.Prefs);

		// the game's own save of this version is read back on the next boot: the seen tutorial stays seen
		var next = HostRun.Play(Start + "click Stage1", save);
		Assert.Contains("hints: 5", next.After(0));
		Assert.DoesNotContain("dialog:", next.After(2));
		Assert.Contains("game=PLAYER_WAIT", next.After(2));
		Assert.DoesNotContain("[Sound]", next.Output);

		// custom data of this version that cannot be read is dropped the same way; the system data stays
		string broken = HostRun.SaveWith(20, playCount: 7, systemFields: ",\"m_BGMEnabled\":false,\"m_SEEnabled\":false",
			customText: "{\"stageCleared\":{\"101\":1,");
		var unreadable = HostRun.Play(Start + "click Stage2", broken);
		Assert.Contains("hints: 5", unreadable.After(0));
		Assert.Contains("is not enabled", unreadable.After(2));
		Assert.DoesNotContain("[Sound]", unreadable.Output);
		Assert.Contains("\\\"m_PlayCount\\\":8", unreadable.Prefs);
	}

	[Fact]
	public void Messages_TheSameIdGivesTheTextOfTheLanguagesFile()
	{
		const string commands = "click Panel Title Portrait/Button Achievement\n" + Start + "click Stage1";
		int title = (int)global::Message.Common_msg.ACHIEVEMENT_TITLE, body = (int)global::Message.Common_msg.ACHIEVEMENT_MESSAGE;
		int button = (int)global::Message.Common_msg.ACHIEVEMENT_BUTTONCAPTION, tutorial = (int)global::Message.Game_msg.TUTORIAL_A_00;
		// For each language: its CHROMA_LANGUAGE name, its file suffix, and a word its tutorial
		// text must hold, so the two files cannot both be one language.
		foreach (var (language, suffix, word) in new[] { ("Japanese", "ja", "スワイプ"), ("English", "en", "Swipe") })
		{
			var run = HostRun.Play(commands, null, "CHROMA_LANGUAGE", language);
			string common = "[Native] ShowMessage(\"" + Message("Common_" + suffix, title) + "\", \"" + Message("Common_" + suffix, body)
				+ "\", \"" + Message("Common_" + suffix, button) + "\")";
			Assert.Contains(common, run.After(1));
			string text = Message("Game_" + suffix, tutorial);
			Assert.Contains(word, text);
			// The trailing \n shows the dialog line ends with the text.
			Assert.Contains("dialog: " + text + "\n", run.After(3));
		}
		Assert.NotEqual(Message("Common_ja", title), Message("Common_en", title));
		Assert.NotEqual(Message("Game_ja", tutorial), Message("Game_en", tutorial));
	}
}
