// Live play on the game scene, as the engine would run it: the host moves the players and the ball,
// sets the animation curves and transitions, presses the buttons and sends the contacts (the hands'
// triggers, the tackler's controller hits, the ball's collisions); the game's own code makes every
// ruling. Drivers for the example and the tests, then Run(), which plays a game's worth of plays.
using System.Linq;
using UnityEngine;

public static class LivePlay
{
	/// <summary>A new match against AI team 2, started up to the coin toss, with the given seed.</summary>
	public static GameScene.Game NewMatch(int seed)
	{
		PlayerPrefs.DeleteAll();
		MenuScenes.LoadTitle();
		PlayerPrefs.SetInt("currentAIteam", 2);
		PlayerPrefs.SetString("userTeamName", "Rivertown Otters");
		Random.InitState(seed);
		var g = GameScene.Load();
		GameScene.StartMatch(g);
		return g;
	}

	/// <summary>A new match with the ball given to one side for a play from scrimmage at z.</summary>
	public static GameScene.Game Ball(bool user, float z, int seed = 5)
	{
		var g = NewMatch(seed);
		Spot(g, user, z);
		return g;
	}

	/// <summary>Gives one side the ball for a play from scrimmage at z, as a drive would leave it.</summary>
	public static void Spot(GameScene.Game g, bool user, float z)
	{
		var pm = g.playManager;
		pm.isKickoff = false;
		pm.isTeamAoffense = user;
		pm.setScrimmageLine(z, 0f);
		pm.setFirstDownLine();
	}

	public static GameObject[] Offense(GameScene.Game g) { return g.playManager.isTeamAoffense ? g.playersA : g.playersB; }
	public static GameObject[] Defense(GameScene.Game g) { return g.playManager.isTeamAoffense ? g.playersB : g.playersA; }

	/// <summary>The ball is set for the next play and the play called as the playbook calls it.</summary>
	public static void Next(GameScene.Game g, int play)
	{
		g.menu.setBall();
		GameScene.CallPlay(g, play);
	}

	/// <summary>Runs frames until the condition holds, at most max; returns the frames run.</summary>
	public static int Until(System.Func<bool> done, int max = 600)
	{
		int n = 0;
		for (; n < max && !done(); n++) Engine.Frame();
		return n;
	}

	/// <summary>The user presses a joystick button (0 = A ... 3 = sprint); it reads as down in the next frame.</summary>
	public static void Press(GameScene.Game g, int button)
	{
		g.buttons[button].Press();
		Engine.Frame();
	}

	/// <summary>The snap: the user's A button on offense, else the AI's snap timer. Returns the frames waited.</summary>
	public static int Snap(GameScene.Game g)
	{
		if (g.playManager.isTeamAoffense)
		{
			Press(g, 0);
			return 1;
		}
		return Until(() => g.playManager.playPhase == 1) + 1;
	}

	/// <summary>The player runs his route, meeting each waypoint's trigger, until waypoint wp is next.</summary>
	public static void RunRoute(GameObject p, int wp)
	{
		var pc = p.GetComponent<playerControl>();
		while (pc.useWaypoints && pc.currentWaypoint < wp)
		{
			var w = pc.waypoints[pc.currentWaypoint];
			p.transform.position = new Vector3(w.position.x, 0f, w.position.z);
			p.SendMessage("OnTriggerEnter", w.GetComponent<Collider>() ?? w.gameObject.AddComponent<SphereCollider>());
			Engine.Frame();
		}
	}

	/// <summary>The runner takes his route to the quarterback, who hands him the ball.</summary>
	public static GameObject Handoff(GameScene.Game g)
	{
		var offense = Offense(g);
		var runner = offense[g.playManager.playerToShield - 1];
		RunRoute(runner, 2);
		runner.transform.position = offense[0].transform.position + new Vector3(0.5f, 0f, 0.3f);
		Until(() => g.playManager.hasBall == runner, 10);
		return runner;
	}

