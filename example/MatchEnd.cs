// The rest of a match on the game scene: the game clock, play clock, timeouts and quarters, the end
// of the game with its reward and career progress, save and resume, and training mode.
using System.Linq;
using UnityEngine;

public static class MatchEnd
{
	/// <summary>Game time in quarter-second frames, so the clocks tick on whole seconds.</summary>
	public static void Seconds(float seconds)
	{
		Engine.Frames(Mathf.RoundToInt(seconds * 4f), 0.25f);
	}

	/// <summary>The snap: the user presses button 1 on offense; on defense the AI snaps on its own.</summary>
	public static void Snap(GameScene.Game g)
	{
		if (g.playManager.isTeamAoffense) g.buttons[0].Press();
		for (int i = 0; i < 40 && g.playManager.playPhase != 1; i++) Engine.Frame(0.25f);
	}

	/// <summary>
	/// A kickoff, whichever side kicks: the kick is snapped and hangs in the air; the engine then
	/// reports it landing past the receiving side's goal line and rolling out of the back of the end
	/// zone, which the ball's own code rules a touchback.
	/// </summary>
	public static void Kickoff(GameScene.Game g, float hang)
	{
		GameScene.CallPlay(g, 202);
		Snap(g);
		Seconds(hang);
		float end = g.playManager.farendzoneZ + 1f;
		g.football.transform.position = new Vector3(0f, 0.1f, g.playManager.isTeamAoffense ? end : -end);
		var ground = new Collision { gameObject = g.field };
		g.football.SendMessage("OnCollisionEnter", ground);
		g.football.SendMessage("OnCollisionEnter", ground);
	}

	/// <summary>
	/// The ball is spotted, the user calls a play and it is snapped, and the ball carrier runs for
	/// the given seconds to z. Then he steps out of bounds, or the user blows the whistle, which the
	/// menu offers after 30 s of live play; a carrier past the goal line scores at once.
	/// </summary>
	public static void Play(GameScene.Game g, int play, float seconds, float z, bool outOfBounds)
	{
		g.menu.setBall();
		GameScene.CallPlay(g, play);
		Snap(g);
		Seconds(seconds);
		var carrier = g.playManager.hasBall.transform;
		carrier.position = new Vector3(0f, 0f, z);
		Engine.Frame(0.25f);
		if (outOfBounds)
		{
			carrier.position = new Vector3(g.playManager.sidelineX, 0f, z);
			Engine.Frame(0.25f);
		}
		else if (g.menu.enableWhistle) g.menu.forcedWhistle();
	}

	/// <summary>What the game-event state machine does on nextQuarter: the break, then quarter_setup.</summary>
	public static void QuarterBreak(GameScene.Game g)
	{
		if (g.gameEventFsm.Fsm.events.LastOrDefault() == "nextQuarter") g.playManager.quarter_setup();
	}

	/// <summary>What the state machines do on gameEnd: the summary window opens and checks for a rewarded ad.</summary>
	public static void Summary(GameScene.Game g)
	{
		g.playManager.activateSummary();
		g.menu.checkRewardAdReady();
	}

	/// <summary>
	/// What a drill's state machine does once training is enabled: a drill runs no clocks and has no
	/// timeouts, puts the user on its side of the ball and marks the line to gain.
	/// </summary>
	public static void SetUpDrill(GameScene.Game g, bool userOffense)
	{
		g.playManager.preventAllClocks();
		g.playManager.disableTimeouts();
		g.playManager.isTeamAoffense = userOffense;
		g.playManager.setFirstDownLine();
	}

	/// <summary>The app goes to the background: the engine sends OnApplicationPause to the scripts that have it.</summary>
	public static void PauseApp(GameScene.Game g)
	{
		g.playManager.SendMessage("OnApplicationPause", true);
	}

	/// <summary>The play call the menu shows after a whistle, on one line.</summary>
	public static string Call(GameScene.Game g)
	{
		return (g.menuFsm.FsmVariables.GetFsmString("playCallText").Value ?? "").Replace("\n", " ").Trim();
	}

