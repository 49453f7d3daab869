/*
 * Each test runs the built host through HostRun.Play. A run takes a script of commands, often
 * opening with Title, and may also take a save folder made by HostRun.SaveWith and environment
 * pairs that set the network, the ads status, the installed apps or the API URL. The output is
 * split at each echoed "> " prompt, so After(0) is the boot and After(n) is the output of the n-th
 * script line. prefs.json is read back for saved values. Every Play starts a fresh process, so
 * state carries over only when a later run gets the earlier SaveDir, and some tests answer the
 * game's web requests with FakeApi.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Xunit;

/// <summary>One short test a job of the game (shared/JOBS.md), each played through the host as a player would.</summary>
public class JobTests
{
	/// <summary>
	/// Presses the title's Start button. Placed first in a script it is command 1, so the script's
	/// own lines start at After(2).
	/// </summary>
	const string Title = "click Panel Title Portrait/Button Start\n";

	[Fact]
	public void Boot_CountsTheBootAndOpensTheTitle()
	{
		// On a fresh save the tree command is command 1, so After(1) holds its output and After(0)
		// the boot.
		var first = HostRun.Play("tree Panel Title Portrait/Player");
		first.Has("[Sound] BGM TITLE");
		Assert.Contains("state: app=MENU", first.After(0));
		Assert.Contains("tree: Player pos=0.0,100.0,0.0 rot=0.0 [PlayerUI, playing title]", first.After(1));
		// prefs.json maps keys to JSON text stored as strings, which is why the saved fields
		// appear with escaped quotes.
		Assert.Contains("\\\"m_PlayCount\\\":1", first.Prefs);
		// Booting again on the same folder raises the play count from 1 to 2.
		var second = HostRun.Play("show", first.SaveDir);
		Assert.Contains("\\\"m_PlayCount\\\":2", second.Prefs);
		// the interstitial check answered by an error page, not JSON: the boot still reaches the title
		using (var api = new FakeApi((path, form) => "<html><body>Service Unavailable</body></html>"))
			Assert.Contains("state: app=MENU", HostRun.Play("show", null, "CHROMA_API_URL", api.Url).After(0));
	}

	[Fact]
	public void TitleMenu_OpensItsScreensAndEscapeQuits()
	{
		// Commands 1 to 9 are HowTo and Close, SNS and Close, Recommend and Close, Achievement,
		// Start, and then escape on stage select, which must not quit.
		var run = HostRun.Play(@"
click Panel Title Portrait/Button HowTo
click Panel HowTo/Button Close
click Panel Title Portrait/Button SNS
click Panel SNS/Button Close
click Panel Title Portrait/Button Recommend
click Panel RecommendApp/Button Close
click Panel Title Portrait/Button Achievement
" + Title + "key escape");
		Assert.Contains("screens: Panel Title Portrait, Panel HowTo", run.After(1));
		Assert.Contains("Panel SNS", run.After(3));
		Assert.Contains("webview: http://127.0.0.1:", run.After(5));
		Assert.Contains("ads/pickuplist", run.After(5));
		Assert.Contains("[Social] ShowAchievementsUI", run.After(7));
		Assert.Contains("app=STAGESELECT", run.After(8));
		Assert.DoesNotContain("[Application] Quit", run.After(9));
		// With the network off, Recommend (command 1) shows a native message and sends no
		// pickup-list request, and escape on the title then quits.
		var offline = HostRun.Play("click Panel Title Portrait/Button Recommend\nkey escape", null, "CHROMA_NETWORK", "off");
		Assert.Contains("[Native] ShowMessage(", offline.After(1));
		Assert.DoesNotContain("ads/pickuplist", offline.Output);
		Assert.Contains("[Application] Quit", offline.After(2));
	}

	[Fact]
	public void StageSelect_ShowsLocksWorldsAndSavesTheSoundSetting()
	{
		// Command 2 taps a locked stage on a fresh save, and commands 3 to 5 page the worlds
		// forward, back and forward. Command 6 turns the sound off and 7 closes to the title.
		// Command 8 reopens stage select, which shows World 1 again, and 9 starts stage 1.
		var run = HostRun.Play(Title + @"
click Stage2
click Button Next
click Button Prev
click Button Next
click Panel Stage Select Portrait/StageGroup/Button Sound
click Panel Stage Select Portrait/StageGroup/Button Close
" + Title + "click Stage1");
		Assert.Contains("is not enabled", run.After(2));
		Assert.Contains("World 2", run.After(3));
		Assert.Contains("World 1", run.After(4));
		Assert.Contains("\\\"m_BGMEnabled\\\":false", run.Prefs);
		Assert.Contains("app=MENU", run.After(7));
		Assert.Contains("Label Title: World 1", run.After(8));
		Assert.Contains("stage: 1 world=1", run.After(9));
	}

	[Fact]
	public void PlayAndClear_FirstStageByItsSwipesSavesTheClear()
	{
		// The first stage's script is read from first-stage.txt beside the test binaries. The DAY
		// pair overrides the DISABLE ads status that Play sets, because env is applied after the
		// defaults.
		var run = HostRun.Play(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "first-stage.txt")) + "\ntree Player(Clone)", null, "CHROMA_ADS_STATUS", "DAY");
		// Each output part begins with its echoed command, so AfterLast picks the output of the
		// final swipe up.
		string clear = run.AfterLast("swipe up");
		Assert.Contains("game=CLEAR", clear);
		Assert.Contains("Panel Result Clear Portrait", clear);
		Assert.Matches(@"board:\n(  BBBBB  \S+\n){5}", clear);
		// Key 101 is stage 1 by the numbering SaveWith uses: 100 per world, plus the stage's place
		// in its world.
		Assert.Contains("\\\"stageCleared\\\":{\\\"101\\\":0}", run.Prefs);
		Assert.Contains("playing clear_", run.AfterLast("tree"));
		// star mode: a clear with fewer than three stars plays no clear animation
		var star = HostRun.Play(Title + "click Stage1\nswipe up\nswipe right\nwait 2\ntree Player(Clone)", HostRun.SaveWith(2, starMode: true));
		Assert.Contains("game=CLEAR", star.After(4));
		Assert.Contains("stars: 0", star.After(4));
		Assert.DoesNotContain("playing clear_", star.After(6));
	}

	[Theory]
	[InlineData("Stage21", "swipe right", "CONVAIR")]
	[InlineData("Stage31", "swipe down\nswipe right", "JUMP")]
	[InlineData("Stage41", "swipe right\nswipe left", "VACUUM")]
	[InlineData("Stage51", "swipe right\nswipe up", "COLORBALL")]
	[InlineData("Stage61", "swipe right\nswipe up", "TUNNEL_IN")]
	public void Gimmicks_EachGimmickStageClearsWithItsStarsInStarMode(string stage, string swipes, string sound)
	{
		// With 20 stages to a world, Stage21 and Stage31 are one Next away, Stage41 and Stage51
		// two, and Stage61 three. SaveWith(80) unlocks them all.
		string world = stage == "Stage21" || stage == "Stage31" ? "click Button Next\n" : stage == "Stage61" ? "click Button Next\nclick Button Next\nclick Button Next\n" : "click Button Next\nclick Button Next\n";
		var run = HostRun.Play(Title + world + "click " + stage + "\n" + swipes, HostRun.SaveWith(80));
		run.Has("[Sound] SE " + sound);
		// The last split part is the output of the final swipe.
		string last = run.After(run.Output.Split("\n> ").Length - 1);
		Assert.Contains("game=CLEAR", last);
		Assert.Contains("stars: 3", last);
	}

	[Fact]
	public void Fail_FallRestartsTheStageAndUsedUpInksAreGameOver()
	{
		// Command 3, the first left swipe, falls and restarts the stage with one loss. The later
		// swipes are followed through After(4) to After(7), where the stage restarts again with a
		// loss count of 4 and no moves.
		var run = HostRun.Play(Title + "click Stage3\nswipe left\nswipe down\nswipe left\nswipe right\nswipe up", HostRun.SaveWith(2));
		Assert.Contains("player WAIT>MOVE>FALL>FALL_COMPLETE", run.After(3));
		Assert.Contains("GAMEOVER>STAGE_INIT>PLAYER_WAIT", run.After(3));
		Assert.Contains("pos=0,0 lose=1", run.After(3));
		Assert.Contains("button=on", run.After(4));
		Assert.Contains("button=pulse", run.After(5));
		Assert.Contains("GAMEOVER>STAGE_INIT", run.After(7));
		Assert.Contains("moves=0 hint=off color=GREEN pos=0,0 lose=4", run.After(7));
		Assert.Contains("button=pulse", run.After(7));
	}

	[Fact]
	public void Hints_YesUsesAHintAndRefusesOtherSwipesNoReturnsZeroRefuses()
	{
		// Command 3 opens the hint dialog, and 4 answers No, leaving the count at SaveWith's
		// default of 2. Commands 5 and 6 answer Yes, which shows UP and spends one hint. Command
		// 7, a left swipe, is refused, so moves stay 0, and commands 8 to 10 follow the hint to
		// the clear.
		var run = HostRun.Play(Title + @"click Stage3
tap GameUI/PressHint
click Panel Dialog/Button No
tap GameUI/PressHint
click Panel Dialog/Button Yes
swipe left
swipe up
swipe right
swipe down", HostRun.SaveWith(2));
		Assert.Contains("dialog: ", run.After(3));
		Assert.Contains("game=PLAYER_WAIT", run.After(4));
		Assert.Contains("hint=off", run.After(4));
		Assert.Contains("hints: 2", run.After(4));
		Assert.Contains("hint=UP", run.After(6));
		Assert.Contains("hints: 1", run.After(6));
		Assert.Contains("moves=0", run.After(7));
		Assert.Contains("game=CLEAR", run.After(10));
		Assert.Contains("\\\"hintCount\\\":1", run.Prefs);

		// With no hints left, the tap (command 3) opens no dialog.
		var none = HostRun.Play(Title + "click Stage3\ntap GameUI/PressHint", HostRun.SaveWith(2, hints: 0));
		Assert.DoesNotContain("dialog:", none.After(3));
		Assert.Contains("game=PLAYER_WAIT", none.After(3));
	}

	[Fact]
	public void Pause_StopsTimeAndItsButtonsLeadOn()
	{
		// Command 3 swipes and 4 pauses. Command 5 closes the pause and keeps the moved position
		// 0,2, and 6 pauses by escape. Command 7 retries back to 0,0 with no moves, 8 pauses and 9
		// leaves to stage select. Commands 10 and 11 start stage 3 and pause, and 12 goes to the
		// title.
		var run = HostRun.Play(Title + @"click Stage3
swipe up
tap GameUI/PressPause
click Panel Pause Menu Portrait/Button Close
key escape
click Panel Pause Menu Portrait/Button Retry
key escape
click Panel Pause Menu Portrait/Button StageSelect
click Stage3
key escape
click Panel Pause Menu Portrait/Button Title", HostRun.SaveWith(2));
		Assert.Contains("game=PAUSE", run.After(4));
		Assert.Contains("paused", run.After(4));
		Assert.Contains("passed: game PAUSE>PLAYER_WAIT", run.After(5));
		Assert.Contains("pos=0,2", run.After(5));
		Assert.Contains("game=PAUSE", run.After(6));
		Assert.Contains("moves=0", run.After(7));
		Assert.Contains("pos=0,0", run.After(7));
		Assert.Contains("app=STAGESELECT", run.After(9));
		Assert.Contains("app=MENU", run.After(12));
	}

	[Fact]
	public void Result_NextStageAndTheEndOfAWorldAsksForAReview()
	{
		// Up, right and down clear stage 3 (command 5), and the Next icon (command 6) opens stage
		// 4.
		var next = HostRun.Play(Title + "click Stage3\nswipe up\nswipe right\nswipe down\nclick Button Next Icon", HostRun.SaveWith(2));
		Assert.Contains("game=CLEAR", next.After(5));
		Assert.Contains("stage: 4 world=1", next.After(6));

		// Clearing stage 20, the last of World 1, asks for a review. Yes (command 6) opens the
		// store page and raises hints from 2 to 5.
		var review = HostRun.Play(Title + "click Stage20\nswipe up\nswipe right\nswipe down\nclick Panel Dialog/Button Yes", HostRun.SaveWith(19));
		Assert.Contains("dialog: You cleared World 1", review.After(5));
		Assert.Contains("[OpenURL] market://details?id=com.example.chroma", review.After(6));
		Assert.Contains("hints: 5", review.After(6));

		// Three Next presses reach the last world. Clearing Stage80 and answering No, then OK,
		// unlocks star mode, and Next (command 10) wraps to stage 1 with the star items placed.
		var last = HostRun.Play(Title + "click Button Next\nclick Button Next\nclick Button Next\nclick Stage80\nswipe right\nswipe left\nclick Panel Dialog/Button No\nclick Panel Dialog/Button OK\nclick Button Next Icon", HostRun.SaveWith(79));
		Assert.Contains("dialog: Star mode unlocked", last.After(8));
		Assert.Contains("\\\"starModeFlag\\\":true", last.Prefs);
		Assert.Contains("stage: 1 world=1", last.After(10));
		Assert.Contains("items: INK_BLUE@3,3 ACHIVEMENT_STAR", last.After(10));
	}

	[Fact]
	public void Ranking_NameIsCheckedThenTheServersListsAreShown()
	{
		// Writes a server data file in a fresh temp folder, passed as CHROMA_SERVER_DATA. It holds
		// one score from now and a higher one from ten days ago.
		string scores = Path.Combine(HostRun.NewSaveDir(), "scores.json");
		File.WriteAllText(scores, "[" + Score("zed9", 500, DateTime.UtcNow) + "," + Score("old7", 900, DateTime.UtcNow.AddDays(-10)) + "]");
		// The name "ab c" is refused with an alert (command 3), and the app stays on the menu.
		// abc1 is accepted (command 6), and the first list shown holds only the recent score.
		// TopRanker (command 7) then lists both, with 900 above 500.
		var run = HostRun.Play(@"click Panel Title Portrait/Button Ranking
type Panel Register Ranking Portrait/Input Name ""ab c""
click Panel Register Ranking Portrait/Button OK
click Panel Name Alert/Button OK
type Panel Register Ranking Portrait/Input Name abc1
click Panel Register Ranking Portrait/Button OK
click Button TopRanker", null, "CHROMA_SERVER_DATA", scores);
		Assert.Contains("Label Alert: ", run.After(3));
		Assert.Contains("app=MENU", run.After(3));
		Assert.Contains("app=RANKING", run.After(6));
		Assert.Contains("Item_00/Label Name: zed9", run.After(6));
		Assert.DoesNotContain("old7", run.After(6));
		Assert.Contains("Item_00/Label Name: old7", run.After(7));
		Assert.Contains("Item_01/Label Name: zed9", run.After(7));
		Assert.Contains("\\\"m_UserName\\\":\\\"abc1\\\"", run.Prefs);

		// a weekly list without the player's own rank, then a weekly request that fails: the lists still show
		const string total = "{\"status\":true,\"rankingData\":{\"rankingData\":{\"1\":{\"userName\":\"zed9\",\"score\":500,\"data\":\"1\"}},\"userRanking\":1}}";
		const string unranked = "{\"status\":true,\"rankingData\":{\"rankingData\":{\"1\":{\"userName\":\"old7\",\"score\":900,\"data\":\"1\"}}}}";
		foreach (string weekly in new[] { unranked, null })
		{
			// The fake API turns interstitials off. It answers requests whose form has
			// ranking_term=2 with the weekly reply and all others with the total list, and a null
			// weekly reply makes FakeApi answer 500.
			using (var api = new FakeApi((path, form) => path == "ads/intchk" ? "{\"status\":\"DISABLE\"}" : form.Contains("ranking_term=2") ? weekly : total))
			{
				// The save already holds the name abc1, so Ranking (command 1) opens the lists
				// without registering.
				var shown = HostRun.Play("click Panel Title Portrait/Button Ranking\nclick Button TopRanker",
					HostRun.SaveWith(0, systemFields: ",\"m_UserName\":\"abc1\""), "CHROMA_API_URL", api.Url);
				Assert.Contains("[Native] loadingStop()", shown.After(1));
				// old7 shows in the first list only when the weekly request got an answer.
				Assert.Equal(weekly != null, shown.After(1).Contains("Item_00/Label Name: old7"));
				Assert.Matches("Item_00/Label Name: .*zed9", shown.After(2));
			}
		}
	}

	/// <summary>
	/// Builds one record of the server data file: a user with a single send of the score at the
	/// given time, written in round-trip format.
	/// </summary>
	static string Score(string name, int score, DateTime time)
	{
		return "{\"AppId\":1,\"RankingId\":0,\"UserKey\":\"" + name + "\",\"UserName\":\"" + name + "\",\"Data\":\"1\",\"Sends\":[{\"Score\":" + score + ",\"Time\":\"" + time.ToString("o") + "\"}]}";
	}

	[Fact]
	public void Sound_WorldMusicPlaysAndTheSettingSilencesIt()
	{
		// After(1) checks stage select's music, and After(3) checks the music of stage 21 in World
		// 2.
		var on = HostRun.Play(Title + "click Button Next\nclick Stage21", HostRun.SaveWith(20));
		Assert.Contains("[Sound] BGM SELECT", on.After(1));
		Assert.Contains("[Sound] BGM WORLD2", on.After(3));
		// Sound is turned off (command 2) before stage 1 and its swipe, so those commands print no
		// sound.
		var off = HostRun.Play(Title + "click Panel Stage Select Portrait/StageGroup/Button Sound\nclick Stage1\nswipe up", HostRun.SaveWith(20));
		Assert.DoesNotContain("[Sound]", off.After(3) + off.After(4));
	}

	[Fact]
	public void Saves_SurviveARestart()
	{
		// Clearing stage 3 saves key 103. A second run on that folder can open stage 4 and still
		// has 2 hints.
		var run = HostRun.Play(Title + "click Stage3\nswipe up\nswipe right\nswipe down", HostRun.SaveWith(2));
		Assert.Contains("\\\"103\\\":0", run.Prefs);
		var again = HostRun.Play(Title + "click Stage4", run.SaveDir);
		Assert.Contains("stage: 4 world=1", again.After(2));
		Assert.Contains("hints: 2", again.After(2));
	}

	[Fact]
	public void Rewards_ShareAndAwayLongEnoughGrantsHintsOnce()
	{
		// After sharing (command 2) the app stays in the background for 21 seconds. Coming back
		// (command 5) grants the reward and brings hints to 8, while the second round trip
		// (commands 6 and 7) grants nothing.
		var run = HostRun.Play(@"click Panel Title Portrait/Button SNS
click Panel SNS/Button Twitter
background
wait 21
foreground
background
foreground");
		Assert.Contains("[Native] TrackPageView(\"/reward/sns\")", run.After(5));
		Assert.Contains("hints: 8", run.After(5));
		Assert.DoesNotContain("/reward/", run.After(7));

		// one more of the maker's apps than the save knows: the install reward on opening stage select, once
		string known = HostRun.SaveWith(0, systemFields: ",\"m_InstalledAppCount\":1");
		const string makersApps = "com.example.captainrugby,com.example.zennora,com.example.chroma";
		var install = HostRun.Play(Title, known, "CHROMA_INSTALLED", makersApps);
		Assert.Contains("[Native] TrackPageView(\"/reward/install\")", install.After(1));
		Assert.Contains("hints: 5", install.After(1));
		var again = HostRun.Play(Title, known, "CHROMA_INSTALLED", makersApps);
		Assert.DoesNotContain("/reward/", again.Output);
	}

	[Fact]
	public void Sharing_BuildsMessagesOpensShareUrlsAndSurvivesAFailedSignIn()
	{
		// With neither messaging app installed, the title's Line shortcut and the SNS menu's Line
		// button are not visible. GooglePlus (command 5) asks for a sign-in, and Twitter (command
		// 6) opens a share URL carrying the text and the hashtag.
		var run = HostRun.Play(@"click Panel Title Portrait/Line
click Panel Title Portrait/Button SNS
click Panel SNS/Button Line
click Panel SNS/Button Facebook
click Panel SNS/Button GooglePlus
click Panel SNS/Button Twitter");
		Assert.Contains("Panel Title Portrait/Line is not visible", run.After(1));
		Assert.Contains("is not visible", run.After(3));
		Assert.Contains("[Native] postFacebook(\"https://play.google.com/store/apps/details?id=com.example.chroma\", \"Chroma\", \"Paint the whole board", run.After(4));
		Assert.Contains("[Native] signInGooglePlus()", run.After(5));
		Assert.Contains("[OpenURL] https://twitter.com/intent/tweet?text=Paint%20the%20whole%20board", run.After(6));
		Assert.Contains("%23Chroma", run.After(6));

		// the title's shortcuts, then the SNS menu's own buttons
		var installed = HostRun.Play(@"click Panel Title Portrait/Line
click Panel Title Portrait/Whatsapp
click Panel SNS/Button Line
click Panel SNS/Button WhatsApp
click Panel SNS/Button GooglePlus
click Panel GooglePlus/Button Share", null, "CHROMA_INSTALLED", "jp.naver.line.android,com.whatsapp", "CHROMA_GOOGLE_PLUS", "ok");
		Assert.Contains("[Native] OpenURL(\"line://msg/text/Paint%20the%20whole%20board", installed.After(1));
		Assert.Contains("[Native] OpenWhatsAppURL(\"Paint the whole board", installed.After(2));
		Assert.Contains("[Native] OpenURL(\"line://msg/text/Paint%20the%20whole%20board", installed.After(3));
		Assert.Contains("[Native] OpenWhatsAppURL(\"Paint the whole board", installed.After(4));
		Assert.Contains("screens: Panel SNS, Panel Title Portrait, Panel GooglePlus", installed.After(5));
		Assert.Contains("[Native] postGooglePlus(\"Paint the whole board", installed.After(6));
	}

	[Fact]
	public void Ads_PauseMenuAdsPageAndOpenTheAdNoNetworkNoRequest()
	{
		// The boot already requests ads/create. Command 4 opens the ad, 5 moves to the next ad,
		// and 6 must open a different URL.
		var run = HostRun.Play(Title + "click Stage3\nkey escape\nclick Panel Ads/AdSprite\nclick Panel Ads/Button Next\nclick Panel Ads/AdSprite", HostRun.SaveWith(2));
		Assert.Contains("ads/create", run.After(0));
		Assert.Contains("[OpenURL] ", run.After(4));
		string first = run.After(4).Split("[OpenURL] ")[1].Split('\n')[0];
		string second = run.After(6).Split("[OpenURL] ")[1].Split('\n')[0];
		Assert.NotEqual(first, second);
		// no network: the title makes no web view and the pause menu's ads send nothing to the server
		var server = new TcpListener(IPAddress.Loopback, 0);
		server.Start();
		var offline = HostRun.Play(Title + "click Stage3\nkey escape\nclick Panel Ads/AdSprite", HostRun.SaveWith(2),
			"CHROMA_NETWORK", "off", "CHROMA_API_URL", "http://127.0.0.1:" + ((IPEndPoint)server.LocalEndpoint).Port + "/");
		bool requested = server.Pending();
		server.Stop();
		Assert.DoesNotContain("ads/create", offline.Output);
		Assert.Contains("Panel Ads/AdSprite is not visible", offline.After(4));
		Assert.False(requested);
	}

	[Fact]
	public void FortuneTelling_FirstBootOfTheDayThenTitle()
	{
		// On a fresh save with the ads status DAY, the boot opens fortune telling and its button
		// goes to the title. A second boot on that folder goes straight to the title.
		var run = HostRun.Play("click Panel FortuneTelling Portrait/Button Title", null, "CHROMA_ADS_STATUS", "DAY");
		Assert.Contains("app=FORTUNETELLING", run.After(0));
		Assert.Contains("app=MENU", run.After(1));
		var again = HostRun.Play("show", run.SaveDir, "CHROMA_ADS_STATUS", "DAY");
		Assert.Contains("app=MENU", again.After(0));
	}

	[Fact]
	public void Ex2dGui_TouchesOnTheGameButtonsReachGameUi()
	{
		// Command 3 swipes to 0,2, and 4 retries back to 0,0. Command 5 pauses, 6 closes the pause
		// and 7 leaves to stage select, each through a tap on the game buttons.
		var run = HostRun.Play(Title + @"click Stage3
swipe up
tap GameUI/PressRetry
tap GameUI/PressPause
click Panel Pause Menu Portrait/Button Close
tap GameUI/PressStageSelect", HostRun.SaveWith(2));
		Assert.Contains("pos=0,2", run.After(3));
		Assert.Contains("pos=0,0", run.After(4));
		Assert.Contains("game=PAUSE", run.After(5));
		Assert.Contains("app=STAGESELECT", run.After(7));
	}

	[Fact]
	public void Components_PlanetsTilesRotatorsAndRemoversWorkInTheGameScene()
	{
		// Commands 3 and 4 look at the planets and the green effect before the swipe (command 5).
		// After the 1.5-second wait (command 7), the Cloud1 and Twinkle lines must have changed,
		// and the particle (command 10) must be gone.
		var run = HostRun.Play(Title + @"click Stage3
tree PlanetRoot
tree PlanetEffectGREEN(Clone)
swipe up
tree StarParticleOneShot(Clone)
wait 1.5
tree PlanetRoot
tree PlanetEffectGREEN(Clone)
tree StarParticleOneShot(Clone)", HostRun.SaveWith(80));
		Assert.Contains("PlanetGREEN(Clone) pos=0.0,0.0,0.0 rot=0.0 [PlanetGreen]", run.After(3));
		Assert.Contains("StarTileGREEN(Clone) pos=-120.0,200.0,0.0", run.After(4));
		Assert.Contains("StarTileGREEN(Clone) pos=120.0,-200.0,0.0", run.After(4));
		Assert.Contains("[AutoRemover]", run.After(6));
		Assert.NotEqual(Line(run.After(3), "Cloud1"), Line(run.After(8), "Cloud1"));
		Assert.NotEqual(Line(run.After(4), "Twinkle"), Line(run.After(9), "Twinkle"));
		Assert.Contains("error: ArgumentException: no object StarParticleOneShot", run.After(10));
	}

	/// <summary>
	/// Returns the first tree line that names the object between spaces, or null if none does. Two
	/// nulls compare equal, so a NotEqual on an object missing from both outputs fails.
	/// </summary>
	static string Line(string output, string name)
	{
		return Array.Find(output.Split('\n'), l => l.TrimStart().StartsWith("tree:") && l.Contains(" " + name + " "));
	}
}
