// The start of a match on the game scene: the stadium and teams, the coin toss and the kickoff, play
// calling from both sides, the settings screen and what the scene presents.
using System.Linq;
using UnityEngine;

public static class MatchStart
{
	/// <summary>
	/// Each stage opens with Kit.Screen and reports through Kit.Say. The stages share one game g
	/// until the last stage loads it again, and PlayerPrefs survive every load. The two keys are
	/// written after LoadTitle, so they are what the store holds when GameScene.Load runs, whatever
	/// the title scene wrote before them.
	/// </summary>
	public static void Run()
	{
		// Every key not written below then reads 0, 0f or "" through the PlayerPrefs getters.
		PlayerPrefs.DeleteAll();
		MenuScenes.LoadTitle();
		PlayerPrefs.SetInt("currentAIteam", 2);
		PlayerPrefs.SetString("userTeamName", "Rivertown Otters");

		Kit.Screen("Game: stadium and teams");
		var g = GameScene.Load();
		GameScene.StartMatch(g);
		ShowStadium(g);
		ShowScoreboard(g);
		Kit.Say("AI skills: rec " + g.playManager.receiveSKillB + ", pass " + g.playManager.passAccSkillB + ", tackle " + g.playManager.tackleSkillB + ", kick " + g.playManager.kickingSkillB + "; run/pass " + g.playManager.runToPassFactor);
		Kit.Say("asset manager events: " + Kit.Events(g.assetsFsm));

		Kit.Screen("Game: coin toss");
		Kit.Say("coin toss events: " + Kit.Events(g.coinTossFsm) + " (user wins: " + g.coinTossFsm.FsmVariables.GetFsmBool("userWinsToss").Value + ")");
		GameScene.CoinToss(g, true);
		Kit.Say(g.menu.coinTossLabel.text);
		// pm is kept for the later stages too, but it belongs to this g only; after g is
		// reassigned near the end, pm still points at the old play manager.
		var pm = g.playManager;
		Kit.Say("kickoff by " + (pm.isTeamAoffense ? pm.userTeamName : pm.aiTeamName) + " from z " + g.scrimmageLine.transform.position.z.ToString("F2") + ", ball on the tee at " + g.football.transform.position + ", A_kickedFirst " + PlayerPrefs.GetInt("A_kickedFirst"));
		Kit.Say("playbook button events: " + Kit.Events(g.playbookButtFsm));
		GameScene.CallPlay(g, 202);
		ShowPlay(g);
		Kit.Say("scoreboard " + g.scoreboard.down_yards_Label.text + "; lines shown: scrimmage " + g.scrimmageLine.GetComponent<LineRenderer>().enabled + ", first down " + g.firstDownLine.GetComponent<LineRenderer>().enabled + "; kick meter shown " + g.kickMeter.kickM_parent.activeSelf);

		Kit.Screen("Game: play calling");
		// Cleared once, before the loop; nothing in the loop sets it back.
		pm.isKickoff = false;
		// The user calls a run, a pass and a punt; the AI runs when its run-to-pass factor is 1,
		// passes when it is 0 and punts on a punting down, against the user's defence.
		float runToPass = pm.runToPassFactor;
		// Each pass sets side, lines, ball, run-to-pass factor and punt flag before its call, so
		// no setting carries from one call to the next. Passes 0 to 2 put the user on offence with
		// plays 3, 104 and 200 from z -10. Passes 3 to 5 give the AI the ball from z 10. For
		// example, pass 4 has isTeamAoffense false, factor 0, isPunt false and play 204, and only
		// pass 5 sets isPunt.
		for (int i = 0; i < 6; i++)
		{
			pm.isTeamAoffense = i < 3;
			pm.setScrimmageLine(pm.isTeamAoffense ? -10f : 10f, 0f);
			pm.setFirstDownLine();
			pm.setBall();
			pm.runToPassFactor = i == 3 ? 1f : 0f;
			pm.isPunt = i == 5;
			GameScene.CallPlay(g, new[] { 3, 104, 200, 200, 204, 201 }[i]);
			ShowPlay(g);
		}
		// Puts back the AI's own factor, saved before the loop overwrote it.
		pm.runToPassFactor = runToPass;
		pm.isTeamAoffense = true;
		GameScene.CallPlay(g, 104);
		// rec is looked up once and read before and after flipPlay, so both readings come from the
		// same waypoint transform; the second flipPlay flips the play back before the try set-ups.
		var rec = g.Play(104).transform.Find("receiver1/wp4");
		Kit.Say("flip: receiver 1 ends at x " + rec.position.x.ToString("F2"));
		g.menu.flipPlay();
		Kit.Say("flipped: receiver 1 ends at x " + rec.position.x.ToString("F2") + ", intended receivers " + string.Join(" ", pm.intendedReceivers));
		g.menu.flipPlay();
		g.menu.setup_xtraKick();
		Kit.Say("extra point: ball at " + g.football.transform.position + ", " + g.scoreboard.down_yards_Label.text);
		g.menu.setup_2ptConv();
		Kit.Say("two-point try: ball at " + g.football.transform.position + ", " + g.scoreboard.down_yards_Label.text);
		// The chained assignment sets pm.xtraKick, pm.twoPtConv and g.menu.xtraKick all to false
		// before the settings stage.
		pm.xtraKick = pm.twoPtConv = g.menu.xtraKick = false;

		Kit.Screen("Game: settings");
		var c = g.controls[0];
		c.xPos = 12f; c.yPos = 20f;
		// updatePosition comes after both fields are set, and the joystick and button are read
		// only after it.
		c.updatePosition();
		Kit.Say("joystick moved to " + g.stick.transform.localPosition + "; button 1 at " + g.buttons[0].transform.localPosition);
		PlayerPrefs.SetInt("cameraPref", 1);
		g.menu.setCameraPref();
		Kit.Say("camera perspective spread: field of view " + g.cam.fieldOfView);
		g.menu.minDetail();
		Kit.Say("min detail: body LOD " + g.playersA[0].transform.Find("Player").GetComponent<LODSwitcher>().level + ", shadows " + g.playersA[0].GetComponent<FS_ShadowSimple>().enabled);
		g.menu.maxDetail();
		Kit.Say("max detail: body LOD " + g.playersA[0].transform.Find("Player").GetComponent<LODSwitcher>().level + ", shadows " + g.playersA[0].GetComponent<FS_ShadowSimple>().enabled);
		g.menu.pause();
		// Split(", ").Last() keeps only the text after the last ", " in the event list, the most
		// recent event.
		Kit.Say("paused: crowd paused " + g.audioSources.All(s => s.isPaused) + ", joystick events " + Kit.Events(g.joystickFsm).Split(", ").Last());
		g.menu.unPause();
		// All above is true only if every source is paused; Any here is false only if none is.
		Kit.Say("unpaused: crowd paused " + g.audioSources.Any(s => s.isPaused) + ", play manager events " + Kit.Events(g.playManagerFsm));
		g.menu.enableBackButtonCheck();
		// Input.EndFrame clears keysUp at the end of the next Frame, so Escape counts as released
		// for that one frame only.
		Input.keysUp.Add(KeyCode.Escape);
		Engine.Frame();
		Kit.Say("back key: pause button events " + Kit.Events(g.pauseButtonFsm));

		Kit.Screen("Game: presentation");
		// Thirty frames of 1/30 s give one second of game time at a time scale of 1.
		Engine.Frames(30, 1f / 30f);
		Kit.Say("camera at " + g.camera.transform.position + ", tilt " + g.camera.xAngle.ToString("F1") + ", smoothing " + g.camera.smoothTimeCam);
		Kit.Say("crowd: front " + g.crowds.transform.Find("front").gameObject.activeSelf + ", back " + g.crowds.transform.Find("back").gameObject.activeSelf + "; cheer fade target " + g.audio.targetFadeVolume + "; audio events " + Kit.Events(g.audioFsm));
		Kit.Say("fps " + g.fps.fps + ", boost fill " + g.boost.boostImage.fillAmount + ", ball spin cap " + g.football.GetComponent<Rigidbody>().maxAngularVelocity);
		var arc = g.arc.GetComponent<LineRenderer>();
		Kit.Say("pass arc: " + arc.positionCount + " points from " + arc.GetPosition(0) + " to " + arc.GetPosition(arc.positionCount - 1));

		Kit.Screen("Game: storm bowl, resumed");
		// These are written before the reload because GameScene.Load below runs with the store as
		// it is. Bowl 400 is the fourth name in MenuScenes.bowlNames, whose bowls count up in
		// steps of 100.
		PlayerPrefs.SetInt("currentBowlIndex", 400);
		PlayerPrefs.SetInt("currentlyInGame", 12345);
		PlayerPrefs.SetInt("teamA_score", 7);
		PlayerPrefs.SetInt("quarter", 2);
		PlayerPrefs.SetInt("minutesLeft", 1);
		PlayerPrefs.SetInt("secondsLeft", 35);
		PlayerPrefs.SetInt("downIndex", 3);
		PlayerPrefs.SetFloat("scrimmagePos", 12f);
		PlayerPrefs.SetFloat("firstDownPos", 17f);
		PlayerPrefs.SetFloat("ydsToGo", 5f);
		g = GameScene.Load();
		GameScene.StartMatch(g);
		ShowStadium(g);
		ShowScoreboard(g);
		Kit.Say("playbook button events: " + Kit.Events(g.playbookButtFsm) + "; coin toss events: " + Kit.Events(g.coinTossFsm));
	}