	/// <summary>The scoreboard: score, quarter and clock, down and distance at the line, play clock, timeout icons, possession.</summary>
	public static string Board(GameScene.Game g)
	{
		var s = g.scoreboard;
		return s.teamA_ScoreLabel.text + "-" + s.teamB_ScoreLabel.text + " | " + s.quarterTimeLabel.text + (s.pauseClock ? " (stopped)" : "") + " | "
			+ s.down_yards_Label.text + " at z " + g.scrimmageLine.transform.position.z.ToString("F1") + " | play clock " + s.playclock_Label.text
			+ " | timeouts " + s.teamA_TO.Count(t => t.activeSelf) + "/" + s.teamB_TO.Count(t => t.activeSelf) + " | " + (g.playManager.isTeamAoffense ? "user" : "AI") + " ball";
	}

	/// <summary>5 s in the playbook, then a 45 s run of five yards ended by the user's whistle.</summary>
	static void Run45(GameScene.Game g)
	{
		Seconds(5f);
		Play(g, 3, 45f, g.scrimmageLine.transform.position.z + 4.6f, false);
		Show(g, "a 45 s run of 5 yards, whistle");
	}

	static void Show(GameScene.Game g, string what)
	{
		Kit.Say(what + ": " + (Call(g) == "" ? "no call shown" : "\"" + Call(g) + "\""));
		Kit.Say("  " + Board(g));
	}

