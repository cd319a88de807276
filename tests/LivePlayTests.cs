/*
 * Drives single plays of a loaded match through the LivePlay helpers and checks how the play
 * manager, scoreboard, field lines and football react. Each test builds a game with Ball or
 * NewMatch, calls a play with Next, snaps, and then moves, throws, kicks, catches or tackles
 * players directly before asserting on the resulting state. The tests write distances in yards and
 * turn them into field units through Yd, so the checks follow whatever end-zone depth the scene
 * has. The constructor clears PlayerPrefs, so saved match state from one test never reaches the
 * next.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class LivePlayTests
{
	/// <summary>
	/// xUnit builds a new instance for every test, so this wipe runs before each one; checks such
	/// as the forceKickoff value in the touchdown test depend on starting from empty prefs.
	/// </summary>
	public LivePlayTests() { PlayerPrefs.DeleteAll(); }

	/// <summary>
	/// Field units per yard: the end-zone line's z divided by 50, so 10f * Yd(g) is ten yards at
	/// any field scale.
	/// </summary>
	static float Yd(GameScene.Game g) { return g.playManager.endZoneZ / 50f; }

	/// <summary>A user kickoff with the meter stopped above fill, aimed by the stick.</summary>
	static void UserKickoff(GameScene.Game g, float fill, Vector2 stick)
	{
		// Calls play 202 before the meter is polled. Until then waits frame by frame for the meter
		// to pass fill, so the snap stops it just above that value, for example just over 0.9 in
		// the kickoff test below.
		LivePlay.Next(g, 202);
		// The stick is set before the snap so that it aims the kick; the sideline case passes (1,
		// 0) to push the landing spot past sidelineX.
		g.stick.input = stick;
		LivePlay.Until(() => g.kickMeter.meterAmount > fill);
		LivePlay.Snap(g);
		// playersA[0] always kicks here, so every caller first gives team A the ball.
		LivePlay.Kick(g, g.playersA[0]);
	}

	// The snap, a pass released and caught through the hands' trigger.
	[Fact]
	public void SnapThrowAndCatch()
	{
		var g = LivePlay.Ball(true, 0f);
		var pm = g.playManager;
		LivePlay.Next(g, 100);
		LivePlay.Snap(g);
		// Phase 1 is the live play after the snap; the out-of-bounds test sees 2 once the whistle
		// has blown.
		Assert.Equal(1, pm.playPhase);
		Assert.Same(g.playersA[0], pm.hasBall);
		// intendedReceivers holds indices into playersA, picked by the called play 100.
		var receiver = g.playersA[pm.intendedReceivers[0]];
		LivePlay.RunRoute(receiver, 3);
		// After the release the ball is loose: it is detached from the thrower and handed back to
		// physics. The catch reverses this by parenting it to the receiver's right hand.
		LivePlay.Throw(g);
		Assert.True(pm.ballForGrabs);
		Assert.Null(g.football.transform.parent);
		Assert.False(g.football.GetComponent<Rigidbody>().isKinematic);
		Assert.Equal(1, pm.pass_att_A);
		Assert.True(LivePlay.Catch(g, receiver));
		Assert.Equal(1, pm.pass_comp_A);
		// 100 for the catch, 100 for the first five yards past the line.
		Assert.Equal(200, pm.newPoints);
		Assert.Same(receiver.transform.Find("mixamorig:RightHand"), g.football.transform.parent);
	}

	// A kickoff return, a gain short of the first down and one past it.
	[Fact]
	public void WhistlesSpotTheBallAndCountTheDowns()
	{
		// NewMatch(12), then a toss where the user does not kick, so team B kicks off with play
		// 302 and team A returns.
		var g = LivePlay.NewMatch(12);
		var pm = g.playManager;
		GameScene.CoinToss(g, false);
		LivePlay.Next(g, 302);
		LivePlay.Snap(g);
		LivePlay.Kick(g, g.playersB[0]);
		var returner = g.playersA[0];
		Assert.True(LivePlay.Catch(g, returner));
		Assert.True(pm.isTeamAoffense);
		// The returner is carried to z -20, and the spot checked below must be within 0.3 of it.
		LivePlay.Carry(returner, -20f);
		LivePlay.Tackle(g.playersB[3], returner);
		// The return is spotted where it ended, not at the best spot of an earlier carry.
		Assert.InRange(g.scrimmageLine.transform.position.z, -20.3f, -19.7f);
		Assert.Equal("1st & 10", g.scoreboard.down_yards_Label.text);
		float line = g.scrimmageLine.transform.position.z;
		// The first-down line sits ten yards ahead of team A's line, for example -20 + 10 * Yd.
		Assert.Equal(line + 10f * Yd(g), g.firstDownLine.transform.position.z, 3);

		LivePlay.Next(g, 0);
		LivePlay.Snap(g);
		var runner = LivePlay.Handoff(g);
		// A 4-yard gain leaves 6 to go on 2nd down and leaves the first-down line where it was.
		LivePlay.Carry(runner, line + 4f * Yd(g));
		LivePlay.Tackle(g.playersB[6], runner);
		Assert.Equal("2nd & 6", g.scoreboard.down_yards_Label.text);
		Assert.Equal("gain of 4", LivePlay.CallText(g));
		Assert.Equal(line + 10f * Yd(g), g.firstDownLine.transform.position.z, 3);

		LivePlay.Next(g, 0);
		LivePlay.Snap(g);
		runner = LivePlay.Handoff(g);
		// 13 yards clears the 10 needed, so the downs reset to 1st & 10 and the first-down line
		// moves to ten yards past the new spot.
		LivePlay.Carry(runner, line + 13f * Yd(g));
		LivePlay.Tackle(g.playersB[6], runner);
		Assert.Equal("1st & 10", g.scoreboard.down_yards_Label.text);
		Assert.InRange(g.scrimmageLine.transform.position.z - line, 13f * Yd(g) - 0.3f, 13f * Yd(g) + 0.3f);
		Assert.Equal(g.scrimmageLine.transform.position.z + 10f * Yd(g), g.firstDownLine.transform.position.z, 3);
		// The long gains do not score: team A's label is still 0.
		Assert.Equal("0", g.scoreboard.teamA_ScoreLabel.text);
	}

	[Fact]
	public void UserKickLandsTowardItsTargetInProportionToThePower()
	{
		var g = LivePlay.Ball(true, -10f);
		var pm = g.playManager;
		LivePlay.Next(g, 200);
		var punter = g.controlsA[0];
		// Waits for the meter to pass 0.6 before the snap, then reads the value it stopped at as
		// the kick's power.
		LivePlay.Until(() => g.kickMeter.meterAmount > 0.6f);
		// Full-power distance grows from 55 to 70 yards with the punter's skill, so skill 0.5
		// gives 62.5 yards. The target is that far straight ahead of the punter.
		float maxDist = Mathf.Lerp(55f, 70f, punter.kickingSkill_pct) * Yd(g);
		var target = punter.transform.position + new Vector3(0f, 0f, maxDist);
		LivePlay.Snap(g);
		float power = g.kickMeter.meterAmount;
		LivePlay.Kick(g, g.playersA[0]);
		var from = pm.ballThrownPos;
		// The land spot lies the power's fraction of the way from release to target; power 0.65
		// lands 65% of the way there.
		Assert.Equal(from.x + (target.x - from.x) * power, pm.ballLandPos.x, 2);
		Assert.Equal(from.z + (target.z - from.z) * power, pm.ballLandPos.z, 2);
		// A punt hangs a quarter longer than a 45 degree kick of the same length.
		float dist = new Vector2(pm.ballLandPos.x - from.x, pm.ballLandPos.z - from.z).magnitude;
		// Flight time is the z distance over the ball's z speed. A 45 degree kick covering dist
		// takes sqrt(2 * dist / 9.81), so for dist 40 that is about 2.86 s, and the asserted 1.25
		// times it is about 3.57 s.
		float flight = (pm.ballLandPos.z - from.z) / g.football.GetComponent<Rigidbody>().velocity.z;
		Assert.Equal(1.25f * Mathf.Sqrt(2f * dist / 9.81f), flight, 3);
		Assert.Equal(1, pm.punts_A);
	}

	[Fact]
	public void AiPuntTargetAndPowerFollowSkillAndDifficulty()
	{
		// Local helper: a team B punt on a new game whose third Ball argument is 5 + level. It
		// returns the yards from release to landing and the landing x.
		float[] Punt(int level, float skill)
		{
			var g = LivePlay.Ball(false, 0f, 5 + level);
			var pm = g.playManager;
			// isPunt is set before the call, and play 300 must then leave kickIndex at 1.
			pm.isPunt = true;
			LivePlay.Next(g, 300);
			Assert.Equal(1, pm.kickIndex);
			var kicker = g.controlsB[0];
			// Difficulty and skill are overwritten after the call but before the snap, so the kick
			// reads these values.
			kicker.levelOfDiff = level;
			kicker.kickingSkill_pct = skill;
			LivePlay.Snap(g);
			LivePlay.Kick(g, g.playersB[0]);
			var from = pm.ballThrownPos;
			// Team B kicks toward negative z, so release z minus landing z is positive; dividing
			// by Yd turns it into yards.
			return new[] { (from.z - pm.ballLandPos.z) / Yd(g), pm.ballLandPos.x };
		}
		var weak = Punt(0, 0f);
		var strong = Punt(2, 1f);
		// The weakest kicker on the easiest level aims 55 yards with 0.8 to 0.9 of the power; the
		// strongest on the hardest aims 70 with 0.95 to 1.05.
		Assert.InRange(weak[0], 42f, 50.5f);
		Assert.InRange(strong[0], 65.5f, 74f);
		// The weak punt must land within half of 1.25 * 24.35, about 15.2 units, either side of x
		// 0.
		Assert.InRange(weak[1], -0.5f * 1.25f * 24.35f, 0.5f * 1.25f * 24.35f);
	}

	[Fact]
	public void StylePointsGoToTheUserTeamOnlyAndMultiplyByTheCombo()
	{
		var g = LivePlay.Ball(false, 0f);
		var pm = g.playManager;
		// runToPassFactor is zeroed before the play is called; the test then expects the AI's pass
		// completion.
		pm.runToPassFactor = 0f;
		LivePlay.Next(g, 200);
		LivePlay.Snap(g);
		LivePlay.RunRoute(g.playersB[pm.intendedReceivers[0]], 4);
		// Every team A player is moved far away to x -20, z 30, so none of them can reach the
		// throw.
		foreach (var p in g.playersA) p.transform.position = new Vector3(-20f, 0f, 30f);
		LivePlay.AiThrow(g);
		var receiver = LivePlay.Nearest(g.playersB, pm.ballLandPos);
		Assert.True(LivePlay.Catch(g, receiver));
		Assert.Equal(1, pm.pass_comp_B);
		var user = g.controlsA.First(c => c.isJoystickControl);
		// The joystick-controlled team A player makes the tackle, and only that player's plays
		// score.
		LivePlay.Tackle(user.gameObject, receiver);
		// The user's tackle scores 50 and 1000; the AI's completion scores nothing.
		Assert.Equal(1050, pm.gameScore);

		LivePlay.Spot(g, true, -10f);
		LivePlay.Next(g, 0);
		LivePlay.Snap(g);
		var runner = LivePlay.Handoff(g);
		int before = pm.gameScore;
		// A defender is placed 2 units to the runner's right; that defender makes the tackle
		// below.
		g.playersB[6].transform.position = runner.transform.position + new Vector3(2f, 0f, 0f);
		for (int spin = 0; spin < 2; spin++)
		{
			// Each Press(g, 1) with its two animator transitions is one spin, and two spins raise
			// comboMult to 2.
			LivePlay.Press(g, 1);
			LivePlay.Transition(runner, "locomotionRight -> spinRight");
			LivePlay.Transition(runner, "spinRight -> locomotionRight");
		}
		Assert.Equal(2, pm.comboMult);
		// 200 points are pending before the tackle, and the tackle books 400, which is 200 times
		// the combo of 2.
		Assert.Equal(200, pm.newPoints);
		LivePlay.Tackle(g.playersB[6], runner);
		Assert.Equal(before + 400, pm.gameScore);
		// The popup shows the booked points and the new total on two lines.
		Assert.Equal("+400 pts\nScore: " + pm.gameScore, g.menu.scoreTextScript.scoreLabel.text);
	}

	[Fact]
	public void DiveIntoTheEndZoneScoresATouchdownAndTheJumpMeter()
	{
		var g = LivePlay.Ball(true, 30f);
		var pm = g.playManager;
		LivePlay.Next(g, 0);
		LivePlay.Snap(g);
		var runner = LivePlay.Handoff(g);
		// Stops one unit short of the goal line, then presses button 2 and forces the dive before
		// the ball crosses.
		LivePlay.Carry(runner, pm.endZoneZ - 1f);
		LivePlay.Press(g, 2);
		LivePlay.Transition(runner, "locomotionRight -> diveRoll");
		LivePlay.Carry(runner, pm.endZoneZ + 0.5f);
		Assert.Equal("6", g.scoreboard.teamA_ScoreLabel.text);
		Assert.Equal("touchdown", g.scoreboard.down_yards_Label.text);
		Assert.StartsWith("TOUCHDOWN", LivePlay.CallText(g));
		Assert.True(pm.choosingXtraPts);
		// The touchdown opens the extra-point choice through the xtraPts FSM.
		Assert.Contains("xtraPts_in", g.xtraPtsFsm.Fsm.events);
		int score = pm.gameScore;
		// Carried 3.4 units into the end zone, the jump meter reads +300. The points are booked
		// only when the runner reaches the stop transition.
		LivePlay.Carry(runner, pm.endZoneZ + 3.4f);
		Assert.Equal("+300", g.jumpMeter.label.text);
		LivePlay.Transition(runner, "AnyState -> sprint2stop");
		Assert.Equal(300, pm.divePts);
		Assert.Equal(score + 300, pm.gameScore);
		// A later call shows the points no more.
		int popups = g.menu.scoreText_fsm.Fsm.events.Count(e => e == "tweenIn");
		pm.displayCall("TURNOVER", false, false);
		Assert.Equal(popups, g.menu.scoreText_fsm.Fsm.events.Count(e => e == "tweenIn"));

		// The extra point kicked through the goal trigger; the scorer then kicks off.
		g.menu.doneChoosingXtraPts();
		// Both menu calls come before CallPlay(201), the kick play also used for field goals.
		g.menu.setup_xtraKick();
		GameScene.CallPlay(g, 201);
		LivePlay.Snap(g);
		LivePlay.Kick(g, g.playersA[0]);
		// The goal trigger's message is sent straight to the ball, so the try is judged without
		// waiting for the flight.
		g.football.SendMessage("OnTriggerEnter", g.fgTrig1.GetComponent<Collider>());
		Assert.Equal("Extra Point is Good", LivePlay.CallText(g));
		Assert.Equal("7", g.scoreboard.teamA_ScoreLabel.text);
		Assert.True(pm.isKickoff);
		// The scorer kicks off from -15 yards, on its own side of midfield.
		Assert.Equal(-15f * Yd(g), g.scrimmageLine.transform.position.z, 3);
		// The later kickoff is also written to prefs; the resume test in MatchEndTests shows a
		// reloaded match re-kicking from it.
		Assert.Equal(12345, PlayerPrefs.GetInt("forceKickoff"));
	}

	[Fact]
	public void TwoPointTryScoresOnlyByReachingTheEndZone()
	{
		var g = LivePlay.Ball(true, 0f);
		var pm = g.playManager;
		// setup_2ptConv sets up the try before run play 0 is called.
		g.menu.setup_2ptConv();
		GameScene.CallPlay(g, 0);
		LivePlay.Snap(g);
		var runner = LivePlay.Handoff(g);
		// Tackled short of the end zone, the try fails with no points, and a kickoff follows.
		LivePlay.Tackle(g.playersB[6], runner);
		Assert.Equal("Missed 2 pt conversion", LivePlay.CallText(g));
		Assert.Equal("0", g.scoreboard.teamA_ScoreLabel.text);
		Assert.True(pm.isKickoff);

		LivePlay.Spot(g, true, 0f);
		g.menu.setup_2ptConv();
		GameScene.CallPlay(g, 0);
		LivePlay.Snap(g);
		runner = LivePlay.Handoff(g);
		// Reaching the end zone is enough; no tackle is needed.
		LivePlay.Carry(runner, pm.endZoneZ + 1f);
		Assert.Equal("2 pt successful", LivePlay.CallText(g));
		Assert.Equal("2", g.scoreboard.teamA_ScoreLabel.text);
		Assert.Equal(1, pm.two_pt_made_A);
	}

	[Fact]
	public void FieldGoalsMadeThroughTheGoalAndMissedIntoTheNet()
	{
		var g = LivePlay.Ball(true, 25f);
		var pm = g.playManager;
		LivePlay.Next(g, 201);
		LivePlay.Snap(g);
		LivePlay.Kick(g, g.playersA[0]);
		// The second goal trigger scores as the first does in the other tests.
		g.football.SendMessage("OnTriggerEnter", g.fgTrig2.GetComponent<Collider>());
		Assert.Equal("Field Goal!", LivePlay.CallText(g));
		Assert.Equal("3", g.scoreboard.teamA_ScoreLabel.text);
		Assert.Equal(1, pm.fg_made_A);
		Assert.True(pm.isKickoff);

		// Missed from outside the defense's 25: the defense takes over at the spot of the kick.
		LivePlay.Spot(g, true, 10f);
		LivePlay.Next(g, 201);
		LivePlay.Snap(g);
		LivePlay.Kick(g, g.playersA[0]);
		// Land drops the ball onto net1 at the far end-zone depth, which is called a miss.
		LivePlay.Land(g, g.net1, new Vector3(4f, 2f, pm.farendzoneZ));
		Assert.Equal("Missed Field Goal", LivePlay.CallText(g));
		Assert.False(pm.isTeamAoffense);
		// Team B takes over at the spot of the kick, z 10.
		Assert.Equal(10f, g.scrimmageLine.transform.position.z, 3);
		Assert.Equal("1st & 10", g.scoreboard.down_yards_Label.text);

		// Missed from inside it: the defense takes over at its 25.
		LivePlay.Spot(g, true, 30f);
		LivePlay.Next(g, 201);
		LivePlay.Snap(g);
		LivePlay.Kick(g, g.playersA[0]);
		// A miss landing on the field rather than the net still gives the ball away.
		LivePlay.Land(g, g.field, new Vector3(4f, 0.1f, 44f));
		Assert.False(pm.isTeamAoffense);
		// Here the line moves back to 25 yards rather than staying at the kick's spot of 30.
		Assert.Equal(25f * Yd(g), g.scrimmageLine.transform.position.z, 3);
		// Three attempts: one made and two missed.
		Assert.Equal(3, pm.fg_att_A);
	}

	[Fact]
	public void SafetyGivesTheDefenseTwoAndTheScoredOnTeamPunts()
	{
		var g = LivePlay.Ball(true, -42f);
		var pm = g.playManager;
		LivePlay.Next(g, 0);
		LivePlay.Snap(g);
		var runner = LivePlay.Handoff(g);
		// The runner is carried one unit behind team A's own goal line at -endZoneZ.
		LivePlay.Carry(runner, -pm.endZoneZ - 1f);
		LivePlay.Tackle(g.playersB[6], runner);
		Assert.Equal("Safety", LivePlay.CallText(g));
		Assert.Equal("2", g.scoreboard.teamB_ScoreLabel.text);
		Assert.Equal("safety", g.scoreboard.down_yards_Label.text);
		Assert.True(pm.isTeamAoffense);
		Assert.True(pm.isPunt);
		// The scored-on team keeps the ball only to punt from -15 yards.
		Assert.Equal(-15f * Yd(g), g.scrimmageLine.transform.position.z, 3);
	}

	[Fact]
	public void KickoffsEndInTouchbacksAndWideOnesArePenalized()
	{
		// Caught in the end zone and downed there.
		var g = LivePlay.Ball(true, 0f);
		var pm = g.playManager;
		// isKickoff is set before doKickoff(false) so the spot becomes a team A kickoff before
		// UserKickoff calls play 202.
		pm.isKickoff = true;
		pm.doKickoff(false);
		UserKickoff(g, 0.9f, Vector2.zero);
		var returner = g.playersB[0];
		// The returner is put 3 units deep in the end zone at the landing x, so the catch happens
		// there.
		returner.transform.position = new Vector3(pm.ballLandPos.x, 0f, pm.endZoneZ + 3f);
		Assert.True(LivePlay.Catch(g, returner, false));
		Assert.False(pm.isTeamAoffense);
		LivePlay.Tackle(g.playersA[6], returner);
		Assert.Equal("Touchback", LivePlay.CallText(g));
		Assert.Equal(25f * Yd(g), g.scrimmageLine.transform.position.z, 3);
		Assert.Equal("1st & 10", g.scoreboard.down_yards_Label.text);

		// Bouncing in the end zone and out of its back: a loose kick, not an incomplete pass.
		LivePlay.Spot(g, true, 0f);
		pm.isKickoff = true;
		pm.doKickoff(false);
		UserKickoff(g, 0.9f, Vector2.zero);
		// A first landing inside the end zone leaves the play live in phase 1; the second, past
		// farendzoneZ, ends it.
		LivePlay.Land(g, g.field, new Vector3(0f, 0.1f, pm.endZoneZ + 2f));
		Assert.Equal(1, pm.playPhase);
		LivePlay.Land(g, g.field, new Vector3(0f, 0.1f, pm.farendzoneZ + 1f));
		Assert.Equal("Touchback", LivePlay.CallText(g));
		Assert.False(pm.isTeamAoffense);
		Assert.Equal(25f * Yd(g), g.scrimmageLine.transform.position.z, 3);

		// Over the sideline untouched: re-kicked from 10 yards back.
		LivePlay.Spot(g, true, 0f);
		pm.isKickoff = true;
		pm.doKickoff(false);
		float spot = g.scrimmageLine.transform.position.z;
		// Full stick to the right sends the kick past sidelineX.
		UserKickoff(g, 0.9f, new Vector2(1f, 0f));
		Assert.True(pm.ballLandPos.x > pm.sidelineX);
		// The ball is moved 97% of the way to its landing spot and a frame is run before the
		// landings.
		g.football.transform.position = Vector3.Lerp(pm.ballThrownPos, pm.ballLandPos, 0.97f);
		Engine.Frame();
		LivePlay.Land(g, g.field, pm.ballLandPos);
		LivePlay.Land(g, g.field, pm.ballLandPos + new Vector3(2f, 0f, 2f));
		// Only the text before " / " is checked, since the call can carry more after it.
		Assert.Equal("Kickoff Penalty", LivePlay.CallText(g).Split(" / ")[0]);
		Assert.True(pm.isTeamAoffense);
		Assert.True(pm.isKickoff);
		// The re-kick moves back 10 yards: spot - 10 * Yd.
		Assert.Equal(spot - 10f * Yd(g), g.scrimmageLine.transform.position.z, 3);
		LivePlay.Next(g, 202);
		Assert.Equal("penalty", g.scoreboard.down_yards_Label.text);
	}

	[Fact]
	public void InterceptionTurnsTheBallOverAndFourthDownFailuresToo()
	{
		var g = LivePlay.Ball(true, 0f);
		var pm = g.playManager;
		LivePlay.Next(g, 100);
		LivePlay.Snap(g);
		LivePlay.RunRoute(g.playersA[pm.intendedReceivers[0]], 3);
		LivePlay.Throw(g);
		var defender = g.controlsB[1];
		// Waits until the defender flags the ball as loose, then makes the catch directly.
		LivePlay.Until(() => defender.ballUpForGrabs);
		defender.caughtBall();
		Assert.Equal("TURNOVER", LivePlay.CallText(g));
		Assert.False(pm.isTeamAoffense);
		Assert.Equal(1, pm.intercepts_B);
		Assert.Equal(1, pm.pass_intercept_A);
		// The defender is moved to z -8 before the tackle, so the new spot is known.
		defender.transform.position = new Vector3(3f, 0f, -8f);
		LivePlay.Tackle(g.playersA[8], defender.gameObject);
		Assert.Equal("1st & 10", g.scoreboard.down_yards_Label.text);
		Assert.InRange(g.scrimmageLine.transform.position.z, -8.2f, -7.8f);
		// Team B moves toward negative z, so its first-down line is ten yards below the spot.
		Assert.Equal(g.scrimmageLine.transform.position.z - 10f * Yd(g), g.firstDownLine.transform.position.z, 3);

		// Four incomplete passes: the lines stay, the downs run out and the ball changes sides.
		LivePlay.Spot(g, true, 5f);
		// Four incompletions from spot 5; each label is read after the ball lands.
		var labels = new string[4];
		for (int down = 0; down < 4; down++)
		{
			LivePlay.Next(g, 101);
			LivePlay.Snap(g);
			LivePlay.RunRoute(g.playersA[pm.intendedReceivers[0]], 2);
			LivePlay.Throw(g);
			LivePlay.Land(g, g.field, pm.ballLandPos);
			labels[down] = g.scoreboard.down_yards_Label.text;
		}
		// The fourth miss turns the ball over, and team B gets 1st & 10 at the same spot.
		Assert.Equal(new[] { "2nd & 10", "3rd & 10", "4th & 10", "1st & 10" }, labels);
		Assert.False(pm.isTeamAoffense);
		Assert.Equal(5f, g.scrimmageLine.transform.position.z, 3);
		Assert.Equal(5f - 10f * Yd(g), g.firstDownLine.transform.position.z, 3);
	}

	[Fact]
	public void FourthDownWhistleKeepsTheBallPastTheLineAndTurnsItOverShort()
	{
		var g = LivePlay.Ball(true, 0f);
		var pm = g.playManager;
		// 4th & 10 at midfield, as three earlier downs would leave it; the user then runs 12 yards, past the line.
		var down = typeof(playManager).GetField("downIndex", BindingFlags.NonPublic | BindingFlags.Instance);
		down.SetValue(pm, 4);
		MatchEnd.Play(g, 3, 30f, 12f * Yd(g), false);
		Assert.Equal("1st & 10", g.scoreboard.down_yards_Label.text);
		Assert.True(pm.isTeamAoffense);

		float line = g.scrimmageLine.transform.position.z;
		down.SetValue(pm, 4);
		// Only 5 yards past the new line on 4th down falls short of 10, so the ball changes sides.
		MatchEnd.Play(g, 3, 30f, line + 5f * Yd(g), false);
		Assert.Equal("1st & 10", g.scoreboard.down_yards_Label.text);
		Assert.False(pm.isTeamAoffense);
	}

	[Fact]
	public void RunningOutOfBoundsStopsTheClockAtTheSpot()
	{
		var g = LivePlay.Ball(true, 0f);
		var pm = g.playManager;
		LivePlay.Next(g, 0);
		LivePlay.Snap(g);
		Assert.False(g.scoreboard.pauseClock);
		var runner = LivePlay.Handoff(g);
		// The third argument moves the runner sideways: first to x 20 inside the field, then half
		// a unit past the sideline.
		LivePlay.Carry(runner, 6f, 20f);
		LivePlay.Carry(runner, 6f, pm.sidelineX + 0.5f);
		Assert.Equal(2, pm.playPhase);
		Assert.True(g.scoreboard.pauseClock);
		Assert.Equal(6f, g.scrimmageLine.transform.position.z, 1);
		// Spot 6 from a line at 0 leaves 3 to go on 2nd down.
		Assert.Equal("2nd & 3", g.scoreboard.down_yards_Label.text);
	}
}