	/// <summary>
	/// FindWithTag gives null when no active object carries the tag, so the rain clause appears
	/// only for a stadium that has one.
	/// </summary>
	static void ShowStadium(GameScene.Game g)
	{
		var rain = GameObject.FindWithTag("rainstorm");
		Kit.Say("bowl " + PlayerPrefs.GetInt("currentBowlIndex") + ": field " + g.field.GetComponent<Renderer>().material.mainTexture + ", stadium " + g.stadium.GetComponent<Renderer>().material.mainTexture + ", light " + g.mainLight.GetComponent<Light>().intensity + ", sky " + g.cam.backgroundColor
			+ (rain != null ? ", rain particles " + rain.transform.Find("rain").GetComponent<ParticleSystem>().main.maxParticles : ""));
	}

	static void ShowScoreboard(GameScene.Game g)
	{
		var s = g.scoreboard;
		Kit.Say("scoreboard: " + s.teamA_nameLabel.text + " " + s.teamA_ScoreLabel.text + " - " + s.teamB_nameLabel.text + " " + s.teamB_ScoreLabel.text + " | " + s.quarterTimeLabel.text + " | " + s.down_yards_Label.text);
	}

	/// <summary>
	/// The receiver and blocker lists come from controlsA when the user is on offence and from
	/// controlsB otherwise.
	/// </summary>
	static void ShowPlay(GameScene.Game g)
	{
		var pm = g.playManager;
		string user = pm.isTeamAoffense ? "offense" : "defense";
		Kit.Say("play: user " + user + " " + pm.currentUserPlayIndex + " (" + pm.selectedPlay_off.name + " vs " + pm.selectedPlay_def.name + "), AI " + pm.currentAIplayIndex);
		var offense = pm.isTeamAoffense ? g.controlsA : g.controlsB;
		Kit.Say("  receivers: " + string.Join(" ", offense.Where(p => p.isReceiver).Select(p => p.name + (p.myLabelScript.text != "" ? "[" + p.myLabelScript.text + "]" : "")))
			+ "; blockers: " + string.Join(" ", offense.Where(p => p.isBlocker).Select(p => p.playerIndex)));
		// Reads the second entry as the tight end, so the offence list must hold at least two
		// players; null waypoints are skipped in the route.
		var tightEnd = offense[1];
		Kit.Say("  " + tightEnd.name + " at " + tightEnd.transform.position + ", route " + string.Join(" ", tightEnd.waypoints.Where(w => w != null).Select(w => w.position.ToString())));
		// Counts only enabled line renderers, taken from both the offensive and the defensive play
		// objects.
		var shown = pm.selectedPlay_off.GetComponentsInChildren<LineRenderer>().Concat(pm.selectedPlay_def.GetComponentsInChildren<LineRenderer>()).Count(l => l.enabled);
		Kit.Say("  route lines shown: " + shown + "; playbook events: " + Kit.Events(g.playbookButtFsm).Split(", ").Last());
	}
}