	/// <summary>A short match, what the player sees at each whistle, then a training drill.</summary>
	public static void Run()
	{
		Random.InitState(7);
		PlayerPrefs.DeleteAll();
		MenuScenes.LoadTitle();
		PlayerPrefs.SetInt("currentAIteam", 2);
		PlayerPrefs.SetString("userTeamName", "Rivertown Otters");
		// The third game of the first bowl, with some cash saved.
		PlayerPrefs.SetInt("bowl_1_progress", 3);
		PlayerPrefs.SetInt("inGameCash", 150);

		Kit.Screen("Game: clocks and quarters");
		var g = GameScene.Load();
		GameScene.StartMatch(g);
		GameScene.CoinToss(g, false);
		Kit.Say(g.menu.coinTossLabel.text);
		Kickoff(g, 3f);
		Show(g, "kickoff, 3 s in the air and through the end zone");
		Seconds(25f);
		Show(g, "the playbook stays closed for 25 s");
		Play(g, 104, 5f, -14f, true);
		Show(g, "a pass; the QB scrambles for 5 s and steps out");
		g.menu.timeout();
		Show(g, "user timeout");
		while (g.playManager.quarter == 1) Run45(g);
		Kit.Say("  game events: " + Kit.Events(g.gameEventFsm));
		QuarterBreak(g);
		Kit.Say("  quarter set up: field turned to " + g.field.transform.localEulerAngles.y + "; game events: " + Kit.Events(g.gameEventFsm));
		Run45(g);

		Kit.Screen("Game: save and resume");
		PauseApp(g);
		Kit.Say("app paused: saved quarter " + PlayerPrefs.GetInt("quarter") + " " + PlayerPrefs.GetInt("minutesLeft") + ":" + PlayerPrefs.GetInt("secondsLeft") + ", down " + PlayerPrefs.GetInt("downIndex") + ", spot " + PlayerPrefs.GetFloat("scrimmagePos").ToString("F1") + ", 3rd downs " + PlayerPrefs.GetInt("down3_conv_A") + "/" + PlayerPrefs.GetInt("down3_att_A"));
		g = GameScene.Load();
		GameScene.StartMatch(g);
		Show(g, "the game scene loads again");
		Kit.Say("  3rd downs " + g.playManager.down3_conv_A + "/" + g.playManager.down3_att_A + "; playbook button events: " + Kit.Events(g.playbookButtFsm) + "; coin toss events: " + Kit.Events(g.coinTossFsm));

		Kit.Screen("Game: one-minute warning, hurry-up, halftime");
		while (!Call(g).Contains("One Minute")) Run45(g);
		Run45(g);
		Kit.Say("  hurry-up: " + g.playManager.hurryUpMode);
		Seconds(1f);
		Show(g, "0.6 s after the whistle");
		while (g.playManager.quarter == 2) Run45(g);
		QuarterBreak(g);
		Kit.Say("  quarter set up: " + Board(g) + "; the second half's kickoff by " + (g.playManager.isTeamAoffense ? "the user" : "the AI"));
		Kickoff(g, 3f);
		Show(g, "second-half kickoff");
		Seconds(15f);
		Kit.Say("15 s while the AI huddles: " + Board(g));

		Kit.Screen("Game: the end of the game");
		g.menu.forceWin();
		g.menu.timeout();
		Show(g, "debug menu: force a win; user timeout");
		Kit.Say("  game events: " + Kit.Events(g.gameEventFsm));
		Summary(g);
		var sum = g.menu.ptSummScript;
		Kit.Say("summary window opened " + g.menuFsm.Fsm.events.Contains("summaryWindow") + ": \"" + PlayerPrefs.GetString("summary").Replace("\n", " ").Trim() + "\"");
		Kit.Say("  final points " + sum.finalPoints + ", team points " + sum.totalTeamPts + ", overall " + sum.overallPts + ", points earned " + sum.pointsEarned + ", cash " + sum.gameCash + " (+" + sum.newGameCash + "), double-cash button shown " + g.menu.rewardButton.activeSelf);
		Kit.Say("  next: " + PlayerPrefs.GetString("targetScene") + ", bowl " + PlayerPrefs.GetInt("currentBowlIndex") + " (earned " + PlayerPrefs.GetInt("maxBowlEarned") + ", new " + (PlayerPrefs.GetInt("isNewBowl") == 12345) + "), bowl 100 progress " + PlayerPrefs.GetInt("bowl_1_progress") + ", in a game " + PlayerPrefs.GetInt("currentlyInGame") + ", games played " + PlayerPrefs.GetInt("numGamesThisVersion") + "; hub text \"" + PlayerPrefs.GetString("bowlInfoText").Trim() + "\"");

		Kit.Screen("Bowl hub: training");
		var hub = TeamScenes.LoadBowlHub();
		TeamScenes.LoadInfo(hub);
		Kit.Say(hub.info.trainingInfo.text.Replace("\n\n", " / ") + " [" + hub.info.buyTrainLabel.text + "]");
		hub.info.trainingBuyPress();
		hub.info.boughtTraining();
		hub.info.trainingBuyPress();
		Kit.Say("bought and pressed: cash " + hub.cash.cashLabel.text + ", trainingIndex " + PlayerPrefs.GetInt("trainingIndex") + "; events " + Kit.Events(hub.fsm));

		Kit.Screen("Game: training drill");
		g = GameScene.Load();
		GameScene.StartMatch(g);
		Kit.Say("training field shown " + g.fieldTrain.activeSelf + ", match field shown " + g.field.activeSelf + ", crowds shown " + g.crowds.activeSelf + ", field " + g.fieldTrain.GetComponent<Renderer>().material.mainTexture + "; audio events " + Kit.Events(g.audioFsm));
		Kit.Say("drill events: " + Kit.Events(g.trainingFsm) + "; play clock " + g.scoreboard.playclock_Label.text);
		SetUpDrill(g, true);
		Play(g, 104, 4f, g.scrimmageLine.transform.position.z + 12f, true);
		var vars = g.trainingFsm.FsmVariables;
		Show(g, "the drill's pass, the QB scrambles 13 yards and steps out");
		Kit.Say("  drill events: " + Kit.Events(g.trainingFsm) + "; flags: touched ball " + vars.GetFsmBool("userTouchedBall").Value + ", tackle " + vars.GetFsmBool("userMadeTackle").Value + ", tackled receiver " + vars.GetFsmBool("userTackledRec").Value + ", first down " + vars.GetFsmBool("gotFirstDown").Value + "; drill props shown " + g.training.onFieldStuff[0].activeSelf);
	}
}