	/// <summary>Who carries after the snap: the quarterback on a pass or a keeper, the pitch man on a pitch, else the runner after the handoff.</summary>
	public static GameObject Carrier(GameScene.Game g)
	{
		var pm = g.playManager;
		var qb = Offense(g)[0];
		if (pm.isPassPlay || qb.GetComponent<playerControl>().isKeeper) return qb;
		if (pm.isPitch) Until(() => pm.hasBall != qb, 100);
		return pm.isPitch ? pm.hasBall : Handoff(g);
	}

	/// <summary>The user's quarterback throws to receiver 1 (button A); the pass curve passes its release point.</summary>
	public static GameObject Throw(GameScene.Game g)
	{
		var receiver = g.playersA[g.playManager.intendedReceivers[0]];
		Press(g, 0);
		g.playersA[0].GetComponent<Animator>().SetFloat("pass1Curve", 0.95f);
		Engine.Frame();
		return receiver;
	}

	/// <summary>The AI quarterback, reading his receivers, starts his pass; the pass curve then passes its release point.</summary>
	public static void AiThrow(GameScene.Game g)
	{
		var anim = g.playersB[0].GetComponent<Animator>();
		Until(() => anim.GetBool("passNormal"));
		anim.SetFloat("pass1Curve", 0.95f);
		Engine.Frame();
	}

	/// <summary>
	/// The kicker's animation: the long snap for a punt or a field goal, then the curve past the
	/// kick point (kickBall) and past the end of the kick.
	/// </summary>
	public static void Kick(GameScene.Game g, GameObject kicker)
	{
		var anim = kicker.GetComponent<Animator>();
		var pm = g.playManager;
		string curve = pm.kickIndex == 1 ? "punt1curve" : pm.kickIndex == 2 ? "FG_curve" : "kickoffCurve";
		if (pm.kickIndex != 3) Until(() => g.football.transform.parent != null);
		anim.SetFloat(curve, pm.kickIndex == 2 ? 0.3f : 0.5f);
		Engine.Frame();
		anim.SetFloat(curve, pm.kickIndex == 2 ? 0.5f : 0.85f);
		Engine.Frame();
		anim.SetFloat(curve, pm.kickIndex == 2 ? 0.8f : 0.95f);
		Engine.Frame();
	}

	/// <summary>
	/// The player goes where the ball comes down once he has found it reachable, and the ball meets
	/// his hands' trigger. Returns whether he holds it.
	/// </summary>
	public static bool Catch(GameScene.Game g, GameObject p, bool toLanding = true)
	{
		var pc = p.GetComponent<playerControl>();
		if (toLanding) p.transform.position = new Vector3(g.playManager.ballLandPos.x, 0f, g.playManager.ballLandPos.z);
		var from = g.football.transform.position;
		var to = g.playManager.ballLandPos;
		float flight = g.playManager.ballTimer, t = 0f;
		Until(() =>
		{
			t += Time.deltaTime;
			g.football.transform.position = Vector3.Lerp(from, to, t / flight);
			return pc.canReachBall;
		}, 300);
		var hand = p.transform.Find("mixamorig:RightHand");
		g.football.transform.position = hand.position;
		hand.gameObject.SendMessage("OnTriggerEnter", g.football.GetComponent<Collider>());
		Engine.Frame();
		return g.playManager.hasBall == p;
	}

	public static GameObject Nearest(GameObject[] team, Vector3 to)
	{
		return team.OrderBy(p => Vector3.Distance(p.transform.position, new Vector3(to.x, 0f, to.z))).First();
	}

	/// <summary>The ball comes down where it was going and hits what: the field, a net, the stands.</summary>
	public static void Land(GameScene.Game g, GameObject hit, Vector3 at)
	{
		g.football.transform.position = at;
		Engine.Frame();
		g.football.SendMessage("OnCollisionEnter", new Collision { gameObject = hit, collider = hit.GetComponent<Collider>() });
		Engine.Frame();
	}

	/// <summary>The carrier runs to (x, z) over ten frames.</summary>
	public static void Carry(GameObject p, float z, float? x = null)
	{
		var start = p.transform.position;
		var end = new Vector3(x ?? start.x, 0f, z);
		for (int i = 1; i <= 10; i++)
		{
			p.transform.position = Vector3.Lerp(start, end, i / 10f);
			Engine.Frame();
		}
	}

