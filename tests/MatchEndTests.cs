/*
 * Plays whole matches through the GameScene and MatchEnd helpers to check the game and play
 * clocks, timeouts, quarter breaks, end-of-game rewards, saving and resuming through PlayerPrefs,
 * and training drills. Each test seeds PlayerPrefs keys first, then loads the scene and calls
 * StartMatch, which reads them. Resumed writes the keys a mid-match save holds, so a match can
 * start at any quarter, time, side and down. The constructor clears prefs, seeds Random with 7 so
 * random choices repeat from run to run, loads the title and picks AI team 2. Yard counts become
 * field positions through the yd constant.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class MatchEndTests
{
	/// <summary>
	/// Turns yard counts into field z positions; ten yards ahead of a line at 0 is 9.15.
	/// </summary>
	const float yd = 0.915f;

	public MatchEndTests()
	{
		PlayerPrefs.DeleteAll();
		Random.InitState(7);
		MenuScenes.LoadTitle();
		PlayerPrefs.SetInt("currentAIteam", 2);
	}

	/// <summary>A new match: the toss goes to the user, who chooses to receive or kick; the kickoff goes through the end zone.</summary>
	static GameScene.Game NewMatch(bool userKicks)
	{
		var g = GameScene.Load();
		GameScene.StartMatch(g);
		// The toss result is forced through the FSM variable before CoinToss runs, so the user
		// always wins it.
		g.coinTossFsm.FsmVariables.GetFsmBool("userWinsToss").Value = true;
		GameScene.CoinToss(g, userKicks);
		MatchEnd.Kickoff(g, 3f);
		return g;
	}

	/// <summary>
	/// A match saved at a whistle, resumed: the down and 10 at the saved spot (midfield unless set),
	/// with the saved score and timeouts (3 unless set).
	/// </summary>
	static GameScene.Game Resumed(int quarter, int minutes, int seconds, bool userBall, int down = 1)
	{
		// Writes the same 12345 under currentlyInGame that the game stores itself once a match is
		// under way, as the resume tests assert.
		PlayerPrefs.SetInt("currentlyInGame", 12345);
		PlayerPrefs.SetInt("quarter", quarter);
		PlayerPrefs.SetInt("minutesLeft", minutes);
		PlayerPrefs.SetInt("secondsLeft", seconds);
		PlayerPrefs.SetInt("isTeamAoffense", userBall ? 1 : 0);
		PlayerPrefs.SetFloat("firstDownPos", PlayerPrefs.GetFloat("scrimmagePos") + (userBall ? 10f : -10f) * yd);
		PlayerPrefs.SetFloat("ydsToGo", 10f);
		PlayerPrefs.SetInt("downIndex", down);
		// Timeouts are defaulted to 3 only when the test has not set them, so a test's own count
		// survives.
		foreach (var key in new[] { "teamA_timeouts", "teamB_timeouts" }) if (!PlayerPrefs.HasKey(key)) PlayerPrefs.SetInt(key, 3);
		var g = GameScene.Load();
		GameScene.StartMatch(g);
		return g;
	}

	/// <summary>A 30 s run of 5 yards ended by the user's whistle, whichever side has the ball.</summary>
	static void LongRun(GameScene.Game g)
	{
		// Five yards in the offense's direction, through play 3 for the user or play 200 for the
		// AI, lasting 30 seconds.
		float z = g.scrimmageLine.transform.position.z + (g.playManager.isTeamAoffense ? 5f : -5f) * yd;
		MatchEnd.Play(g, g.playManager.isTeamAoffense ? 3 : 200, 30f, z, false);
	}

	static string Clock(GameScene.Game g) { return g.scoreboard.quarterTimeLabel.text; }

	// Clocks and quarters.

	[Fact]
	public void ClockRunsThroughTheKickAndTheExpiredPlayClockCallsDelayOfGame()
	{
		var g = NewMatch(false);
		var s = g.scoreboard;
		Assert.Equal("Touchback", MatchEnd.Call(g));
		// The 3-second kickoff takes 4:00 down to 3:57, and the play clock starts at 25.
		Assert.Equal("1st   3:57", Clock(g));
		Assert.Equal(":25", s.playclock_Label.text);
		MatchEnd.Seconds(10f);
		Assert.Equal("1st   3:47", Clock(g));
		Assert.Equal(":15", s.playclock_Label.text);
		// After 25 seconds the play clock expires, and the 5-yard loss makes 1st & 15 and moves
		// the line from -25 back to -30 yards.
		MatchEnd.Seconds(15f);
		Assert.Equal("Delay Of Game loss of 5", MatchEnd.Call(g));
		Assert.Equal("1st & 15", s.down_yards_Label.text);
		Assert.Equal(-30f * yd, g.scrimmageLine.transform.position.z, 3);
		// The game clock stops at 3:32 after the penalty and stays there while the play clock
		// shows "--".
		Assert.Equal("1st   3:32", Clock(g));
		MatchEnd.Seconds(5f);
		Assert.Equal("1st   3:32", Clock(g));
		Assert.Equal("--", s.playclock_Label.text);
	}

	[Fact]
	public void PlayClockTurnsRedAndWaitsForThePlaybookToClose()
	{
		var g = NewMatch(false);
		var label = g.scoreboard.playclock_Label;
		// 16 seconds leave 9 on the play clock, shown in red.
		MatchEnd.Seconds(16f);
		Assert.Equal(":09", label.text);
		Assert.Equal(Color.red, label.color);
		// While the playbook is open the clock counts down to 0 without a penalty; after it
		// closes, the next frame calls delay of game.
		g.menu.playbookOpened();
		MatchEnd.Seconds(20f);
		Assert.Equal(":00", label.text);
		Assert.Equal("Touchback", MatchEnd.Call(g));
		g.menu.playbookClosed();
		Engine.Frame(0.25f);
		Assert.StartsWith("Delay Of Game", MatchEnd.Call(g));
	}

	[Fact]
	public void BetweenAIPlaysTheClockRunsTenSecondsOrThreeInHurryUp()
	{
		// Ahead, the AI takes its time, and the play clock is not its.
		PlayerPrefs.SetInt("teamB_score", 7);
		// AI ball with 50 s left in the 4th, leading 7-0.
		var g = Resumed(4, 0, 50, false);
		LongRun(g);
		// 50 - 30 for the run leaves 20, and 10 more run off between plays, so the clock stops at
		// 0:10. For the AI the play clock shows "-" and no timeout is used.
		MatchEnd.Seconds(15f);
		Assert.False(g.playManager.hurryUpMode);
		Assert.Equal("4th   0:10", Clock(g));
		Assert.Equal("-", g.scoreboard.playclock_Label.text);
		Assert.Equal(3, g.scoreboard.teamB_TOsLeft);

		// Late and not ahead, it hurries: 3 s between plays, and timeouts while the clock runs.
		PlayerPrefs.SetInt("teamB_score", 0);
		PlayerPrefs.SetInt("teamB_timeouts", 0);
		// 40 - 30 leaves 0:10; in hurry-up only 3 s run off between plays, so after 10 s the clock
		// shows 0:07.
		g = Resumed(4, 0, 40, false);
		LongRun(g);
		Assert.True(g.playManager.hurryUpMode);
		Assert.Equal("4th   0:10", Clock(g));
		MatchEnd.Seconds(10f);
		Assert.Equal("4th   0:07", Clock(g));

		PlayerPrefs.SetInt("teamB_timeouts", 2);
		// With timeouts left, the AI calls one within a second while the clock runs, going from 2
		// to 1 and stopping the clock.
		g = Resumed(4, 0, 40, false);
		LongRun(g);
		MatchEnd.Seconds(1f);
		Assert.Equal("Timeout Prairie Hawks", MatchEnd.Call(g));
		Assert.Equal(1, g.scoreboard.teamB_TOsLeft);
		Assert.True(g.scoreboard.pauseClock);
	}

	[Fact]
	public void TimeoutsStopTheClockAndRunOutAtZero()
	{
		PlayerPrefs.SetInt("teamA_timeouts", 1);
		var g = Resumed(1, 3, 0, true);
		LongRun(g);
		Assert.False(g.scoreboard.pauseClock);
		string down = g.scoreboard.down_yards_Label.text;
		float spot = g.scrimmageLine.transform.position.z;
		g.menu.timeout();
		// The timeout keeps the down and the spot and hides the last timeout marker.
		Assert.Equal("Timeout defaulters", MatchEnd.Call(g));
		Assert.True(g.scoreboard.pauseClock);
		Assert.Equal(down, g.scoreboard.down_yards_Label.text);
		Assert.Equal(spot, g.scrimmageLine.transform.position.z);
		Assert.All(g.scoreboard.teamA_TO, t => Assert.False(t.activeSelf));
		// A second request with none left changes nothing: the count is still 0 and saved as 0.
		g.menu.timeout();
		Assert.Equal(0, g.scoreboard.teamA_TOsLeft);
		Assert.Equal(0, PlayerPrefs.GetInt("teamA_timeouts"));
	}

	[Fact]
	public void OneMinuteWarningStopsTheClockInTheSecondAndFourthQuartersOnly()
	{
		// 1:20 in the 2nd minus the 30 s run crosses 1:00, so the clock stops at exactly 1:00 and
		// the warning is called at the whistle.
		var g = Resumed(2, 1, 20, true);
		LongRun(g);
		Assert.Equal("One Minute Warning Forced Whistle gain of 5", MatchEnd.Call(g));
		Assert.Equal("2nd   1:00", Clock(g));
		Assert.True(g.scoreboard.pauseClock);
		Assert.False(g.playManager.hurryUpMode);

		// In the 1st quarter the same run simply ends at 1:20 - 0:30 = 0:50.
		g = Resumed(1, 1, 20, true);
		LongRun(g);
		Assert.Equal("Forced Whistle gain of 5", MatchEnd.Call(g));
		Assert.Equal("1st   0:50", Clock(g));

		// Reached between plays, the warning is called when the next play is set up, and the down repeats.
		g = Resumed(4, 1, 40, true);
		LongRun(g);
		// 1:40 - 0:30 leaves 1:10, and 12 s between plays reach 1:00, where the clock holds with
		// no call until the next play is set up.
		MatchEnd.Seconds(12f);
		Assert.Equal("4th   1:00", Clock(g));
		Assert.Equal("Forced Whistle gain of 5", MatchEnd.Call(g));
		GameScene.CallPlay(g, 3);
		Engine.Frame(0.25f);
		Assert.Equal("One Minute Warning", MatchEnd.Call(g));
		// The down repeats as 2nd & 5 after the earlier 5-yard gain, with a fresh 25 on the play
		// clock.
		Assert.Equal("2nd & 5", g.scoreboard.down_yards_Label.text);
		Assert.Equal(":25", g.scoreboard.playclock_Label.text);
	}

	[Fact]
	public void QuarterEndsAtThePlaysWhistleAndHalftimeResetsTimeoutsForTheOtherKicker()
	{
		PlayerPrefs.SetInt("teamA_timeouts", 1);
		PlayerPrefs.SetInt("A_kickedFirst", 1);
		// With 20 s left in the 2nd, the 30 s run ends the half at its whistle and sets the clock
		// to 3rd 4:00.
		var g = Resumed(2, 0, 20, true);
		LongRun(g);
		Assert.Equal("Half Time Forced Whistle gain of 5", MatchEnd.Call(g));
		Assert.Equal("3rd   4:00", Clock(g));
		Assert.True(g.scoreboard.pauseClock);
		// Only nextQuarter is raised and the pause button is hidden until QuarterBreak runs.
		Assert.Equal(new[] { "nextQuarter" }, g.gameEventFsm.Fsm.events);
		Assert.False(g.menu.pauseButt.activeSelf);
		MatchEnd.QuarterBreak(g);
		// After the break the field is turned 180 degrees, team A's timeouts are back to 3, and
		// since team A kicked first, team A receives a kickoff from 15 yards.
		Assert.Equal(180f, g.field.transform.localEulerAngles.y, 3);
		Assert.Equal(3, g.scoreboard.teamA_TOsLeft);
		Assert.True(g.scoreboard.teamA_TO.All(t => t.activeSelf));
		Assert.True(g.playManager.isKickoff);
		Assert.False(g.playManager.isTeamAoffense);
		Assert.Equal(15f * yd, g.scrimmageLine.transform.position.z, 3);
		Assert.Equal("quarterIsSetup", g.gameEventFsm.Fsm.events.Last());
	}

	[Fact]
	public void TouchdownOnTheLastPlayHoldsTheQuarterBreakUntilTheTry()
	{
		// From spot 40, the 30 s play ending at 47 is a touchdown with the last seconds of the
		// quarter.
		PlayerPrefs.SetFloat("scrimmagePos", 40f);
		var g = Resumed(1, 0, 20, true);
		MatchEnd.Play(g, 3, 30f, 47f, false);
		Assert.StartsWith("TOUCHDOWN", MatchEnd.Call(g));
		Assert.Equal("1st   0:00", Clock(g));
		MatchEnd.Seconds(2f);
		// The quarter break is held: no game event after 2 seconds, only the try prompt.
		Assert.Empty(g.gameEventFsm.Fsm.events);
		Assert.Equal(new[] { "xtraPts_in" }, g.xtraPtsFsm.Fsm.events);
		g.menu.setup_xtraKick();
		g.menu.doneChoosingXtraPts();
		GameScene.CallPlay(g, 201);
		MatchEnd.Snap(g);
		g.football.SendMessage("OnTriggerEnter", g.fgTrig1.GetComponent<BoxCollider>());
		// When the try is good, the quarter-end call joins it, and only then is nextQuarter
		// raised.
		Assert.Equal("End Of 1st Quarter Extra Point is Good", MatchEnd.Call(g));
		Assert.Equal("7", g.scoreboard.teamA_ScoreLabel.text);
		Assert.Equal("2nd   4:00", Clock(g));
		Assert.Equal(new[] { "nextQuarter" }, g.gameEventFsm.Fsm.events);
		Assert.True(g.playManager.isKickoff);
	}

	// Game end and career.

	[Fact]
	public void LastWhistlePaysTheRewardShowsTheSummaryAndAdvancesTheBowl()
	{
		// A saved 14-7 lead, 3000 points and 40 cash before the last play.
		PlayerPrefs.SetInt("teamA_score", 14);
		PlayerPrefs.SetInt("teamB_score", 7);
		PlayerPrefs.SetInt("gameScore", 3000);
		PlayerPrefs.SetInt("inGameCash", 40);
		var g = Resumed(4, 0, 20, true);
		LongRun(g);
		var pm = g.playManager;
		Assert.Equal("End Of Game Forced Whistle gain of 5", MatchEnd.Call(g));
		Assert.Equal(new[] { "gameEnd" }, g.gameEventFsm.Fsm.events);
		Assert.Equal(1, PlayerPrefs.GetInt("numGamesThisVersion"));
		var sum = g.menu.ptSummScript;
		// The summary adds 1000 per team point (14 gives 14000) to the match points, and new cash
		// is that total over 1000, rounded. For example, 3100 + 14000 = 17100 gives 17.
		Assert.True(pm.gameScore >= 3000);
		Assert.Equal(pm.gameScore, sum.pointsEarned);
		Assert.Equal(pm.gameScore + 14000, sum.finalPoints);
		Assert.Equal(14, sum.totalTeamPts);
		Assert.Equal(Mathf.RoundToInt(sum.finalPoints / 1000f), sum.newGameCash);
		Assert.Equal(40 + sum.newGameCash, sum.gameCash);
		Assert.Equal(sum.gameCash, PlayerPrefs.GetInt("inGameCash"));
		Assert.Equal(sum.overallPts, PlayerPrefs.GetInt("overallScore"));
		Assert.Equal("Nice win!\n", PlayerPrefs.GetString("summary"));
		// The win moves bowl 1's progress to 2 and clears the in-game marker, so no resume
		// follows.
		Assert.Equal(2, PlayerPrefs.GetInt("bowl_1_progress"));
		Assert.Equal("BowlInfo", PlayerPrefs.GetString("targetScene"));
		Assert.Equal(0, PlayerPrefs.GetInt("currentlyInGame"));
		MatchEnd.Summary(g);
		// Summary raises summaryWindow; the reward button stays hidden because no ad is ready.
		Assert.Contains("summaryWindow", g.menuFsm.Fsm.events);
		Assert.False(g.menu.rewardButton.activeSelf);
	}

	[Fact]
	public void WinningAFullBowlUnlocksTheNextOneAndHarderLevelsPayMore()
	{
		// Bowl index 400 with progress 3 at difficulty 2.
		PlayerPrefs.SetInt("currentBowlIndex", 400);
		PlayerPrefs.SetInt("bowl_4_progress", 3);
		PlayerPrefs.SetInt("levelOfDiff", 2);
		var g = Resumed(1, 3, 0, true);
		g.menu.forceWin();
		g.menu.timeout();
		var pm = g.playManager;
		Assert.Equal(new[] { "gameEnd" }, g.gameEventFsm.Fsm.events);
		// At difficulty 2 the final points are four times the match points plus 1000 per team
		// point.
		Assert.Equal(4 * (pm.gameScore + g.menu.ptSummScript.totalTeamPts * 1000), g.menu.ptSummScript.finalPoints);
		Assert.InRange(pm.gameScore, 50000, 99999);
		Assert.Equal("You've won the Stormy Bowl!\n", PlayerPrefs.GetString("summary"));
		Assert.Equal("\nCheck back soon for the Harvest Bowl update.\n", PlayerPrefs.GetString("bowlInfoText"));
		// Winning moves the index to 500, records 500 as the highest earned, resets bowl 4's
		// progress to 1 and sends the player to bowl select.
		Assert.Equal(500, PlayerPrefs.GetInt("currentBowlIndex"));
		Assert.Equal(500, PlayerPrefs.GetInt("maxBowlEarned"));
		Assert.Equal(12345, PlayerPrefs.GetInt("isNewBowl"));
		Assert.Equal(1, PlayerPrefs.GetInt("bowl_4_progress"));
		Assert.Equal("BowlSelect", PlayerPrefs.GetString("targetScene"));
	}

	[Fact]
	public void LossesTiesAndForcedHalftimeFollowTheirRules()
	{
		var g = Resumed(1, 3, 0, true);
		// forceLoss followed by a timeout ends the game; the summary names the winner first with
		// both scores.
		g.menu.forceLoss();
		g.menu.timeout();
		Assert.Equal("Prairie Hawks " + g.scoreboard.teamB_ScoreLabel.text + " defaulters " + g.scoreboard.teamA_ScoreLabel.text, PlayerPrefs.GetString("summary"));
		Assert.Equal("If needed, try a lower Difficulty or train up your team.\n", PlayerPrefs.GetString("bowlInfoText"));
		Assert.Equal(1, PlayerPrefs.GetInt("bowl_1_progress"));
		// A loss still pays at least 1 cash.
		Assert.True(g.menu.ptSummScript.newGameCash >= 1);

		// A tie goes to the side with more yards.
		PlayerPrefs.SetInt("rush_yds_A", 30);
		// Team A ran for 30 and team B passed for 20, so A wins the tie; below, with 30 each, B
		// wins it.
		PlayerPrefs.SetInt("pass_yds_B", 20);
		g = Resumed(1, 3, 0, true);
		g.menu.forceTie();
		g.menu.timeout();
		Assert.Equal("Nice win!\ndefaulters won based on yards.", PlayerPrefs.GetString("summary"));
		Assert.Equal(2, PlayerPrefs.GetInt("bowl_1_progress"));
		PlayerPrefs.SetInt("pass_yds_B", 30);
		g = Resumed(1, 3, 0, true);
		g.menu.forceTie();
		g.menu.timeout();
		string score = g.scoreboard.teamA_ScoreLabel.text;
		Assert.Equal("Prairie Hawks won based on yards.\nPrairie Hawks " + score + " defaulters " + score, PlayerPrefs.GetString("summary"));

		g = Resumed(1, 3, 0, true);
		// forceHaltime sends the following timeout to halftime instead of ending the game.
		g.menu.forceHaltime();
		g.menu.timeout();
		Assert.Equal("3rd   4:00", Clock(g));
		Assert.Equal(new[] { "nextQuarter" }, g.gameEventFsm.Fsm.events);
	}

	[Fact]
	public void RewardedAdDoublesTheNewCashOnceWhenFinished()
	{
		var g = Resumed(1, 3, 0, true);
		g.menu.forceWin();
		g.menu.timeout();
		MatchEnd.Summary(g);
		var sum = g.menu.ptSummScript;
		int cash = PlayerPrefs.GetInt("inGameCash");
		// No ad is ready yet, so the button stays hidden and showing an ad pays nothing.
		Assert.False(g.menu.rewardButton.activeSelf);
		g.menu.showRewardedAd();
		Assert.Equal(cash, PlayerPrefs.GetInt("inGameCash"));

		// A skipped ad leaves the cash as it was and keeps the button usable for another try.
		Advertisement.SetReadyForTest(ShowResult.Skipped);
		g.menu.checkRewardAdReady();
		Assert.True(g.menu.rewardButton.activeSelf);
		g.menu.showRewardedAd();
		Assert.Equal("Unfortunately the reward was not completed.", g.menu.rewardButLabel.text);
		Assert.Equal(cash, PlayerPrefs.GetInt("inGameCash"));
		Assert.True(g.menu.rewardBut.interactable);

		// A finished ad adds newGameCash once more, doubling the match's cash, then disables the
		// reward button and re-enables exit, back and next.
		Advertisement.SetReadyForTest(ShowResult.Finished);
		g.menu.showRewardedAd();
		Assert.Equal(cash + sum.newGameCash, PlayerPrefs.GetInt("inGameCash"));
		Assert.Equal(cash + sum.newGameCash, sum.gameCash);
		Assert.Equal("Nice! Your new game cash has doubled.", g.menu.rewardButLabel.text);
		Assert.Equal("onReward", g.summaryFsm.Fsm.events.Last());
		Assert.False(g.menu.rewardBut.interactable);
		Assert.True(g.menu.exitBut.interactable && g.menu.backBut.interactable && g.menu.nextBut.interactable);
	}

	[Fact]
	public void ScrimmageGameEndsBackAtTheTitleWithoutBowlProgress()
	{
		// trainingIndex 1 with the in-game marker still starts a new match, with a toss at 4:00.
		PlayerPrefs.SetInt("trainingIndex", 1);
		PlayerPrefs.SetInt("currentlyInGame", 12345);
		PlayerPrefs.SetInt("teamB_score", 9);
		var g = GameScene.Load();
		GameScene.StartMatch(g);
		Assert.Equal(new[] { "beginToss" }, g.coinTossFsm.Fsm.events);
		Assert.Equal("1st   4:00", Clock(g));
		GameScene.CoinToss(g, true);
		g.menu.forceLoss();
		g.menu.timeout();
		Assert.Equal("Prairie Hawks " + g.scoreboard.teamB_ScoreLabel.text + " defaulters " + g.scoreboard.teamA_ScoreLabel.text, PlayerPrefs.GetString("summary"));
		// The game returns to Title and leaves bowl progress, the saved score of 9 and the marker
		// as they were; only the cash is stored.
		Assert.Equal("Title", PlayerPrefs.GetString("targetScene"));
		Assert.Equal(1, PlayerPrefs.GetInt("bowl_1_progress"));
		Assert.Equal(9, PlayerPrefs.GetInt("teamB_score"));
		Assert.Equal(12345, PlayerPrefs.GetInt("currentlyInGame"));
		Assert.Equal(g.menu.ptSummScript.gameCash, PlayerPrefs.GetInt("inGameCash"));
	}

	// Save and resume.

	static string Shown(GameScene.Game g)
	{
		// Joins both scores, the clock, the down text, every timeout marker as 1 or 0, both lines,
		// yards to go, the side and the kickoff flag into one string, so a resumed match is
		// compared in one assertion.
		var s = g.scoreboard;
		var pm = g.playManager;
		return string.Join("|", s.teamA_ScoreLabel.text, s.teamB_ScoreLabel.text, s.quarterTimeLabel.text, s.down_yards_Label.text,
			string.Concat(s.teamA_TO.Concat(s.teamB_TO).Select(t => t.activeSelf ? 1 : 0)),
			g.scrimmageLine.transform.position.z, g.firstDownLine.transform.position.z, pm.yardsToGo, pm.isTeamAoffense, pm.isKickoff);
	}

	/// <summary>Every stat of both teams, then the points, cash and quarter.</summary>
	static int[] Counts(playManager pm)
	{
		// Reads every public int field whose name ends in _A or _B, then appends the match points,
		// overall score, cash and quarter.
		return typeof(playManager).GetFields().Where(f => f.FieldType == typeof(int) && (f.Name.EndsWith("_A") || f.Name.EndsWith("_B")))
			.Select(f => (int)f.GetValue(pm)).Concat(new[] { pm.gameScore, pm.overallScore, pm.inGameCash, pm.quarter }).ToArray();
	}

	/// <summary>
	/// Kicks a made field goal from the current spot: setBall, kick play 201, the snap, then the
	/// goal trigger message.
	/// </summary>
	static void FieldGoal(GameScene.Game g)
	{
		g.menu.setBall();
		GameScene.CallPlay(g, 201);
		MatchEnd.Snap(g);
		g.football.SendMessage("OnTriggerEnter", g.fgTrig1.GetComponent<BoxCollider>());
	}

	[Fact]
	public void MatchSavedAtAWhistleResumesWithEveryValue()
	{
		var g = NewMatch(false);
		// A 5 s user play, the field goal, its kickoff and a 5 s AI play, reaching a whistle.
		MatchEnd.Play(g, 104, 5f, 5f, true);
		FieldGoal(g);
		MatchEnd.Kickoff(g, 3f);
		MatchEnd.Play(g, 200, 5f, 18f, true);
		Assert.Equal(1, g.playManager.fg_made_A);
		// Every stat gets its own count, so a value saved or loaded under another key shows.
		var stats = typeof(playManager).GetFields().Where(f => f.FieldType == typeof(int) && (f.Name.EndsWith("_A") || f.Name.EndsWith("_B"))).ToArray();
		// The values are written after the last whistle, and the timeout that follows is the last
		// step before reloading.
		for (int i = 0; i < stats.Length; i++) stats[i].SetValue(g.playManager, i + 1);
		g.menu.timeout();
		Assert.Equal("Timeout defaulters", MatchEnd.Call(g));
		Assert.Equal("3", g.scoreboard.teamA_ScoreLabel.text);
		string shown = Shown(g);
		var counts = Counts(g.playManager);

		// A second load reads only the prefs: there is no toss, and the playbook button is pressed
		// automatically.
		var r = GameScene.Load();
		GameScene.StartMatch(r);
		Assert.Equal(shown, Shown(r));
		Assert.Equal(counts, Counts(r.playManager));
		Assert.Empty(r.coinTossFsm.Fsm.events);
		Assert.Equal(new[] { "autoPressed" }, r.playbookButtFsm.Fsm.events);
	}

	[Fact]
	public void PauseDuringAPlaySavesTheBallsSpot()
	{
		var g = Resumed(1, 3, 0, true, 3);
		Assert.Equal("1st   3:01", Clock(g));
		g.menu.setBall();
		GameScene.CallPlay(g, 104);
		MatchEnd.Snap(g);
		// The carrier is moved to z 4 and a frame is run so the football follows before the app
		// pause saves.
		g.playManager.hasBall.transform.position = new Vector3(0f, 0f, 4f);
		Engine.Frame(0.25f);
		MatchEnd.PauseApp(g);
		float ball = g.football.transform.position.z;
		// The save puts the line at the ball and the first-down line ten yards beyond it, keeping
		// the down.
		Assert.Equal(ball, PlayerPrefs.GetFloat("scrimmagePos"));
		Assert.Equal(ball + 10f * yd, PlayerPrefs.GetFloat("firstDownPos"), 4);
		g = GameScene.Load();
		GameScene.StartMatch(g);
		Assert.Equal(ball, g.scrimmageLine.transform.position.z);
		Assert.Equal("3rd & 10", g.scoreboard.down_yards_Label.text);

		// With the AI carrying, the save is its 1st and 10 at the ball.
		g = Resumed(1, 3, 0, false, 3);
		g.menu.setBall();
		GameScene.CallPlay(g, 200);
		MatchEnd.Snap(g);
		MatchEnd.PauseApp(g);
		// With the AI carrying, the save instead gives it 1st & 10, with the first-down line ten
		// yards toward negative z from the ball.
		Assert.Equal(1, PlayerPrefs.GetInt("downIndex"));
		Assert.Equal(10f, PlayerPrefs.GetFloat("ydsToGo"));
		Assert.Equal(g.football.transform.position.z - 10f * yd, PlayerPrefs.GetFloat("firstDownPos"), 4);
	}

	[Fact]
	public void NewMatchResumesOnlyAfterItsFirstWhistleAndRekicksAfterAScore()
	{
		var g = GameScene.Load();
		GameScene.StartMatch(g);
		GameScene.CoinToss(g, false);
		// The toss alone does not mark the match as in progress.
		Assert.Equal(0, PlayerPrefs.GetInt("currentlyInGame"));
		g = NewMatch(false);
		Assert.Equal(new[] { "beginToss" }, g.coinTossFsm.Fsm.events);
		// NewMatch's kickoff reaches the first whistle, after which the marker is set.
		Assert.Equal(12345, PlayerPrefs.GetInt("currentlyInGame"));
		MatchEnd.Play(g, 104, 5f, 5f, true);
		FieldGoal(g);
		// The score sets forceKickoff, so the resumed match starts with team A kicking off from
		// -15 yards.
		Assert.Equal(12345, PlayerPrefs.GetInt("forceKickoff"));

		g = GameScene.Load();
		GameScene.StartMatch(g);
		Assert.True(g.playManager.isKickoff && g.playManager.isTeamAoffense);
		Assert.Equal(-15f * yd, g.scrimmageLine.transform.position.z, 3);
		Assert.Equal("3", g.scoreboard.teamA_ScoreLabel.text);
		// This resume raises autoPressed twice, once more than the plain resume above.
		Assert.Equal(new[] { "autoPressed", "autoPressed" }, g.playbookButtFsm.Fsm.events);
	}

	// Training mode.

	[Fact]
	public void TrainingBoughtAtTheHubOpensItsDrillAndReportsEachWhistle()
	{
		PlayerPrefs.SetInt("currentBowlIndex", 200);
		PlayerPrefs.SetInt("maxBowlEarned", 200);
		PlayerPrefs.SetInt("train_2_progress", 1);
		var hub = TeamScenes.LoadBowlHub();
		TeamScenes.LoadInfo(hub);
		hub.info.trainingBuyPress();
		// Buying at the hub with bowl 200 unlocked writes trainingIndex 2.
		Assert.Equal(2, PlayerPrefs.GetInt("trainingIndex"));

		var g = GameScene.Load();
		GameScene.StartMatch(g);
		// The training match swaps in the training field, hides the main field and the crowds, and
		// skips the toss.
		Assert.True(g.fieldTrain.activeSelf);
		Assert.False(g.field.activeSelf || g.crowds.activeSelf);
		Assert.Equal("trainingFieldTex", g.fieldTrain.GetComponent<Renderer>().material.mainTexture.name);
		Assert.Empty(g.coinTossFsm.Fsm.events);
		Assert.Equal(new[] { "enableTraining" }, g.trainingFsm.Fsm.events);
		MatchEnd.SetUpDrill(g, true);
		MatchEnd.Play(g, 104, 4f, 12f * yd, true);
		// The 4 s, 12-yard play raises whistleCalled and sets gotFirstDown, while the user-contact
		// flags stay false.
		Assert.Equal(new[] { "enableTraining", "whistleCalled" }, g.trainingFsm.Fsm.events);
		var v = g.trainingFsm.FsmVariables;
		Assert.True(v.GetFsmBool("gotFirstDown").Value);
		Assert.False(v.GetFsmBool("userTouchedBall").Value || v.GetFsmBool("userMadeTackle").Value || v.GetFsmBool("userTackledRec").Value);
		Assert.False(g.training.onFieldStuff[0].activeSelf);
		// Training shows no quarter clock and saves none.
		Assert.Equal("", g.scoreboard.quarterTimeLabel.text);
		Assert.False(PlayerPrefs.HasKey("quarter"));
	}

	[Fact]
	public void DefenseDrillGetsTheUsersTackleUntilTheNextSnap()
	{
		PlayerPrefs.SetInt("trainingIndex", 3);
		var g = GameScene.Load();
		GameScene.StartMatch(g);
		MatchEnd.SetUpDrill(g, false);
		g.menu.setBall();
		GameScene.CallPlay(g, 200);
		MatchEnd.Snap(g);
		MatchEnd.Seconds(2f);
		var user = g.controlsA.Single(p => p.isJoystickControl);
		// The user's controller hitting the carrier counts as a tackle once a frame runs.
		user.SendMessage("OnControllerColliderHit", new ControllerColliderHit { gameObject = g.playManager.hasBall, normal = Vector3.forward });
		Engine.Frame(0.25f);
		var v = g.trainingFsm.FsmVariables;
		Assert.Equal("whistleCalled", g.trainingFsm.Fsm.events.Last());
		Assert.True(v.GetFsmBool("userMadeTackle").Value);
		Assert.False(v.GetFsmBool("gotFirstDown").Value);

		// The next play resets userMadeTackle, and a second whistleCalled follows.
		MatchEnd.Play(g, 200, 2f, -3f, true);
		Assert.Equal(2, g.trainingFsm.Fsm.events.Count(e => e == "whistleCalled"));
		Assert.False(v.GetFsmBool("userMadeTackle").Value);
	}
}
