// The game scene, built in code as its Inspector held it, and the start of a match.
//
// API. GameScene.Load() drops the old scene (Engine.Reset), builds every object the game scene's
// scripts look up between Engine.BeginScene and Engine.EndScene (all Awakes run together, after the
// Inspector values are set) and runs one frame, so every Start has run. It reads PlayerPrefs as the
// menus left them: on a fresh store call MenuScenes.LoadTitle() first (defaults, team import), then
// set currentBowlIndex, currentAIteam, trainingIndex or currentlyInGame as needed. It returns a
// GameScene.Game with handles to everything: playManager and its state machines, the 22 players
// (playersA/B and controlsA/B, index 0 = playerA1), football, camera, audio, playMenu and its state
// machines, scoreboard, the field lines, field, stadium, crowds, joystick and buttons, the controls
// sliders, boost, kick and jump meters, trainingManager, assetManager, bowlData, the prefabs that
// Resources.Load hands out, and the plays by number (g.Play(104), g.Defense(302)). The match start
// is separate: StartMatch(g) makes the asset manager state machine's calls in its order (team loads,
// loadStadiumCoroutine, setAIteamInfo, setUserteamInfo, setGameDetail, beginGame), which tosses the
// coin for a new game or reopens the playbook for a saved one; CoinToss(g, userKicks) ends the toss
// as its state machine does (userWonToss with choseKick, or aiWonToss, then kickAfterToss, which
// spots the kickoff and opens the playbook); CallPlay(g, play) calls a play as the playbook does
// (playbookOpened with the AI's pick, the kick defence forced when the AI kicks, activatePlay,
// playbookClosed, initializeOffense, activateJoystick). RunUntil(fsm, event) runs frames until a
// state machine gets an event.
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static class GameScene
{
	public static readonly string[] textures = { "trainingFieldTex", "trainStadiumTex", "sunriseBowlTex", "sunriseStadiumTex", "sunsetBowlTex", "sunsetStadiumTex", "chillyBowlTex", "chillyStadiumTex", "stormyBowlTex", "stormyStadiumTex" };

	public class Game
	{
		public playManager playManager;
		public PlayMakerFSM playManagerFsm, gameEventFsm;
		public GameObject[] playersA = new GameObject[11], playersB = new GameObject[11];
		public playerControl[] controlsA = new playerControl[11], controlsB = new playerControl[11];
		public GameObject football;
		public footballControl footballControl;
		public cameraControl camera;
		public Camera cam;
		public audioControl audio;
		public PlayMakerFSM audioFsm;
		public AudioSource[] audioSources;
		public playMenu menu;
		public PlayMakerFSM menuFsm, coinTossFsm, playbookButtFsm, playSelectFsm, scoreboardFsm, xtraPtsFsm, scoreTextFsm, pauseButtonFsm, quitButtonFsm, summaryFsm;
		public scoreboardControl scoreboard;
		public scrimmageLine scrimmageLine;
		public firstDownLine firstDownLine;
		public fieldGoalLine fieldGoalLine;
		public GameObject field, fieldTrain, stadium, mainLight, crowds, userNet, aiNet, net1, net2, fgTrig1, fgTrig2;
		public PlayMakerFSM fieldFsm, fieldTrainFsm;
		public GameObject joystick;
		public PlayMakerFSM joystickFsm;
		public UltimateJoystick stick;
		public UltimateButton[] buttons = new UltimateButton[4];
		public controlsAdjust[] controls = new controlsAdjust[5];
		public GameObject boostObject;
		public boostSlider boost;
		public kickMeter kickMeter;
		public jumpMeter jumpMeter;
		public trainingManager training;
		public PlayMakerFSM trainingFsm;
		public assetManager assets;
		public PlayMakerFSM assetsFsm;
		public bowlData bowlData;
		public framesPerSec fps;
		public ArcTargetBasic_C arc;
		public GameObject rainstormPrefab, scoreCanvasPrefab;
		public GameObject[] runPlays, passPlays, kickPlays, defensePlays, defenseKicksPlays;

		/// <summary>An offensive play by its number: runs 0-5, passes 100-106, kicks 200-202.</summary>
		public GameObject Play(int index)
		{
			return index < 100 ? runPlays[index] : index < 200 ? passPlays[index - 100] : kickPlays[index - 200];
		}

		/// <summary>A defence by its number: 200-207, kick defences 300-302.</summary>
		public GameObject Defense(int index)
		{
			return index < 300 ? defensePlays[index - 200] : defenseKicksPlays[index - 300];
		}
	}

	/// <summary>Builds the whole game scene and runs its first frame (every Awake and Start).</summary>
	public static Game Load()
	{
		Engine.Reset();
		foreach (var name in textures) Resources.registered[name] = new Texture { name = name };
		Engine.BeginScene();
		var g = new Game();

		// The objects tagged for lookups.
		g.football = Kit.Obj("football", null, "football");
		g.football.AddComponent<Rigidbody>();
		g.football.AddComponent<CapsuleCollider>();
		g.footballControl = g.football.AddComponent<footballControl>();
		g.football.AddComponent<setMaxAngularVel>();

		g.field = Kit.Obj("field", null, "field");
		g.field.transform.localScale = new Vector3(1f, 0.1f, 1f);
		g.field.AddComponent<MeshRenderer>();
		g.fieldFsm = Kit.Fsm(g.field);
		g.fieldTrain = Kit.Obj("field_train", null, "field_train");
		g.fieldTrain.transform.localScale = new Vector3(1f, 0.1f, 1f);
		g.fieldTrain.AddComponent<MeshRenderer>();
		g.fieldTrainFsm = Kit.Fsm(g.fieldTrain);
		g.stadium = Kit.Obj("stadium", null, "stadium");
		g.stadium.AddComponent<MeshRenderer>();
		g.mainLight = Kit.Obj("mainLight", null, "mainLight");
		g.mainLight.AddComponent<Light>();
		g.crowds = Kit.Obj("crowds", null, "crowds");
		foreach (var side in new[] { "left", "right", "front", "back" }) Kit.Obj(side, g.crowds.transform);
		g.userNet = Kit.Obj("userNet", null, "userNet");
		g.aiNet = Kit.Obj("aiNet", null, "aiNet");
		g.net1 = Kit.Obj("net1", null, "net1");
		g.net1.AddComponent<BoxCollider>();
		g.net2 = Kit.Obj("net2", null, "net2");
		g.net2.AddComponent<BoxCollider>();
		g.fgTrig1 = Kit.Obj("fg_trig1", null, "fg_trig1");
		g.fgTrig1.AddComponent<BoxCollider>().isTrigger = true;
		g.fgTrig2 = Kit.Obj("fg_trig2", null, "fg_trig2");
		g.fgTrig2.AddComponent<BoxCollider>().isTrigger = true;

		g.scrimmageLine = AddLine<scrimmageLine>("scrimmageLine");
		g.firstDownLine = AddLine<firstDownLine>("firstDownLine");
		g.fieldGoalLine = AddLine<fieldGoalLine>("fieldGoalLine");

		var camObj = Kit.Obj("mainCamera", null, "MainCamera");
		g.cam = camObj.AddComponent<Camera>();
		Camera.main = g.cam;
		g.camera = camObj.AddComponent<cameraControl>();
		g.camera.receivers = new Transform[3];

		AddAudio(g);
		AddScoreboard(g);
		AddMenu(g);
		AddControls(g);

		g.boostObject = Kit.Obj("boost", null, "boostImage");
		g.boost = g.boostObject.AddComponent<boostSlider>();
		g.boost.boostImage = Kit.Add<Image>("boostFill", g.boostObject.transform);

		g.kickMeter = Kit.Add<kickMeter>("kickMeter");
		g.kickMeter.kickM_parent = Kit.Obj("kickMeterParent", g.kickMeter.transform, null, false);
		g.kickMeter.kickMeterImage = Kit.Add<Image>("kickMeterFill", g.kickMeter.kickM_parent.transform);
		g.kickMeter.aimP_parent = Kit.Obj("aimPointerParent", g.kickMeter.transform, null, false);
		g.kickMeter.aimPointerImage = Kit.Add<Image>("aimPointer", g.kickMeter.aimP_parent.transform);

		var jumpParent = Kit.Obj("jumpMeterParent", null, "jumpMeterParent");
		g.jumpMeter = Kit.Add<jumpMeter>("jumpMeter", jumpParent.transform);
		Kit.Fsm(g.jumpMeter.gameObject);
		g.jumpMeter.begin = Kit.Add<LineRenderer>("begin", g.jumpMeter.transform);
		g.jumpMeter.line = Kit.Add<LineRenderer>("line", g.jumpMeter.transform);
		g.jumpMeter.end = Kit.Add<LineRenderer>("end", g.jumpMeter.transform);
		g.jumpMeter.labelCanvas = Kit.Obj("labelCanvas", g.jumpMeter.transform).transform;
		g.jumpMeter.label = Kit.Label("label", g.jumpMeter.labelCanvas);

		var trainObj = Kit.Obj("trainingManager", null, "trainingManager");
		g.trainingFsm = Kit.Fsm(trainObj);
		g.training = trainObj.AddComponent<trainingManager>();
		g.training.onFieldStuff = new[] { Kit.Obj("cones", trainObj.transform), Kit.Obj("drillSign", trainObj.transform) };

		var assetObj = Kit.Obj("assetManager", null, "assetManager");
		g.assetsFsm = Kit.Fsm(assetObj);
		g.assets = assetObj.AddComponent<assetManager>();
		g.assets.isGameScene = true;
		g.assets.standardShared = MenuScenes.SharedMaterials("standard", 7);
		g.assets.mobileShared = MenuScenes.SharedMaterials("mobile", 5);
		g.bowlData = MenuScenes.AddBowlData();

		g.fps = Kit.Add<framesPerSec>("fpsCounter");
		var arcObj = Kit.Obj("passArc");
		arcObj.AddComponent<LineRenderer>();
		g.arc = arcObj.AddComponent<ArcTargetBasic_C>();
		g.arc.StartPoint = g.football.transform;
		g.arc.TargetDecal = Kit.Obj("arcTarget");
		g.arc.TargetDecal.transform.position = new Vector3(0f, 0f, 20f);

		// The prefabs Resources.Load hands out, kept out of the scene under an inactive holder: the
		// storm bowl's weather and the style-points popup.
		var prefabs = Kit.Obj("prefabs", null, null, false);
		g.rainstormPrefab = Kit.Obj("rainstorm_less", prefabs.transform, "rainstorm");
		foreach (var fx in new[] { "rain", "snow-rain", "flares" }) Kit.Add<ParticleSystem>(fx, g.rainstormPrefab.transform);
		Resources.registered["rainstorm_less"] = g.rainstormPrefab;
		g.scoreCanvasPrefab = Kit.Obj("scoreCanvasPrefab", prefabs.transform);
		Kit.Fsm(g.scoreCanvasPrefab);
		Kit.Label("score", g.scoreCanvasPrefab.transform);
		Resources.registered["scoreCanvasPrefab"] = g.scoreCanvasPrefab;

		for (int i = 0; i < 11; i++)
		{
			g.playersA[i] = AddPlayer("playerA" + (i + 1), i + 1, true, g.kickMeter, new Vector3(0f, 0f, -10f));
			g.playersB[i] = AddPlayer("playerB" + (i + 1), i + 1, false, g.kickMeter, new Vector3(0f, 0f, 10f));
			g.controlsA[i] = g.playersA[i].GetComponent<playerControl>();
			g.controlsB[i] = g.playersB[i].GetComponent<playerControl>();
		}

		AddPlayManager(g);
		Engine.EndScene();
		Engine.Frame();
		g.audioSources = g.audio.GetComponentsInChildren<AudioSource>(true);
		return g;
	}

	static T AddLine<T>(string tag) where T : Component, new()
	{
		var go = Kit.Obj(tag, null, tag);
		go.AddComponent<LineRenderer>();
		return go.AddComponent<T>();
	}

	/// <summary>A child with a state machine and an audio source, as the audio object's players are.</summary>
	static PlayMakerFSM AudioFsm(string name, Transform parent)
	{
		var go = Kit.Obj(name, parent);
		go.AddComponent<AudioSource>();
		return Kit.Fsm(go);
	}

	static void AddAudio(Game g)
	{
		var obj = Kit.Obj("audio", null, "audio");
		g.audioFsm = Kit.Fsm(obj);
		g.audio = obj.AddComponent<audioControl>();
		var a = g.audio;
		a.whistleFSM = AudioFsm("whistle", obj.transform);
		a.musicFSM = AudioFsm("music", obj.transform);
		a.cheerLargeFSM = AudioFsm("cheerLarge", obj.transform);
		a.cheerLarge2FSM = AudioFsm("cheerLarge2", obj.transform);
		a.cheerMediumFSM = AudioFsm("cheerMedium", obj.transform);
		a.cheerMedium2FSM = AudioFsm("cheerMedium2", obj.transform);
		a.fadeCheerFSM = AudioFsm("fadeCheer", obj.transform);
		a.fireworks = Kit.Obj("fireworks", obj.transform);
		a.fireworks.AddComponent<AudioSource>();
		a.fireworks_ai = Kit.Obj("fireworks_ai", obj.transform);
		a.fireworks_ai.AddComponent<AudioSource>();
	}

	static void AddScoreboard(Game g)
	{
		var obj = Kit.Obj("scoreboard", null, "scoreboard");
		g.scoreboard = obj.AddComponent<scoreboardControl>();
		var s = g.scoreboard;
		s.quarterTimeLabel = Kit.Label("quarterTime", obj.transform);
		s.teamA_nameLabel = Kit.Label("teamAName", obj.transform);
		s.teamB_nameLabel = Kit.Label("teamBName", obj.transform);
		s.teamA_ScoreLabel = Kit.Label("teamAScore", obj.transform);
		s.teamB_ScoreLabel = Kit.Label("teamBScore", obj.transform);
		s.down_yards_Label = Kit.Label("downYards", obj.transform);
		s.playclock_Label = Kit.Label("playClock", obj.transform);
		s.teamA_TO = Enumerable.Range(1, 3).Select(i => Kit.Obj("teamA_TO" + i, obj.transform)).ToArray();
		s.teamB_TO = Enumerable.Range(1, 3).Select(i => Kit.Obj("teamB_TO" + i, obj.transform)).ToArray();
	}

	static void AddMenu(Game g)
	{
		var obj = Kit.Obj("gameMenu", null, "gameMenu");
		g.menuFsm = Kit.Fsm(obj);
		g.menu = obj.AddComponent<playMenu>();
		var m = g.menu;
		var t = obj.transform;
		m.scoreboardFSM = g.scoreboardFsm = Kit.Fsm(g.scoreboard.gameObject);
		m.playbookButt_fsm = g.playbookButtFsm = Kit.Fsm(Kit.Obj("playbookButton", t));
		var playbook = Kit.Obj("playSelectWindow", t);
		m.playSelectWindow_fsm = g.playSelectFsm = Kit.Fsm(playbook);
		m.xtraPts_fsm = g.xtraPtsFsm = Kit.Fsm(Kit.Obj("xtraPts", t));
		m.coinToss_fsm = g.coinTossFsm = Kit.Fsm(Kit.Obj("coinToss", t));
		m.coinTossLabel = Kit.Label("coinTossLabel", m.coinToss_fsm.transform);
		m.pauseButt = Kit.Obj("pauseButton", t);
		m.pauseButton_fsm = g.pauseButtonFsm = Kit.Fsm(m.pauseButt);
		m.quitButton_fsm = g.quitButtonFsm = Kit.Fsm(Kit.Obj("quitButton", t));
		var summary = Kit.Obj("summary", t);
		m.summary_fsm = g.summaryFsm = Kit.Fsm(summary);
		m.ptSummScript = summary.AddComponent<pointsSummary>();
		m.rewardButton = Kit.Obj("rewardButton", summary.transform);
		m.rewardBut = m.rewardButton.AddComponent<Button>();
		m.rewardButLabel = Kit.Label("rewardLabel", m.rewardButton.transform);
		m.exitBut = Kit.Add<Button>("exitButton", summary.transform);
		m.backBut = Kit.Add<Button>("backButton", summary.transform);
		m.nextBut = Kit.Add<Button>("nextButton", summary.transform);
		m.playclock_pb = Kit.Obj("playClockPb", playbook.transform);
		m.playclock_pb.AddComponent<TextMeshProUGUI>();
		g.scoreboard.down_yards_Label_pb = Kit.Label("downYardsPb", playbook.transform);
		m.scoreTextObj = Kit.Obj("scoreText", t);
		m.scoreText_fsm = g.scoreTextFsm = Kit.Fsm(m.scoreTextObj);
		m.scoreTextScript = m.scoreTextObj.AddComponent<scoreText>();
		m.scoreTextScript.scoreLabel = Kit.Label("scoreLabel", m.scoreTextObj.transform);
		m.zoomButt = Kit.Obj("zoomButton", t);
	}

	/// <summary>The joystick with its four buttons, and the five position sliders of the controls screen.</summary>
	static void AddControls(Game g)
	{
		g.joystick = Kit.Obj("joystick", null, "joystick");
		g.joystickFsm = Kit.Fsm(g.joystick);
		g.stick = Kit.Add<UltimateJoystick>("ultimateStick", g.joystick.transform, "ultimateStick");
		g.stick.joystickName = "ultimateJoystick";
		for (int i = 0; i < 4; i++)
		{
			g.buttons[i] = Kit.Add<UltimateButton>("ultimateButton" + (i + 1), g.joystick.transform, "ultimateButton" + (i + 1));
			g.buttons[i].buttonName = "ultimateButton" + (i + 1);
		}
		var screen = Kit.Obj("controlsScreen", g.menu.transform);
		for (int i = 0; i < 5; i++)
		{
			var c = g.controls[i] = Kit.Add<controlsAdjust>("control" + i, screen.transform);
			c.elementIndex = i;
			c.xSlider_fsm = Kit.Fsm(Kit.Obj("xSlider", c.transform));
			c.ySlider_fsm = Kit.Fsm(Kit.Obj("ySlider", c.transform));
		}
	}

	/// <summary>A player with the bones, helmet, label and body its playerControl looks up.</summary>
	static GameObject AddPlayer(string tag, int index, bool userTeam, kickMeter meter, Vector3 position)
	{
		var p = Kit.Obj(tag, null, tag);
		p.transform.position = position;
		var t = p.transform;
		foreach (var hand in new[] { "mixamorig:RightHand", "mixamorig:LeftHand" })
		{
			var h = Kit.Obj(hand, t);
			h.AddComponent<SphereCollider>().isTrigger = true;
			h.AddComponent<hands>();
		}
		var hips = Kit.Obj("mixamorig:Hips", t);
		Kit.Obj("Rside", hips.transform);
		Kit.Obj("Lside", hips.transform);
		var head = Kit.Obj("mixamorig:HeadTop_End", t);
		var helmet = Kit.Obj("helmetV1R1", head.transform);
		helmet.AddComponent<MeshRenderer>();
		helmet.AddComponent<LODSwitcher>();
		helmet.AddComponent<Rigidbody>().isKinematic = true;
		helmet.AddComponent<BoxCollider>().enabled = false;
		Kit.Add<ParticleSystem>("BreathParticle", head.transform);
		var spine = Kit.Obj("mixamorig:Spine", t);
		Kit.Obj("ikHaulInPos", spine.transform);
		Kit.Obj("moveTarget", t);
		Kit.Obj("focusParticle", t);
		new GameObject("playerLabel", typeof(RectTransform)).transform.SetParent(t, false);
		t.Find("playerLabel").gameObject.AddComponent<TextMeshPro>();
		var body = Kit.Obj("Player", t);
		body.AddComponent<SkinnedMeshRenderer>().sharedMaterials = new[] { new Material { name = "limbs" }, new Material { name = "skin", color = Kit.Rgb(0.8f, 0.6f, 0.5f) }, new Material { name = "stripes" } };
		body.AddComponent<LODSwitcher>();
		if (userTeam) Kit.Obj("boostTrail", body.transform);
		p.AddComponent<Animator>();
		p.AddComponent<CharacterController>();
		Kit.Fsm(p);
		p.AddComponent<FS_ShadowSimple>();
		var pc = p.AddComponent<playerControl>();
		pc.isUserTeam = userTeam;
		pc.playerIndex = index;
		pc.waypoints = new Transform[4];
		pc.kickScript = meter;
		return p;
	}

	static void AddPlayManager(Game g)
	{
		var obj = Kit.Obj("playManager", null, "playManager");
		g.playManagerFsm = Kit.Fsm(obj);
		Kit.Obj("ballLanding", obj.transform);
		g.gameEventFsm = Kit.Fsm(Kit.Obj("gameEvents"));
		var pm = g.playManager = obj.AddComponent<playManager>();
		pm.gameEventFSM = g.gameEventFsm;
		pm.playersA = new GameObject[11];
		pm.playersB = new GameObject[11];
		pm.playersAtrans = new Transform[12];
		pm.playersBtrans = new Transform[12];
		pm.positionsA = new Vector3[12];
		pm.positionsB = new Vector3[12];
		pm.receiver1waypoints = new Transform[4]; pm.receiver2waypoints = new Transform[4]; pm.receiver3waypoints = new Transform[4];
		pm.runnerWaypoints = new Transform[4]; pm.halfbackWaypoints = new Transform[4];
		pm.special1Waypoints = new Transform[4]; pm.special2Waypoints = new Transform[4];
		pm.pi1_def_waypoints = new Transform[4]; pm.pi2_def_waypoints = new Transform[4]; pm.pi3_def_waypoints = new Transform[4];
		pm.pi4_def_waypoints = new Transform[4]; pm.pi5_def_waypoints = new Transform[4]; pm.pi6_def_waypoints = new Transform[4];
		pm.pi7_def_waypoints = new Transform[4]; pm.pi8_def_waypoints = new Transform[4]; pm.pi9_def_waypoints = new Transform[4];
		pm.pi10_def_waypoints = new Transform[4]; pm.pi11_def_waypoints = new Transform[4];
		pm.pi1_off_waypoints = new Transform[4]; pm.pi2_off_waypoints = new Transform[4]; pm.pi3_off_waypoints = new Transform[4];
		pm.pi4_off_waypoints = new Transform[4]; pm.pi5_off_waypoints = new Transform[4]; pm.pi6_off_waypoints = new Transform[4];
		pm.pi7_off_waypoints = new Transform[4]; pm.pi8_off_waypoints = new Transform[4]; pm.pi9_off_waypoints = new Transform[4];
		pm.pi10_off_waypoints = new Transform[4]; pm.pi11_off_waypoints = new Transform[4];
		pm.aiPassTracker = new int[pm.learnCount_off]; pm.aiPassYards = new float[pm.learnCount_off];
		pm.aiRunTracker = new int[pm.learnCount_off]; pm.aiRunYards = new float[pm.learnCount_off];
		pm.aiDefenseTracker = new int[pm.learnCount_def]; pm.aiDefenseYards = new float[pm.learnCount_def];
		pm.runPlays = g.runPlays = Enumerable.Range(0, 6).Select(i => AddOffensePlay("run" + i, i, false)).ToArray();
		pm.passPlays = g.passPlays = Enumerable.Range(0, 7).Select(i => AddOffensePlay("pass" + (100 + i), i, true)).ToArray();
		pm.kickPlays = g.kickPlays = Enumerable.Range(0, 3).Select(i => AddKickPlay("kick" + (200 + i), i + 1)).ToArray();
		pm.defensePlays = g.defensePlays = Enumerable.Range(0, 8).Select(i => AddDefense("defense" + (200 + i), 200 + i)).ToArray();
		pm.defenseKicksPlays = g.defenseKicksPlays = Enumerable.Range(0, 3).Select(i => AddDefense("kickDefense" + (300 + i), 300 + i)).ToArray();
	}

	/// <summary>A route child: waypoints wp1.. with a LineRenderer each, at the given local points.</summary>
	static Transform[] AddRoute(Transform play, string name, params Vector3[] points)
	{
		var route = Kit.Obj(name, play);
		var wps = new Transform[points.Length];
		for (int i = 0; i < points.Length; i++)
		{
			var wp = Kit.Obj("wp" + (i + 1), route.transform);
			wp.transform.localPosition = points[i];
			wp.AddComponent<LineRenderer>().enabled = false;
			wps[i] = wp.transform;
		}
		return wps;
	}

	static void AddOffenseRoute(Transform play, string name, bool main, params Vector3[] points)
	{
		var wps = AddRoute(play, name, points);
		var lr = wps[0].parent.gameObject.AddComponent<lineRouter>();
		lr.waypoints = wps;
		lr.isMainRoute = main;
		lr.mainRouteMat = new Material { name = "mainRoute" };
		lr.routeMat = new Material { name = "route" };
	}

	/// <summary>
	/// A run or pass from scrimmage, set 0.5 behind the line: the tight end (player 2), the right
	/// and left receivers (3, 4), the runner (5) and halfback (6) run routes, 7-11 are the line.
	/// Play n goes a little deeper than play n-1. Run 3 pulls two linemen as specials; run 4 is the
	/// keeper, whose specials follow linesOnly.
	/// </summary>
	static GameObject AddOffensePlay(string name, int n, bool pass)
	{
		var play = Kit.Obj(name);
		var t = play.transform;
		float d = 2f * n;
		AddOffenseRoute(t, "receiver1", true, new Vector3(3.2f, 0f, -0.5f), new Vector3(3.2f, 0f, 5f + d), new Vector3(6f, 0f, 9f + d), new Vector3(9f, 0f, 16f + d));
		AddOffenseRoute(t, "receiver2", false, new Vector3(12f, 0f, -0.5f), new Vector3(12f, 0f, 8f + d), new Vector3(8f, 0f, 12f + d), new Vector3(4f, 0f, 20f + d));
		AddOffenseRoute(t, "receiver3", false, new Vector3(-12f, 0f, -0.5f), new Vector3(-12f, 0f, 6f + d), new Vector3(-14f, 0f, 10f + d), new Vector3(-16f, 0f, 18f + d));
		float side = n % 2 == 0 ? 1f : -1f;
		AddOffenseRoute(t, "runner", false, new Vector3(0f, 0f, -5f), new Vector3(side * 1.5f, 0f, -3f), new Vector3(side * 2.5f, 0f, 2f), new Vector3(side * 3f, 0f, 8f + d));
		AddOffenseRoute(t, "halfback", false, new Vector3(-2f, 0f, -4f), new Vector3(-side * 3f, 0f, -2f), new Vector3(-side * 5f, 0f, 3f), new Vector3(-side * 6f, 0f, 7f + d));
		AddOffenseRoute(t, "special1", false, new Vector3(1f, 0f, -1f), new Vector3(side * 2f, 0f, -2f), new Vector3(side * 3f, 0f, 1f), new Vector3(side * 3.5f, 0f, 4f));
		AddOffenseRoute(t, "special2", false, new Vector3(-1f, 0f, -1f), new Vector3(side * 1f, 0f, -2f), new Vector3(side * 2f, 0f, 1f), new Vector3(side * 2.5f, 0f, 4f));
		AddOffenseRoute(t, "linesOnly", false, new Vector3(0f, 0f, -1.5f), new Vector3(side * 2f, 0f, -1f), new Vector3(side * 3f, 0f, 2f), new Vector3(side * 3f, 0f, 6f));
		var info = play.AddComponent<playInfo>();
		info.intendedReceivers = new[] { 1, 2, 3 };
		info.preventGetOpen = new bool[3];
		info.ineligibles = Enumerable.Range(0, 12).Select(i => i >= 7).ToArray();
		info.mainBlockers = Enumerable.Range(0, 12).Select(i => i >= 7).ToArray();
		info.intendedSpecials = new[] { 6, 10 };
		info.playerToShield = 5;
		info.isPassPlay = pass;
		info.isRunLeft = !pass && side < 0f;
		info.useDropback = pass;
		info.createRunGaps = !pass;
		info.linesOnly = t.Find("linesOnly").gameObject;
		if (!pass && (n == 3 || n == 4))
		{
			info.useSpecial = true;
			info.numSpecials = 2;
		}
		info.isPitch = !pass && n == 5;
		return play;
	}

	/// <summary>
	/// A kick: punt (kickIndex 1), field goal (2) or kickoff (3); pi1 is the kicker behind the ball,
	/// pi2-pi11 spread across the field and run down it.
	/// </summary>
	static GameObject AddKickPlay(string name, int kickIndex)
	{
		var play = Kit.Obj(name);
		var t = play.transform;
		float back = kickIndex == 3 ? -5f : kickIndex == 1 ? -12f : -7f;
		AddOffenseRoute(t, "pi1", false, new Vector3(0f, 0f, back), new Vector3(0f, 0f, back + 3f), new Vector3(0f, 0f, 25f));
		for (int i = 2; i <= 11; i++)
		{
			float x = kickIndex == 3 ? -22.5f + 5f * (i - 2) : -4.5f + (i - 2);
			float z = kickIndex == 3 ? -1f : -0.5f;
			AddOffenseRoute(t, "pi" + i, false, new Vector3(x, 0f, z), new Vector3(x * 0.8f, 0f, 20f), new Vector3(x * 0.4f, 0f, 40f));
		}
		var info = play.AddComponent<playInfo>();
		info.intendedReceivers = new[] { 1, 2, 3 };
		info.preventGetOpen = new[] { true, true, true };
		info.ineligibles = new bool[12];
		info.mainBlockers = Enumerable.Range(0, 12).Select(i => kickIndex != 3 && i >= 7).ToArray();
		info.intendedSpecials = new[] { 0, 0 };
		info.playerToShield = 1;
		info.isKick = true;
		info.kickIndex = kickIndex;
		info.useDropback = false;
		return play;
	}

	/// <summary>
	/// A defence or kick defence, set on the line: pi1 and pi6 safeties in zones, pi2 on the tight
	/// end, pi3 and pi4 corners, pi5 the middle linebacker (blitzing in 202, 205 and 207, else on the
	/// runner), pi7-pi11 the line. Corners play zones in 203, 204 and 206 and man otherwise. Kick
	/// defences hold everyone in zones, with pi1 deep as the returner (at 8 against a field goal).
	/// </summary>
	static GameObject AddDefense(string name, int number)
	{
		var play = Kit.Obj(name);
		var t = play.transform;
		bool kick = number >= 300;
		bool zoneCorners = number == 203 || number == 204 || number == 206;
		bool blitz = number == 202 || number == 205 || number == 207;
		for (int i = 1; i <= 11; i++)
		{
			Vector3 a, b, c;
			if (kick) { float x = i == 1 ? 0f : -20f + 4f * (i - 2); float z = i == 1 ? (number == 301 ? 8f : 40f) : 10f + (i % 3) * 6f; a = new Vector3(x, 0f, z); b = new Vector3(x * 0.8f, 0f, z - 5f); c = new Vector3(x * 0.5f, 0f, z - 15f); }
			else if (i >= 7) { float x = 2f * (i - 9); a = new Vector3(x, 0f, 0.8f); b = new Vector3(x, 0f, -3f); c = new Vector3(0f, 0f, -7f); }
			else if (i == 1 || i == 6) { float x = i == 1 ? 8f : -8f; a = new Vector3(x, 0f, 12f); b = new Vector3(x, 0f, 15f); c = new Vector3(x * 1.2f, 0f, 18f); }
			else if (i == 5) { a = new Vector3(0f, 0f, 5f); b = new Vector3(0f, 0f, 3f); c = blitz ? new Vector3(0f, 0f, -6f) : new Vector3(0f, 0f, 6f); }
			else { float x = i == 2 ? 3.2f : i == 3 ? 12f : -12f; a = new Vector3(x, 0f, 4f); b = new Vector3(x, 0f, 8f); c = new Vector3(x, 0f, 14f); }
			var wps = AddRoute(t, "pi" + i, a, b, c);
			var lrd = wps[0].parent.gameObject.AddComponent<lineRouterDefense>();
			lrd.waypoints = wps;
			lrd.playerIndex = i;
			lrd.linemanMat = new Material { name = "lineman" };
			lrd.lbZoneMat = new Material { name = "lbZone" };
			lrd.safetyZoneMat = new Material { name = "safetyZone" };
			if (kick) { lrd.zone = true; continue; }
			lrd.isLineman = i >= 7;
			lrd.isSafety = i == 1 || i == 6;
			lrd.isMiddleLB = i == 5;
			lrd.isCorner = i == 3 || i == 4;
			lrd.zone = lrd.isSafety || (lrd.isCorner && zoneCorners);
			lrd.manToMan = i == 2 || (lrd.isCorner && !zoneCorners);
			lrd.blitzing = i == 5 && blitz;
			lrd.cover_rb = i == 5 && !blitz;
			lrd.canBounce_ifBlocked = lrd.isLineman;
		}
		return play;
	}

	/// <summary>
	/// What the asset manager's state machine calls at the start of the game scene, each after the
	/// event of the one before: the AI and user teams, the stadium, the teams' details, the detail
	/// level and beginGame (a coin toss for a new game, the playbook for a saved one).
	/// </summary>
	public static void StartMatch(Game g)
	{
		g.assets.StartCoroutine(g.assets.loadAIteamCoroutine());
		RunUntil(g.assetsFsm, "aiTeamLoaded");
		g.assets.StartCoroutine(g.assets.loadUserteamCoroutine());
		RunUntil(g.assetsFsm, "userTeamLoaded");
		g.assets.StartCoroutine(g.assets.loadStadiumCoroutine());
		RunUntil(g.assetsFsm, "stadiumLoaded");
		g.assets.setAIteamInfo();
		g.assets.setUserteamInfo();
		g.assets.setGameDetail();
		g.assets.beginGame();
	}

	/// <summary>Runs frames until the state machine has been sent the event (at most 100 frames).</summary>
	public static void RunUntil(PlayMakerFSM fsm, string eventName)
	{
		for (int i = 0; i < 100 && !fsm.Fsm.events.Contains(eventName); i++) Engine.Frame();
	}

	/// <summary>
	/// The end of the coin toss as its state machine plays it: the winner's line, the user's choice
	/// (choseKick) when the user won, then kickAfterToss, which spots the kickoff and opens the
	/// playbook. Returns whether the user won the toss.
	/// </summary>
	public static bool CoinToss(Game g, bool userKicks)
	{
		bool userWon = g.coinTossFsm.FsmVariables.GetFsmBool("userWinsToss").Value;
		if (userWon)
		{
			g.coinTossFsm.FsmVariables.GetFsmBool("choseKick").Value = userKicks;
			g.menu.userWonToss();
		}
		else
		{
			g.menu.aiWonToss();
		}
		g.menu.kickAfterToss();
		return userWon;
	}

	/// <summary>
	/// Calls a play as the playbook does: it opens (the AI picks its play), the user's pick is
	/// replaced by the matching kick defence when the AI kicks, the play is activated, the playbook
	/// closes, and the offense is set up with the joystick shown.
	/// </summary>
	public static void CallPlay(Game g, int userPlay)
	{
		g.menu.playbookOpened();
		if (!g.playManager.isTeamAoffense)
		{
			g.menu.defenseToUse();
			if (g.menu.matchup_def_play != 0) userPlay = g.menu.matchup_def_play;
		}
		g.menu.playToSelect = userPlay;
		g.menu.activatePlay();
		g.menu.playbookClosed();
		g.menu.initializeOffense();
		g.menu.activateJoystick();
	}
}
