/*
 * Drives the match scene through start-up, coin toss, play calling, kicks, saved-game resume,
 * settings and pause with xUnit. Each test gets a fresh match from StartedMatch, changes the
 * playManager's fields or the saved preferences, then calls GameScene or menu methods. It checks
 * the labels, transforms, preferences and FSM event lists that result. Toss and play choices come
 * from Random, so the fixed seed in the constructor makes them repeat from run to run.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class MatchStartTests
{
	/// <summary>
	/// Clearing PlayerPrefs stops one test's saved state reaching the next, and seed 7 fixes every
	/// random toss and AI pick. The title is loaded before any match because it writes the
	/// first-launch defaults and the team table (totalTeams, teamNames and the skill columns) that
	/// the match scene reads.
	/// </summary>
	public MatchStartTests() { PlayerPrefs.DeleteAll(); Random.InitState(7); MenuScenes.LoadTitle(); }

	/// <summary>
	/// Loads the match scene and starts the match, so the asset, skill and game-detail events have
	/// fired before the caller inspects anything.
	/// </summary>
	static GameScene.Game StartedMatch()
	{
		var g = GameScene.Load();
		GameScene.StartMatch(g);
		return g;
	}

	[Fact]
	public void NewMatchLoadsStadiumAndTeamsThenTossesAndSetsUpTheKickoff()
	{
		PlayerPrefs.SetInt("currentAIteam", 2);
		var g = StartedMatch();
		// The asset FSM must receive these seven events in this exact order, ending with
		// beginGame.
		Assert.Equal(new[] { "aiTeamLoaded", "userTeamLoaded", "stadiumLoaded", "aiSkillsSet", "userSkillsSet", "gameDetailSet", "beginGame" }, g.assetsFsm.Fsm.events);
		// With no saved bowl the title's default bowl index of 100 applies, and it selects this
		// texture and light intensity.
		Assert.Equal("sunriseBowlTex", g.field.GetComponent<Renderer>().material.mainTexture.name);
		Assert.Equal(2.7f, g.mainLight.GetComponent<Light>().intensity);
		Assert.Equal("defaulters", g.scoreboard.teamA_nameLabel.text);
		// The AI team's name and tackle skill are taken at index currentAIteam (2 here) from the
		// imported columns, and the skill is also written back to tackleSkillB.
		Assert.Equal(PlayerPrefsX.GetStringArray("teamNames")[2], g.scoreboard.teamB_nameLabel.text);
		Assert.Equal(int.Parse(PlayerPrefsX.GetStringArray("tackleSkill")[2]), g.playManager.tackleSkillB);
		Assert.Equal(g.playManager.tackleSkillB, PlayerPrefs.GetInt("tackleSkillB"));
		// A new match opens in the 1st quarter with 4:00 on the clock.
		Assert.Equal("1st   4:00", g.scoreboard.quarterTimeLabel.text);
		// Only a new match sends beginToss. A resumed match sends nothing to the toss FSM.
		Assert.Equal(new[] { "beginToss" }, g.coinTossFsm.Fsm.events);
		Assert.False(g.menu.pauseButt.activeSelf);

		// The returned flag tells whether the user won, and the label and kicking side follow from
		// it.
		bool userWon = GameScene.CoinToss(g, true);
		var pm = g.playManager;
		if (userWon) Assert.Equal("defaulters won the toss", g.menu.coinTossLabel.text);
		else Assert.EndsWith(pm.isTeamAoffense ? "elected to receive." : "elected to kick.", g.menu.coinTossLabel.text);
		// The kicking side's spot is 15 yards scaled by endZoneZ / 50, negative when team A holds
		// the offence flag. The toss test's 15 * 0.915 shows that scale is 0.915 here, so team A
		// kicks from -13.725.
		float spot = (pm.isTeamAoffense ? -15f : 15f) * pm.endZoneZ / 50f;
		Assert.Equal(spot, g.scrimmageLine.transform.position.z, 4);
		Assert.Equal(new Vector3(0f, 0.3f, spot), g.football.transform.position);
		// During a kickoff the offence flag marks the kicking side, so A_kickedFirst stores 1
		// exactly when team A kicks.
		Assert.Equal(pm.isTeamAoffense ? 1 : 0, PlayerPrefs.GetInt("A_kickedFirst"));
		Assert.Equal(new[] { "autoPressed" }, g.playbookButtFsm.Fsm.events);

		// Kickoff play 202 pairs with defence 302, the same pairing that defenseToUse returns.
		GameScene.CallPlay(g, 202);
		Assert.Same(g.Play(202), pm.selectedPlay_off);
		Assert.Same(g.Defense(302), pm.selectedPlay_def);
		Assert.Equal("kickoff", g.scoreboard.down_yards_Label.text);
		// A kickoff hides the scrimmage line and turns off the ball's collider.
		Assert.False(g.scrimmageLine.GetComponent<LineRenderer>().enabled);
		Assert.False(g.football.GetComponent<CapsuleCollider>().enabled);
		// The kick meter shows only when team A, the user, is kicking.
		Assert.Equal(pm.isTeamAoffense, g.kickMeter.kickM_parent.activeSelf);
		var kicker = (pm.isTeamAoffense ? g.controlsA : g.controlsB)[0];
		// The kicker is placed at the z of the kickoff play's pi1/wp1 waypoint.
		Assert.Equal(g.Play(202).transform.Find("pi1/wp1").position.z, kicker.transform.position.z, 4);
	}

	[Fact]
	public void TossRulesDecideWhoKicks()
	{
		var g = StartedMatch();
		var toss = g.coinTossFsm.FsmVariables;
		// Forcing userWinsToss makes the outcome fixed, with no dependence on the seed.
		toss.GetFsmBool("userWinsToss").Value = true;
		GameScene.CoinToss(g, false);
		Assert.False(g.playManager.isTeamAoffense);
		// Team B kicks, so the ball goes to +15 * 0.915 = 13.725.
		Assert.Equal(15f * 0.915f, g.scrimmageLine.transform.position.z, 3);
		Assert.Equal(0, PlayerPrefs.GetInt("A_kickedFirst"));

		// When the AI wins, the side the play manager drew stands and the label reads it.
		toss.GetFsmBool("userWinsToss").Value = false;
		// The side chosen before the toss is kept when the AI wins, and the label names team B as
		// the receiving side's chooser.
		g.playManager.isTeamAoffense = true;
		GameScene.CoinToss(g, false);
		Assert.True(g.playManager.isTeamAoffense);
		Assert.Equal(g.scoreboard.teamB_nameLabel.text + " won the toss and elected to receive.", g.menu.coinTossLabel.text);
		Assert.Equal(1, PlayerPrefs.GetInt("A_kickedFirst"));
	}

	[Fact]
	public void SavedMatchResumesInTheStormBowl()
	{
		// Bowl index 400 selects the storm bowl. Setting currentlyInGame makes StartedMatch resume
		// from the saved score, clock, down and field position instead of starting a new match.
		PlayerPrefs.SetInt("currentBowlIndex", 400);
		PlayerPrefs.SetInt("currentlyInGame", 12345);
		PlayerPrefs.SetInt("teamA_score", 14);
		PlayerPrefs.SetInt("teamB_score", 3);
		PlayerPrefs.SetInt("teamB_timeouts", 1);
		PlayerPrefs.SetInt("quarter", 3);
		PlayerPrefs.SetInt("minutesLeft", 2);
		PlayerPrefs.SetInt("downIndex", 3);
		PlayerPrefs.SetInt("isTeamAoffense", 1);
		PlayerPrefs.SetFloat("scrimmagePos", 12f);
		PlayerPrefs.SetFloat("firstDownPos", 17f);
		PlayerPrefs.SetFloat("ydsToGo", 5f);
		var g = StartedMatch();
		Assert.Equal("14", g.scoreboard.teamA_ScoreLabel.text);
		// A saved 2 minutes shows as 2:01.
		Assert.Equal("3rd   2:01", g.scoreboard.quarterTimeLabel.text);
		Assert.Equal("3rd & 5", g.scoreboard.down_yards_Label.text);
		// One saved timeout lights only the first of team B's three markers.
		Assert.Equal(new[] { true, false, false }, g.scoreboard.teamB_TO.Select(o => o.activeSelf));
		Assert.Equal(12f, g.scrimmageLine.transform.position.z);
		// A resumed match skips the toss and goes straight to the playbook.
		Assert.Empty(g.coinTossFsm.Fsm.events);
		Assert.Equal(new[] { "autoPressed" }, g.playbookButtFsm.Fsm.events);
		Assert.Equal("stormyBowlTex", g.field.GetComponent<Renderer>().material.mainTexture.name);
		var storm = GameObject.FindWithTag("rainstorm");
		// The rainstorm is a spawned instance, not the prefab asset itself.
		Assert.NotSame(g.rainstormPrefab, storm);
		Assert.Equal(512, storm.transform.Find("rain").GetComponent<ParticleSystem>().main.maxParticles);
		Assert.Contains("setStormLoop", g.audioFsm.Fsm.events);
		// Minimum detail cuts rain particles from 512 to 128, sets the player LOD to 2 and turns
		// off the simple shadows.
		g.menu.minDetail();
		Assert.Equal(128, storm.transform.Find("rain").GetComponent<ParticleSystem>().main.maxParticles);
		Assert.Equal(2, g.playersB[4].transform.Find("Player").GetComponent<LODSwitcher>().level);
		Assert.False(g.playersA[0].GetComponent<FS_ShadowSimple>().enabled);
	}

	[Fact]
	public void CalledPlaysGiveRolesWaypointsAndRouteLines()
	{
		var g = StartedMatch();
		var pm = g.playManager;
		// Clearing isKickoff and setting the line and ball by hand skips the toss, so a normal
		// offensive play can be called.
		pm.isKickoff = false;
		pm.isTeamAoffense = true;
		pm.setScrimmageLine(-10f, 0f);
		pm.setBall();
		GameScene.CallPlay(g, 104);
		// When the user calls an offence, the AI picks a defence between 200 and 207, and the menu
		// mirrors that choice.
		Assert.Equal(pm.currentAIplayIndex, g.menu.ai_play);
		Assert.InRange(pm.currentAIplayIndex, 200, 207);
		Assert.Same(g.Defense(pm.currentAIplayIndex), pm.selectedPlay_def);
		// The three receivers after the first control are labelled 1, 2 and 3 in order.
		Assert.Equal(new[] { "1", "2", "3" }, g.controlsA.Skip(1).Take(3).Select(p => p.myLabelScript.text));
		Assert.True(g.controlsA[6].isBlocker && g.controlsA[6].dropBack);
		var route = g.Play(104).transform.Find("receiver1");
		// The route's waypoints are handed to the receiver directly, and each waypoint's line ends
		// at the next waypoint.
		Assert.Same(route.Find("wp1"), g.controlsA[1].waypoints[0]);
		Assert.Equal(4, g.controlsA[1].numWaypoints);
		var line = route.Find("wp1").GetComponent<LineRenderer>();
		Assert.True(line.enabled);
		Assert.Equal(route.Find("wp2").position, line.GetPosition(1));
		// With the line at -10, the first waypoint sits at -11, and the receiver is lined up on
		// its x.
		Assert.Equal(-11f, route.Find("wp1").position.z, 4);
		Assert.Equal(route.Find("wp1").position.x, g.playersA[1].transform.position.x, 4);

		float endX = route.Find("wp4").position.x;
		// flipPlay mirrors every waypoint in x and reverses the intended-receiver order. It is
		// called a second time to put the play back before the next section.
		g.menu.flipPlay();
		Assert.Equal(-endX, route.Find("wp4").position.x, 4);
		Assert.Equal(new[] { 3, 2, 1 }, pm.intendedReceivers);
		g.menu.flipPlay();

		// The AI's offence faces the other way, and the user's defence shows its assignments.
		pm.isTeamAoffense = false;
		pm.setScrimmageLine(10f, 0f);
		pm.setBall();
		// A runToPassFactor of 1 keeps the AI's offensive pick between 0 and 5.
		pm.runToPassFactor = 1f;
		// The number passed is always the user's call, so with the AI on offence it selects
		// defence 202.
		GameScene.CallPlay(g, 202);
		Assert.InRange(pm.currentAIplayIndex, 0, 5);
		Assert.Same(g.Defense(202), pm.selectedPlay_def);
		Assert.True(g.controlsB.Where(p => p.isReceiver).Count() == 3 && g.controlsB[4].needHandoff);
		var te = g.controlsB[1].waypoints;
		// The AI offence runs toward lower z, so its tight end's last waypoint lies below its
		// first.
		Assert.True(te[3].position.z < te[0].position.z);
		Assert.True(g.controlsA[6].isLineman && g.controlsA[4].blitzing);
		// The user's defensive assignments get visible route lines, and this rush line points
		// toward higher z.
		var rush = g.Defense(202).transform.Find("pi7/wp1").GetComponent<LineRenderer>();
		Assert.True(rush.enabled);
		Assert.True(rush.GetPosition(1).z > rush.GetPosition(0).z);
	}

	[Fact]
	public void LongRoutesEndPastTheLineTheWayTheOffenceFaces()
	{
		var g = StartedMatch();
		var pm = g.playManager;
		// Debug shows every route, the AI's too.
		typeof(playManager).GetField("debugOn", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(pm, true);
		PlayerPrefs.SetInt("showAllRoutes", 1);
		// Every run and pass play has its runner's route marked long before either side calls a
		// play.
		foreach (var play in g.runPlays.Concat(g.passPlays))
			play.transform.Find("runner").GetComponent<lineRouter>().isLongRoute = true;
		pm.isKickoff = false;
		foreach (bool user in new[] { true, false })
		{
			pm.isTeamAoffense = user;
			pm.setScrimmageLine(user ? -10f : 10f, 0f);
			pm.setBall();
			GameScene.CallPlay(g, user ? 104 : 202);
			// The final leg runs on to 7.5 past the line.
			var leg = pm.selectedPlay_off.transform.Find("runner/wp3").GetComponent<LineRenderer>();
			// A long route's last leg ends 7.5 past the line in the offence's direction. The
			// user's line at -10 gives -2.5, and the AI's line at 10 gives 2.5.
			Assert.Equal(user ? -2.5f : 2.5f, leg.GetPosition(1).z, 3);
		}
	}

	[Fact]
	public void KicksBringTheirDefencesAndConversionsSpotTheBall()
	{
		var g = StartedMatch();
		var pm = g.playManager;
		pm.isKickoff = false;
		// Kick plays 200 to 202 map to defences 300 to 302. A non-kick play such as 104 maps to 0.
		Assert.Equal(new[] { 300, 301, 302, 0 }, new[] { 200, 201, 202, 104 }.Select(pm.defenseToUse));
		pm.isTeamAoffense = true;
		GameScene.CallPlay(g, 200);
		Assert.Same(g.Defense(300), pm.selectedPlay_def);
		Assert.True(pm.isPunt && !pm.isFieldGoal);
		pm.isTeamAoffense = false;
		// With the AI on offence, the user's 204 does not stand: the AI runs 200 and the user is
		// given kick defence 300.
		GameScene.CallPlay(g, 204);
		Assert.Equal(200, pm.currentAIplayIndex);
		Assert.Equal(300, pm.currentUserPlayIndex);

		pm.isTeamAoffense = true;
		g.menu.setup_xtraKick();
		// Team A's extra point spots the ball at 35 * 0.915 = 32.025.
		Assert.Equal(new Vector3(0f, 0f, 35f * 0.915f), g.football.transform.position);
		Assert.Equal("extra pt", g.scoreboard.down_yards_Label.text);
		Assert.True(g.menu.xtraKick);
		pm.isTeamAoffense = false;
		g.menu.setup_2ptConv();
		// Team B's two-point try spots the ball at -48 * 0.915 = -43.92, with the first-down line
		// on B's goal line at -endZoneZ.
		Assert.Equal(-48f * 0.915f, g.football.transform.position.z, 4);
		Assert.Equal(-g.playManager.endZoneZ, g.firstDownLine.transform.position.z);
		Assert.Equal("2pt conv", g.scoreboard.down_yards_Label.text);
	}

	[Fact]
	public void BehindInFourthQuarterHurryUpTheAiGoesForItOnFourthDown()
	{
		// This save puts team B, the AI, down 14 to 21 on 4th down in the 4th quarter at -20,
		// needing 10 yards toward -30.
		PlayerPrefs.SetInt("currentlyInGame", 12345);
		PlayerPrefs.SetInt("isTeamAoffense", 0);
		PlayerPrefs.SetInt("teamA_score", 21);
		PlayerPrefs.SetInt("teamB_score", 14);
		PlayerPrefs.SetInt("quarter", 4);
		PlayerPrefs.SetInt("downIndex", 4);
		PlayerPrefs.SetFloat("scrimmagePos", -20f);
		PlayerPrefs.SetFloat("firstDownPos", -30f);
		PlayerPrefs.SetFloat("ydsToGo", 10f);
		var g = StartedMatch();
		g.menu.playbookOpened();
		// Without hurry-up the AI's fourth-down call is 201. With hurryUpMode it goes for it with
		// a play from 100 to 106, and playManager mirrors the pick.
		Assert.Equal(201, g.menu.ai_play);
		g.playManager.hurryUpMode = true;
		g.menu.playbookOpened();
		Assert.InRange(g.menu.ai_play, 100, 106);
		Assert.Equal(g.menu.ai_play, g.playManager.currentAIplayIndex);
	}

	[Fact]
	public void SettingsReachControlsCameraAndBackKey()
	{
		var g = StartedMatch();
		// The button's x and y values are stored under button2_xpos, and the button that moves is
		// buttons[1].
		g.controls[2].xPos = 50f;
		g.controls[2].yPos = 10f;
		g.controls[2].updatePosition();
		Assert.Equal(new Vector3(960f, 108f, 0f), g.buttons[1].transform.localPosition);
		Assert.Equal(50f, PlayerPrefs.GetFloat("button2_xpos"));
		PlayerPrefs.SetInt("cameraPref", 1);
		g.menu.setCameraPref();
		// cameraPref 1 gives a 34 field of view, and 7 gives 44, the same value seen during play.
		Assert.Equal(34f, g.cam.fieldOfView);
		PlayerPrefs.SetInt("cameraPref", 7);
		g.menu.setCameraPref();
		Assert.Equal(44f, g.cam.fieldOfView);

		Input.keysUp.Add(KeyCode.Escape);
		// An Escape before enableBackButtonCheck is ignored. After it, Escape reaches the pause
		// and summary FSMs, and once paused it reaches quit and sets backButtonQuit.
		Engine.Frame();
		Assert.Empty(g.pauseButtonFsm.Fsm.events);
		g.menu.enableBackButtonCheck();
		Input.keysUp.Add(KeyCode.Escape);
		Engine.Frame();
		Assert.Equal(new[] { "escape" }, g.pauseButtonFsm.Fsm.events);
		Assert.Equal(new[] { "escape" }, g.summaryFsm.Fsm.events);
		g.menu.pause();
		Input.keysUp.Add(KeyCode.Escape);
		Engine.Frame();
		Assert.Equal(new[] { "escape" }, g.quitButtonFsm.Fsm.events);
		Assert.Equal(1, PlayerPrefs.GetInt("backButtonQuit"));
	}

	[Fact]
	public void PresentationFollowsPauseJoystickAndFrames()
	{
		var g = StartedMatch();
		var pm = g.playManager;
		GameScene.CoinToss(g, true);
		GameScene.CallPlay(g, 202);
		Assert.Contains("showAll", g.joystickFsm.Fsm.events);
		Assert.Equal(2f, g.camera.smoothTimeCam);
		Assert.Equal(15.1f, g.camera.zOffset);
		Assert.True(g.boostObject.activeSelf);
		Assert.Equal(1f, g.boost.boostImage.fillAmount);
		// The front crowd shows when team A has the offence flag, and the back crowd shows
		// otherwise.
		Assert.Equal(pm.isTeamAoffense, g.crowds.transform.Find("front").gameObject.activeSelf);
		Assert.Equal(!pm.isTeamAoffense, g.crowds.transform.Find("back").gameObject.activeSelf);
		g.audio.fireworks.GetComponent<AudioSource>().volume = 0.6f;
		// Pause stops every audio source, silences the fireworks, hides the joystick and hides
		// boost. unPause resumes them and puts the fireworks' 0.6 volume back.
		g.menu.pause();
		Assert.True(g.audioSources.All(s => s.isPaused));
		Assert.Equal(0f, g.audio.fireworks.GetComponent<AudioSource>().volume);
		Assert.Equal("hideAll", g.joystickFsm.Fsm.events.Last());
		Assert.False(g.boostObject.activeSelf);
		g.menu.unPause();
		Assert.DoesNotContain(g.audioSources, s => s.isPaused);
		Assert.Equal(0.6f, g.audio.fireworks.GetComponent<AudioSource>().volume);
		Assert.Equal("setCrowdAmbience", g.audioFsm.Fsm.events[0]);
		Assert.Equal(new[] { "audiblesPause", "audiblesPlay" }, g.playManagerFsm.Fsm.events.TakeLast(2));

		g.audio.fadeCheer2(3, 0.25f);
		// fadeCheer2(3, 0.25f) sets the fade target to 0.45.
		Assert.Equal(0.45f, g.audio.targetFadeVolume);
		// Sixty frames of 0.025 seconds give 1 / 0.025 = 40 frames per second.
		Engine.Frames(60, 0.025f);
		Assert.Equal(40f, g.fps.fps);
		Assert.Equal(100f, g.football.GetComponent<Rigidbody>().maxAngularVelocity);
		Assert.Equal(44f, g.cam.fieldOfView);
		var arc = g.arc.GetComponent<LineRenderer>();
		// The kick arc is drawn as 10 points starting at the ball.
		Assert.Equal(10, arc.positionCount);
		Assert.Equal(g.football.transform.position, arc.GetPosition(0));
		// Without a target decal the arc keeps its last points and the frames go on.
		g.arc.TargetDecal = null;
		Engine.Frame();
		Assert.Equal(g.football.transform.position, arc.GetPosition(0));
	}
}