	/// <summary>The tackler runs into the carrier (his controller's hit), and the carrier's hips go down.</summary>
	public static void Tackle(GameObject tackler, GameObject carrier)
	{
		tackler.transform.position = carrier.transform.position + new Vector3(0.6f, 0f, 0f);
		tackler.SendMessage("OnControllerColliderHit", new ControllerColliderHit { gameObject = carrier, normal = new Vector3(-1f, 0f, 0f) });
		Engine.Frame();
		carrier.transform.Find("mixamorig:Hips").localPosition = new Vector3(0f, 0.1f, 0f);
		Engine.Frame();
		carrier.transform.Find("mixamorig:Hips").localPosition = Vector3.zero;
	}

	/// <summary>The animation reaches a transition on the player's base layer.</summary>
	public static void Transition(GameObject p, string name)
	{
		p.GetComponent<Animator>().transition = new AnimatorTransitionInfo { nameHash = Animator.StringToHash(name) };
		Engine.Frame();
		p.GetComponent<Animator>().transition = default(AnimatorTransitionInfo);
	}

	/// <summary>The play call as the play-call window shows it, its lines joined.</summary>
	public static string CallText(GameScene.Game g)
	{
		return string.Join(" / ", g.menuFsm.FsmVariables.GetFsmString("playCallText").Value.Split('\n').Where(l => l != ""));
	}

	static string popupShown = "";

	/// <summary>What the screen shows after a whistle: the play call, the scoreboard, the three lines and a new points popup.</summary>
	static void Show(GameScene.Game g)
	{
		var pm = g.playManager;
		var s = g.scoreboard;
		Kit.Say("  call \"" + CallText(g) + "\"; scoreboard " + s.teamA_ScoreLabel.text + "-" + s.teamB_ScoreLabel.text + ", " + s.down_yards_Label.text + "; " + (pm.isTeamAoffense ? "user" : "AI") + " ball");
		Kit.Say("  lines: scrimmage " + g.scrimmageLine.transform.position.z.ToString("F2") + ", first down " + g.firstDownLine.transform.position.z.ToString("F2") + ", field goal " + g.fieldGoalLine.transform.position.z.ToString("F2")
			+ (g.menu.scoreTextScript.scoreLabel.text != popupShown ? "; points popup \"" + g.menu.scoreTextScript.scoreLabel.text.Replace("\n", ", ") + "\"" : ""));
		popupShown = g.menu.scoreTextScript.scoreLabel.text;
	}

	public static void Run()
	{
		Kit.Screen("Live play: kickoff");
		var g = NewMatch(12);
		var pm = g.playManager;
		GameScene.CoinToss(g, false);
		Kit.Say(g.menu.coinTossLabel.text);
		Next(g, pm.isTeamAoffense ? 202 : 302);
		int frames = Snap(g);
		Kick(g, Offense(g)[0]);
		Kit.Say((pm.isTeamAoffense ? pm.userTeamName : pm.aiTeamName) + " snaps after " + frames + " frames and kicks off from " + g.scrimmageLine.transform.position.z.ToString("F2") + ": the ball comes down at " + pm.ballLandPos + " after " + pm.ballTimer.ToString("F2") + " s");
		var returner = Defense(g)[0];
		Kit.Say("  " + returner.name + " catches: " + Catch(g, returner) + "; kick returns " + (pm.ko_returns_A + pm.ko_returns_B));
		Carry(returner, returner.transform.position.z + (pm.isTeamAoffense ? 20f : -20f));
		Tackle(Defense(g)[3], returner);
		Kit.Say("  " + returner.name + " returns it to " + returner.transform.position.z.ToString("F2") + " and is tackled");
		Show(g);

		Kit.Screen("Live play: a run");
		Next(g, 0);
		Snap(g);
		var runner = Handoff(g);
		Kit.Say("snap (button A), handoff to " + runner.name + ": rushes " + pm.rush_att_A);
		Carry(runner, g.scrimmageLine.transform.position.z + 4f * 0.915f);
		Tackle(g.playersB[6], runner);
		Show(g);

		Kit.Screen("Live play: a pass");
		Next(g, 100);
		Snap(g);
		var receiver = g.playersA[pm.intendedReceivers[0]];
		RunRoute(receiver, 3);
		Throw(g);
		Kit.Say("thrown to " + receiver.name + ", to come down at " + pm.ballLandPos + " after " + pm.ballTimer.ToString("F2") + " s; attempts " + pm.pass_att_A);
		Kit.Say("  caught: " + Catch(g, receiver) + "; completions " + pm.pass_comp_A);
		Carry(receiver, g.firstDownLine.transform.position.z + 3f);
		Tackle(g.playersB[2], receiver);
		Show(g);

		Kit.Screen("Live play: incomplete");
		Next(g, 101);
		Snap(g);
		receiver = g.playersA[pm.intendedReceivers[0]];
		RunRoute(receiver, 2);
		Throw(g);
		Land(g, g.field, pm.ballLandPos);
		Show(g);

		Kit.Screen("Live play: an interception");
		Next(g, 102);
		Snap(g);
		receiver = g.playersA[pm.intendedReceivers[0]];
		RunRoute(receiver, 4);
		Throw(g);
		var defender = Nearest(g.playersB, pm.ballLandPos);
		if (!Catch(g, defender))
		{
			Kit.Say("thrown to " + receiver.name + "; " + defender.name + " gets a hand on it, and it falls incomplete");
			Land(g, g.field, pm.ballLandPos);
			Show(g);
			return;
		}
		Kit.Say("thrown to " + receiver.name + "; " + defender.name + " intercepts: interceptions " + pm.intercepts_B + ", " + pm.aiTeamName + " ball: " + !pm.isTeamAoffense + ", call \"" + CallText(g) + "\"");
		Carry(defender, defender.transform.position.z - 6f);
		var user = g.controlsA.First(c => c.isJoystickControl);
		Kit.Say("  the user's " + user.name + " tackles " + defender.name);
		Tackle(user.gameObject, defender);
		Show(g);

		Kit.Screen("Live play: the AI runs");
		pm.runToPassFactor = 1f;
		for (int down = 2; down <= 4 && !pm.isTeamAoffense && !pm.isPunt; down++)
		{
			Next(g, 200);
			frames = Snap(g);
			runner = Carrier(g);
			Carry(runner, g.scrimmageLine.transform.position.z - 2f);
			user = g.controlsA.First(c => c.isJoystickControl);
			Kit.Say(pm.aiTeamName + " snaps after " + frames + " frames, " + (pm.isPassPlay ? "drops back to pass, scrambles" : "hands off to " + runner.name) + "; the user's " + user.name + " tackles " + runner.name);
			Tackle(user.gameObject, runner);
			Show(g);
		}

		Kit.Screen("Live play: the AI punts");
		Next(g, 200);
		Kit.Say(pm.aiTeamName + " calls " + pm.selectedPlay_off.name + " against the user's " + pm.selectedPlay_def.name);
		frames = Snap(g);
		Kick(g, g.playersB[0]);
		Kit.Say("snap after " + frames + " frames; the punt comes down at " + pm.ballLandPos + " after " + pm.ballTimer.ToString("F2") + " s; punts " + pm.punts_B);
		returner = g.playersA[0];
		Kit.Say("  " + returner.name + " catches: " + Catch(g, returner) + "; punt returns " + pm.punt_returns_A);
		Carry(returner, returner.transform.position.z + 12f);
		Tackle(g.playersB[4], returner);
		Show(g);

		Kit.Screen("Live play: a dive into the end zone");
		Next(g, 2);
		Snap(g);
		runner = Handoff(g);
		Carry(runner, pm.endZoneZ - 1.5f, 6f);
		Press(g, 2);
		Transition(runner, "locomotionRight -> diveRoll");
		Kit.Say(runner.name + " breaks free, rolls (button Y) at the goal line and dives over");
		Carry(runner, pm.endZoneZ + 1f, 6f);
		Show(g);
		Carry(runner, pm.endZoneZ + 2.2f, 6f);
		Kit.Say("  jump meter " + g.jumpMeter.label.text);
		Transition(runner, "AnyState -> sprint2stop");
		popupShown = g.menu.scoreTextScript.scoreLabel.text;
		Kit.Say("  banked: dive points " + pm.divePts + ", game points " + pm.gameScore + ", popup \"" + popupShown.Replace("\n", ", ") + "\"; the extra-point window: " + Kit.Events(g.xtraPtsFsm));

		Kit.Screen("Live play: the two-point try");
		g.menu.doneChoosingXtraPts();
		g.menu.setup_2ptConv();
		Kit.Say("the user goes for two: ball at " + g.football.transform.position + ", " + g.scoreboard.down_yards_Label.text);
		GameScene.CallPlay(g, 1);
		Snap(g);
		runner = Handoff(g);
		Carry(runner, pm.endZoneZ + 1f);
		Show(g);

		Kit.Screen("Live play: the user kicks off");
		Next(g, 202);
		g.stick.input = new Vector2(1f, 0.2f);
		Until(() => g.kickMeter.meterAmount > 0.9f);
		Kit.Say("kick meter at " + g.kickMeter.meterAmount.ToString("F2") + ", aimed right: pointer " + g.kickMeter.aimPointerImage.transform.localEulerAngles.z.ToString("F1"));
		Snap(g);
		g.stick.input = Vector2.zero;
		Kick(g, g.playersA[0]);
		Kit.Say("  the ball is to come down at " + pm.ballLandPos + ", over the sideline at x " + pm.sidelineX);
		Land(g, g.field, new Vector3(pm.ballLandPos.x, 0.1f, pm.ballLandPos.z));
		Land(g, g.field, new Vector3(pm.ballLandPos.x + 2f, 0.1f, pm.ballLandPos.z + 3f));
		Show(g);
		Next(g, 202);
		Kit.Say("the re-kick from " + g.scrimmageLine.transform.position.z.ToString("F2") + ", scoreboard " + g.scoreboard.down_yards_Label.text);
		Engine.Frames(15);
		Snap(g);
		Kick(g, g.playersA[0]);
		returner = g.playersB[0];
		returner.transform.position = new Vector3(pm.ballLandPos.x, 0f, pm.endZoneZ + 3f);
		Kit.Say("  " + returner.name + " backs into his end zone and catches it there: " + Catch(g, returner, false));
		Tackle(g.playersA[6], returner);
		Show(g);

		Kit.Screen("Live play: out of bounds and a safety");
		Next(g, 200);
		Snap(g);
		runner = Handoff(g);
		Carry(runner, g.scrimmageLine.transform.position.z - 5f, pm.sidelineX + 0.5f);
		Kit.Say(runner.name + " runs out of bounds; game clock stopped: " + g.scoreboard.pauseClock);
		Show(g);
		Next(g, 200);
		Snap(g);
		runner = Carrier(g);
		Carry(runner, pm.endZoneZ + 1.5f);
		Kit.Say(runner.name + " is chased back into his own end zone and tackled");
		Tackle(g.playersA[8], runner);
		Show(g);

		Kit.Screen("Live play: field goals");
		Spot(g, true, 20f);
		Next(g, 201);
		Until(() => g.kickMeter.meterAmount > 0.95f);
		Snap(g);
		Kick(g, g.playersA[0]);
		Kit.Say("field goal try from " + g.scrimmageLine.transform.position.z.ToString("F2") + " (meter " + g.kickMeter.meterAmount.ToString("F2") + "), the ball to come down at " + pm.ballLandPos + "; it is wide and hits the net");
		Land(g, g.net2, new Vector3(3f, 2f, pm.farendzoneZ));
		Show(g);
		Spot(g, true, 27f);
		Next(g, 201);
		Kit.Say("again from " + g.scrimmageLine.transform.position.z.ToString("F2") + ":");
		Until(() => g.kickMeter.meterAmount > 0.95f);
		Snap(g);
		Kick(g, g.playersA[0]);
		g.football.transform.position = new Vector3(0f, 4f, pm.farendzoneZ);
		g.football.SendMessage("OnTriggerEnter", g.fgTrig1.GetComponent<Collider>());
		Engine.Frame();
		Show(g);
	}
}
