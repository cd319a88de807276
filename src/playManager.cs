/*
 * Runs one game or training session: it finds the players, ball, field lines, camera, menus and
 * touch controls, then drives each down from play selection through snap, live play and whistle. A
 * down normally goes activatePlay (place both formations and set every player's role), then
 * hikeBall (live play), then callbacks such as ballUpForGrabs, signalHandoff, runnerPastLine or
 * turnover, and finally whistle. The whistle scores, moves the scrimmage and first-down lines,
 * advances downs and quarters, and saves. playPhase (0 before the snap, 1 live, 2 after the
 * whistle) is copied to every player, the ball and the scoreboard, and it gates input and timers
 * in Update. The AI picks its play in getAIplay when the playbook opens, using ring buffers of
 * recent results that whistle fills. Score, statistics and field position go to PlayerPrefs after
 * each whistle so a game left mid-way can be loaded again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class playManager : MonoBehaviour
{
	/// <summary>
	/// AI play index in the shared numbering that activatePlay decodes. On offense 0–99 is a run,
	/// 100–199 a pass and 200–299 a kick; on defense 200–299 is a normal defense and 300–399 kick
	/// coverage. The start value 200 selects the first defense play.
	/// </summary>
	public int currentAIplayIndex = 200;

	/// <summary>
	/// Copied from the play's playInfo each down. When true, offensive line blockers other than
	/// player indexes 5 and 6 drop back after the snap.
	/// </summary>
	public bool useDropback = true;

	/// <summary>
	/// Team A is the user's team: its offense state drives the play clock, the joystick and the
	/// user play index. Awake fills its eleven slots by tag; slot 0 is the player who takes the
	/// snap, kicks, and receives the kick meter checks.
	/// </summary>
	public GameObject[] playersA;

	/// <summary>
	/// The AI team's eleven players, found by tag in Awake. Slot 0 is the passer or kicker that
	/// Update starts punts, field goals and kickoffs on.
	/// </summary>
	public GameObject[] playersB;

	public Transform[] playersAtrans;

	public Transform[] playersBtrans;

	/// <summary>
	/// Read by nearestPlayer for slots 1 to 11 when the user taps the field, so the array needs at
	/// least 12 entries.
	/// </summary>
	public Vector3[] positionsA;

	public Vector3[] positionsB;

	private Vector3 joystickCenterPos = Vector3.zero;

	/// <summary>
	/// Offense kick plays, indexed by the play code minus 200; deactivatePlays hides all of them
	/// and activatePlay re-enables only the chosen one.
	/// </summary>
	public GameObject[] kickPlays;

	/// <summary>
	/// Pass plays, indexed by the play code minus 100 (code 105 is passPlays[5]).
	/// </summary>
	public GameObject[] passPlays;

	/// <summary>
	/// Run plays, indexed directly by a play code below 100; code 4 is treated as a keeper run.
	/// </summary>
	public GameObject[] runPlays;

	/// <summary>
	/// Defense plays, indexed by the play code minus 200 (code 206 is defensePlays[6]).
	/// </summary>
	public GameObject[] defensePlays;

	/// <summary>
	/// Kick coverage plays, indexed by the play code minus 300; defenseToUse maps kick offense
	/// codes 200–202 onto 300–302 here.
	/// </summary>
	public GameObject[] defenseKicksPlays;

	/// <summary>
	/// Player index (1 to 11, compared against each player's playerIndex) of the team A player the
	/// user steers; activatePlay sets 1 on offense and turnover sets 9 when the user goes to
	/// defense.
	/// </summary>
	private int currentUserPlayer = 9;

	/// <summary>
	/// getWaypoints_offense clears this and the next receiver, runner, halfback and special arrays,
	/// then fills slots 0–3 from the play's child paths such as receiver1/wp1; each array needs at
	/// least four slots, and a missing child leaves null because Transform.Find returns null.
	/// </summary>
	public Transform[] receiver1waypoints;

	public Transform[] receiver2waypoints;

	public Transform[] receiver3waypoints;

	public Transform[] runnerWaypoints;

	public Transform[] halfbackWaypoints;

	public Transform[] special1Waypoints;

	public Transform[] special2Waypoints;

	/// <summary>
	/// Defensive route points for the chosen defense play, filled by getWaypoints_defense from
	/// children pi1/wp1 to pi1/wp3 and so on up to pi11; each array needs at least three slots.
	/// </summary>
	public Transform[] pi1_def_waypoints;

	public Transform[] pi2_def_waypoints;

	public Transform[] pi3_def_waypoints;

	public Transform[] pi4_def_waypoints;

	public Transform[] pi5_def_waypoints;

	public Transform[] pi6_def_waypoints;

	public Transform[] pi7_def_waypoints;

	public Transform[] pi8_def_waypoints;

	public Transform[] pi9_def_waypoints;

	public Transform[] pi10_def_waypoints;

	public Transform[] pi11_def_waypoints;

	/// <summary>
	/// Route points used only on kick plays: getWaypoints_offense fills pi1 to pi11 with three
	/// points each from the kick play's children.
	/// </summary>
	public Transform[] pi1_off_waypoints;

	public Transform[] pi2_off_waypoints;

	public Transform[] pi3_off_waypoints;

	public Transform[] pi4_off_waypoints;

	public Transform[] pi5_off_waypoints;

	public Transform[] pi6_off_waypoints;

	public Transform[] pi7_off_waypoints;

	public Transform[] pi8_off_waypoints;

	public Transform[] pi9_off_waypoints;

	public Transform[] pi10_off_waypoints;

	public Transform[] pi11_off_waypoints;

	public float sidelineX = 24.35f;

	/// <summary>
	/// World z of the goal lines. The field runs from -endZoneZ to +endZoneZ with midfield at 0,
	/// and every scrimmage and first-down spot is clamped to that range. Start derives mPerYd from
	/// it: 45.75 / 50 = 0.915 units per yard.
	/// </summary>
	public float endZoneZ = 45.75f;

	/// <summary>
	/// Passed to the route scripts in activatePlay so they can stretch a route's last waypoint
	/// toward this depth.
	/// </summary>
	public float farendzoneZ = 54.9f;

	/// <summary>
	/// Half-width of the hash marks; setScrimmageLine and whistle clamp the ball's x to ±4.9 so
	/// every snap starts between them.
	/// </summary>
	private float hashmarkX = 4.9f;

	/// <summary>
	/// World units per yard, replaced in Start before anything measures yards. Until then 1 would
	/// make every yard conversion wrong, so Start sets it near the top.
	/// </summary>
	private float mPerYd = 1f;

	/// <summary>
	/// Yards from the scrimmage line to the first-down line. calcYardsToGo rewrites it after each
	/// whistle, and the AI reads it to decide if it needs a long or short play.
	/// </summary>
	public float yardsToGo = 10f;

	/// <summary>
	/// Current down, kept at 1 to 4 for display; whistle lets it reach 5 for a moment, and that
	/// hands the ball to the other team.
	/// </summary>
	private int downIndex = 1;

	/// <summary>
	/// Seconds the play clock restarts at; adjustSkills sets 25, 20 or 15 for difficulty 0, 1 or 2.
	/// </summary>
	private int playclock_init = 15;

	/// <summary>
	/// Play clock seconds left. Update only counts it down while team A has the ball, so the AI
	/// offense never runs out of time.
	/// </summary>
	private int secondsLeft_pc = 30;

	/// <summary>
	/// Seconds the AI offense waits before snapping. The start value 1000 keeps the AI from
	/// snapping before activatePlay draws a real delay of 1 to 2.5 seconds in hurry-up or 3 to 5
	/// otherwise.
	/// </summary>
	private float hike_tmr_thresh = 1000f;

	/// <summary>
	/// Light strength chosen by loadStadium; in training the playbook dims the light to half of it
	/// and playbookClosed restores it.
	/// </summary>
	private float lightIntensity = 1f;

	public int quarter = 1;

	/// <summary>
	/// Ball position where a kick or punt was fielded. whistle turns its distance to the new
	/// scrimmage line into return yards.
	/// </summary>
	public Vector3 kickReturnPos = Vector3.zero;

	/// <summary>
	/// Scrimmage spot of a punt. Its distance to the catch spot or the final line gives punt yards.
	/// </summary>
	public Vector3 kickScrimPos = Vector3.zero;

	/// <summary>
	/// Event and variable names sent to the PlayMakerFSM components; the strings must match the
	/// state machines' event names exactly.
	/// </summary>
	private string audiblesOn = "audiblesOn";

	private string maxVol = "maxVol";

	private string audiblesOff = "audiblesOff";

	private string audiblesPause = "audiblesPause";

	private string audiblesPlay = "audiblesPlay";

	private string lighten = "lighten";

	private string darken = "darken";

	private string disableButt3 = "disableButt3";

	private string enableButt3 = "enableButt3";

	private string defenseImages = "defenseImages";

	private string receiverImages = "receiverImages";

	private string rushingImages = "rushingImages";

	private string kickImages = "kickImages";

	private string nextQuarter = "nextQuarter";

	public bool isPlaybook = false;

	/// <summary>
	/// How many recent AI offensive plays are remembered; the ring indexes wrap here, so
	/// aiPassTracker, aiPassYards, aiRunTracker and aiRunYards must be at least this long.
	/// </summary>
	public int learnCount_off = 12;

	/// <summary>
	/// How many recent AI defenses are remembered; aiDefenseTracker and aiDefenseYards must be at
	/// least this long.
	/// </summary>
	public int learnCount_def = 6;

	/// <summary>
	/// These lengths are replaced in Start by the real array lengths and clamp play indexes in
	/// activatePlay, so a code past the end falls back to the last play instead of indexing out of
	/// range.
	/// </summary>
	private int kickPlaysLength = 9;

	private int passPlaysLength = 9;

	private int runPlaysLength = 9;

	private int defensePlaysLength = 9;

	private int defenseKicksPlaysLength = 9;

	/// <summary>
	/// Chance that the AI uses its best remembered play on third down; 0.9 means a random draw
	/// below 0.9, so nine times in ten.
	/// </summary>
	public float useBest3rd = 0.9f;

	/// <summary>
	/// Same chance on second down, one time in two.
	/// </summary>
	public float useBest2nd = 0.5f;

	/// <summary>
	/// Same chance on first down, one time in five.
	/// </summary>
	public float useBest1st = 0.2f;

	/// <summary>
	/// Chance that the AI offense runs. A draw above 0.33 passes, so it passes about 67% of the
	/// time; in hurry-up the cut is halved to 0.165 and it passes about 83.5% of the time.
	/// </summary>
	public float runToPassFactor = 0.33f;

	/// <summary>
	/// Ring buffers of the AI's recent offensive plays and the yards each gained, written by
	/// playTracking. initializeTracking fills them with play 1000 and -100 yards, which any real
	/// result beats.
	/// </summary>
	public int[] aiPassTracker;

	public float[] aiPassYards;

	public int[] aiRunTracker;

	public float[] aiRunYards;

	/// <summary>
	/// Ring buffers of the AI's recent defenses and the yards the user gained against each. They
	/// start at play 1000 and 100 yards, so any real result ranks better.
	/// </summary>
	public int[] aiDefenseTracker;

	public float[] aiDefenseYards;

	/// <summary>
	/// Next slot to write in each ring buffer; playTracking wraps them at learnCount_off or
	/// learnCount_def.
	/// </summary>
	public int trackPass_off = 0;

	public int trackRun_off = 0;

	public int trackIndex_def = 0;

	/// <summary>
	/// Set by turnover after a kick so that the next whistle records nothing; whistle clears it at
	/// the end.
	/// </summary>
	private bool ignoreTracking = false;

	/// <summary>
	/// Set by turnover on a non-kick change of possession so that playTracking credits the play as
	/// a turnover; whistle clears it.
	/// </summary>
	private bool wasTurnover = false;

	/// <summary>
	/// Three indexes into the offense's player array for receivers 1 to 3, copied from playInfo;
	/// flipPlay swaps entries 0 and 2.
	/// </summary>
	public int[] intendedReceivers;

	public bool[] preventGetOpen;

	public bool[] ineligibles;

	/// <summary>
	/// Indexed by each player's playerIndex; true marks a line blocker in setupTeamA and
	/// setupTeamB.
	/// </summary>
	public bool[] mainBlockers;

	/// <summary>
	/// Indexes into the offense's player array of up to two special players; numSpecials says how
	/// many of them count.
	/// </summary>
	public int[] intendedSpecials;

	public bool useSpecial = false;

	public int numSpecials = 0;

	public int playerToShield = 0;

	public bool isPassPlay, isKick;

	/// <summary>
	/// Kind of kick for the current play: 1 punt, 2 field goal, 3 kickoff, 0 when not a kick,
	/// matching the switch in Update.
	/// </summary>
	public int kickIndex = 0;

	public bool isRunLeft;

	public bool createRunGaps = false;

	public bool isPitch;

	public GameObject selectedPlay_off;

	public GameObject selectedPlay_def;

	/// <summary>
	/// Child named ballLanding, moved to the predicted landing spot whenever the ball goes loose.
	/// </summary>
	private Transform ballLandingPos;

	public Vector3 ballLandPos;

	/// <summary>
	/// Seconds until the ball lands, set from the flight time in ballUpForGrabs and counted down in
	/// Update while the ball is loose.
	/// </summary>
	public float ballTimer = 0f;

	public bool ballForGrabs = false;

	/// <summary>
	/// Current ball carrier; cleared while the ball is in the air and after each whistle, and
	/// saveFootballGame checks it to decide where a live play is saved.
	/// </summary>
	public GameObject hasBall;

	private GameObject football;

	private Rigidbody footballRbody;

	private footballControl fcScript;

	private Transform scrimmageLine;

	private Transform firstDownGoalLine;

	private Transform fieldGoalTarget;

	private GameObject joystick;

	private UltimateJoystick joystickScript;

	private UltimateButton button1Script;

	private UltimateButton button2Script;

	private UltimateButton button3Script;

	private UltimateButton button4Script;

	private cameraControl mainCamScript;

	private audioControl audioControlScript;

	private playMenu gameMenuScript;

	private scoreboardControl scoreboardScript;

	private TextMeshProUGUI playClock_pb_label;

	private TextMeshProUGUI playClock_sb_label;

	private trainingManager trainingManagerScript;

	/// <summary>
	/// True when the user's team A has the ball. It flips on turnover, on switchOffense in whistle
	/// and when a fourth down fails, and many methods mirror direction or choose the active team
	/// from it.
	/// </summary>
	public bool isTeamAoffense;

	/// <summary>
	/// 0 before the snap, 1 during live play, 2 after the whistle; setPlayPhase copies it to every
	/// player, the ball and the scoreboard.
	/// </summary>
	public int playPhase = 0;

	public Vector3 ballThrownPos;

	public bool fumbledBall = false;

	public bool no_ko_penalty = false;

	public float yardsGained;

	public int currentUserPlayIndex;

	private bool isKeeper = false;

	private float secondTimer_pc = 0;

	private bool stopPlayclock = false;

	/// <summary>
	/// When set, the matching mouse button is not used to pick a defender, so taps on on-screen
	/// buttons do not also select players.
	/// </summary>
	public bool ui_pressed0, ui_pressed1;

	/// <summary>
	/// One-frame latch: nearestPlayer and cyclePlayers set it and Update clears it after input, so
	/// at most one selection change happens per frame.
	/// </summary>
	private bool cycling = false;

	/// <summary>
	/// Seconds since the formation was set; compared with hike_tmr_thresh in Update to snap for the
	/// AI offense.
	/// </summary>
	private float hikeTimer = 0f;

	/// <summary>
	/// disableNet shows userNet while the user defends and aiNet while the user has the ball.
	/// </summary>
	private GameObject userNet;

	private GameObject aiNet;

	public bool paused = false;

	public bool teamA_touched, teamB_touched;

	public bool isKickoff = false;

	public bool enableFieldGoal = false;

	public bool isFieldGoal = false;

	public bool isPunt = false;

	public bool forceFirstDown = false;

	private bool isTouchback = false;

	private bool isSafety = false;

	/// <summary>
	/// Counts live-play time after the snap; after 30 seconds Update enables the user's whistle
	/// button in the menu.
	/// </summary>
	private float forceWhistleTimer = 0f;

	private bool whistleCheck = false;

	public bool choosingXtraPts = false;

	public bool xtraKick = false;

	public bool twoPtConv = false;

	private bool reKick = false;

	public GameObject field;

	private GameObject stadium;

	private GameObject mainLight;

	/// <summary>
	/// 1 when team A kicked the opening kickoff and 0 when team B did; quarter_setup uses it to
	/// choose who kicks in the third quarter.
	/// </summary>
	private int teamA_kicked_1st;

	/// <summary>
	/// Stadium choice read from PlayerPrefs; loadStadium sets the look for codes 100 to 400, and
	/// setGameDetail also tunes weather particles when it is 400.
	/// </summary>
	private int bowlIndex;

	public bool calcPuntYds = false;

	public bool scoredTwo = false;

	private GameObject boostObject;

	private boostSlider boostScript;

	public bool but4pressed = false;

	public float stickY;

	public float stickX;

	/// <summary>
	/// Set by disableTimeouts so that whistle never re-enables timeouts.
	/// </summary>
	private bool preventTimeouts = false;

	public bool preventDisplayCall = false;

	private GameObject crowdRight, crowdLeft, crowdFront, crowdBack;

	/// <summary>
	/// Update uses it to refresh the side crowd once per second during live play.
	/// </summary>
	private float crowdTimer = 0f;

	public bool missed_fg = false;

	private PlayMakerFSM myFSM;

	private PlayMakerFSM fieldFSM;

	private PlayMakerFSM joystickFSM;

	public PlayMakerFSM gameEventFSM;

	/// <summary>
	/// Team A skills, read by getSKills and clamped to 0 to maxSkillLevel; setPlayerSkills copies
	/// them into every team A player.
	/// </summary>
	private int receiveSKillA;

	private int passAccSkillA;

	private int passPowSkillA;

	private int passIQteamA;

	private int passDefenseA;

	private int defLineSkillA;

	private int offLineSkillA;

	private int tackleSkillA;

	private int rushingSkillA;

	private int kickingSkillA;

	/// <summary>
	/// AI skills, read the same way and then raised by adjustSkills on higher difficulty.
	/// </summary>
	public int receiveSKillB;

	public int passAccSkillB;

	public int passPowSkillB;

	public int passIQteamB;

	public int passDefenseB;

	public int defLineSkillB;

	public int offLineSkillB;

	public int tackleSkillB;

	public int rushingSkillB;

	public int kickingSkillB;

	public Color aiColor1;

	public Color aiColor2;

	public Color userColor1;

	public Color userColor2;

	public string aiTeamName;

	public string userTeamName;

	/// <summary>
	/// Difficulty 0, 1 or 2; it sets AI skill bonus, play clock, boost length and the end-of-game
	/// points multiplier.
	/// </summary>
	private int levelOfDiff;

	private int maxSkillLevel;

	public bool need_ai_flip = false;

	public bool hurryUpMode = false;

	public bool preventAIplay = false;

	private int teamA_score;

	private int teamB_score;

	/// <summary>
	/// Quarter end and one-minute warning are handled at the next dead ball: at once before the
	/// snap, or 0.6 seconds after a whistle.
	/// </summary>
	public bool endOfQuarter = false;

	public bool oneMinWarn = false;

	private bool isTimeout = false;

	/// <summary>
	/// Set when a quarter ends on a touchdown, so the quarter change waits until the conversion's
	/// whistle; forced whistles and failed conversions clear it.
	/// </summary>
	public bool pauseClockEvent = false;

	/// <summary>
	/// Seconds since the last whistle, used by Update to wait 0.6 seconds before a quarter change
	/// or an AI timeout.
	/// </summary>
	public float postWhistleTimer = 0f;

	private bool preventClocks = false;

	/// <summary>
	/// Game statistics for both teams, updated during play and by whistle and turnover, and written
	/// to PlayerPrefs under matching keys by saveFootballGame.
	/// </summary>
	public int pass_att_A;

	public int pass_comp_A;

	public int pass_yds_A;

	public int pass_td_A;

	public int pass_intercept_A;

	public int qb_sacked_A;

	public int rush_att_A;

	public int rush_yds_A;

	public int rush_td_A;

	public int fumbles_A;

	public int down3_att_A;

	public int down3_conv_A;

	public int two_pt_att_A;

	public int two_pt_made_A;

	public int tackles_A;

	public int sacks_A;

	public int intercepts_A;

	public int forced_fumb_A;

	public int ko_returns_A;

	public int ko_ret_yds_A;

	public int punt_returns_A;

	public int punt_ret_yds_A;

	public int fg_att_A;

	public int fg_made_A;

	public int xtra_att_A;

	public int xtra_made_A;

	public int punts_A;

	public int punt_yds_A;

	public int pass_att_B;

	public int pass_comp_B;

	public int pass_yds_B;

	public int pass_td_B;

	public int pass_intercept_B;

	public int qb_sacked_B;

	public int rush_att_B;

	public int rush_yds_B;

	public int rush_td_B;

	public int fumbles_B;

	public int down3_att_B;

	public int down3_conv_B;

	public int two_pt_att_B;

	public int two_pt_made_B;

	public int tackles_B;

	public int sacks_B;

	public int intercepts_B;

	public int forced_fumb_B;

	public int ko_returns_B;

	public int ko_ret_yds_B;

	public int punt_returns_B;

	public int punt_ret_yds_B;

	public int fg_att_B;

	public int fg_made_B;

	public int xtra_att_B;

	public int xtra_made_B;

	public int punts_B;

	public int punt_yds_B;

	/// <summary>
	/// Lifetime points across games, loaded and saved in PlayerPrefs; gameScore is this game's
	/// points and newPoints this play's, scaled by comboMult in whistle.
	/// </summary>
	public int overallScore;

	public int gameScore;

	public int newPoints;

	public int divePts;

	public int comboMult;

	/// <summary>
	/// Cash balance loaded in Start; whistle adds a payout at game end and saveFootballGame stores
	/// it.
	/// </summary>
	public int inGameCash;

	/// <summary>
	/// True when Start reset the save for a new game; whistle then marks the game as in progress
	/// after the first whistle.
	/// </summary>
	private bool isNewgame;

	private bool isGoalLine;

	private bool isTraining;

	private int trainingIndex;

	/// <summary>
	/// When set, whistle does not add newPoints to gameScore or overallScore.
	/// </summary>
	public bool preventScoring = false;

	private bool hadFirstWhistle = false;

	public bool boosting;

	public float boostTimer;

	public float boostRemain;

	/// <summary>
	/// Seconds a full boost lasts; the bar fills from 1 down to 0 over this time, and adjustSkills
	/// sets 1.8, 1.6 or 1.4 by difficulty.
	/// </summary>
	public float boostLength = 1.5f;

	// new training vars
	public bool userTouchedBall, userMadeTackle, userTackledRec;
	/// <summary>
	/// Set in Awake for training indexes 3 and 5; it clears player labels at the snap and shows the
	/// stop-a-first-down hint on the chosen defender.
	/// </summary>
	private bool isDefenseTraining;
	/// <summary>
	/// Set in Start when the debugging preference matches its marker value; it adds debug text to
	/// whistle calls and lets all routes be shown.
	/// </summary>
	private bool debugOn;
	private bool showAllRoutes;
	/// <summary>
	/// Debug triggers set by forceWin, forceLoss, forceTie and forceHalf; the next whistle ends the
	/// game or jumps to the third quarter.
	/// </summary>
	private bool forceGameEnd;
	private bool forceHalftime;

	/// <summary>
	/// Gathers every scene reference by tag before any Start runs, so each tag used here must exist
	/// in the scene. It also picks the training or main field and hides the other one.
	/// </summary>
	void Awake () {
		playersA [0] = GameObject.FindWithTag ("playerA1");
		playersA [1] = GameObject.FindWithTag ("playerA2");
		playersA [2] = GameObject.FindWithTag ("playerA3");
		playersA [3] = GameObject.FindWithTag ("playerA4");
		playersA [4] = GameObject.FindWithTag ("playerA5");
		playersA [5] = GameObject.FindWithTag ("playerA6");
		playersA [6] = GameObject.FindWithTag ("playerA7");
		playersA [7] = GameObject.FindWithTag ("playerA8");
		playersA [8] = GameObject.FindWithTag ("playerA9");
		playersA [9] = GameObject.FindWithTag ("playerA10");
		playersA [10] = GameObject.FindWithTag ("playerA11");
		playersB [0] = GameObject.FindWithTag ("playerB1");
		playersB [1] = GameObject.FindWithTag ("playerB2");
		playersB [2] = GameObject.FindWithTag ("playerB3");
		playersB [3] = GameObject.FindWithTag ("playerB4");
		playersB [4] = GameObject.FindWithTag ("playerB5");
		playersB [5] = GameObject.FindWithTag ("playerB6");
		playersB [6] = GameObject.FindWithTag ("playerB7");
		playersB [7] = GameObject.FindWithTag ("playerB8");
		playersB [8] = GameObject.FindWithTag ("playerB9");
		playersB [9] = GameObject.FindWithTag ("playerB10");
		playersB [10] = GameObject.FindWithTag ("playerB11");
		userNet = GameObject.FindWithTag ("userNet");
		aiNet = GameObject.FindWithTag ("aiNet");
		mainCamScript = GameObject.FindWithTag ("MainCamera").GetComponent<cameraControl> ();
		audioControlScript = GameObject.FindWithTag ("audio").GetComponent<audioControl> ();
		gameMenuScript = GameObject.FindWithTag ("gameMenu").GetComponent<playMenu> ();
		scoreboardScript = GameObject.FindWithTag ("scoreboard").GetComponent<scoreboardControl> ();
		ballLandingPos = transform.Find ("ballLanding");
		scrimmageLine = GameObject.FindWithTag ("scrimmageLine").transform;
		firstDownGoalLine = GameObject.FindWithTag ("firstDownLine").transform;
		fieldGoalTarget = GameObject.FindWithTag ("fieldGoalLine").transform;
		joystick = GameObject.FindWithTag ("joystick");
		joystickFSM = joystick.GetComponent<PlayMakerFSM> ();
		joystickScript = GameObject.FindWithTag ("ultimateStick").GetComponent<UltimateJoystick> ();
		button1Script = GameObject.FindWithTag ("ultimateButton1").GetComponent<UltimateButton> ();
		button2Script = GameObject.FindWithTag ("ultimateButton2").GetComponent<UltimateButton> ();
		button3Script = GameObject.FindWithTag ("ultimateButton3").GetComponent<UltimateButton> ();
		button4Script = GameObject.FindWithTag ("ultimateButton4").GetComponent<UltimateButton> ();
		boostObject = GameObject.FindWithTag ("boostImage");
		boostScript = boostObject.GetComponent<boostSlider> ();
		trainingManagerScript = GameObject.FindWithTag ("trainingManager").GetComponent<trainingManager> ();

		for (int ii = 1; ii < playersAtrans.Length; ++ii) {
			playersAtrans [ii] = playersA [ii - 1].GetComponent <Transform> ();
		} // end of ii loop

		for (int ii = 1; ii < playersBtrans.Length; ++ii) {
			playersBtrans [ii] = playersB [ii - 1].GetComponent <Transform> ();
		} // end of ii loop

		stadium = GameObject.FindWithTag ("stadium");
		// Stadium index, read again by loadStadium.
		bowlIndex = PlayerPrefs.GetInt ("currentBowlIndex");

		// A non-zero training index runs the training field. Index 1 plays a scrimmage game from a
		// kickoff; others hand control to the training manager in beginGame.
		trainingIndex = PlayerPrefs.GetInt ("trainingIndex");
		if (trainingIndex != 0) {
			field = GameObject.FindWithTag ("field_train");
			isTraining = true;

			GameObject mainField = GameObject.FindWithTag ("field");
			mainField.SetActive (false);
		} else {
			field = GameObject.FindWithTag ("field");

			GameObject trainingField = GameObject.FindWithTag ("field_train");
			trainingField.SetActive (false);
		} // end of if else

		// The chosen field's state machine receives darken and lighten events when the playbook
		// opens and closes.
		fieldFSM = field.GetComponent<PlayMakerFSM> ();

		audioControlScript.isTraining = isTraining;

		// Training indexes 3 and 5 put the user on defense drills.
		if (trainingIndex == 3 || trainingIndex == 5) {
			isDefenseTraining = true;
		}
	}


	/// <summary>
	/// Order matters: plays are hidden first, mPerYd is set before any yard math, and tracking is
	/// filled before a saved game is loaded or a new one reset.
	/// </summary>
	void Start () 
	{
		print ("PlayerManager=GameStart");
		deactivatePlays ();
		// 45.75 / 50 = 0.915 units per yard with the default endZoneZ.
		mPerYd = endZoneZ / 50f;

		overallScore = PlayerPrefs.GetInt ("overallScore");
		inGameCash = PlayerPrefs.GetInt ("inGameCash");

		football = GameObject.FindWithTag ("football");

		footballRbody = football.GetComponent<Rigidbody> ();
		fcScript = football.GetComponent<footballControl> ();
		playClock_pb_label = gameMenuScript.playclock_pb.GetComponent<TextMeshProUGUI> ();
		playClock_sb_label = scoreboardScript.playclock_Label;
		myFSM = GetComponent<PlayMakerFSM> ();

		// The debug and show-routes options are read once here; activatePlay re-reads show-routes
		// each play while debug is on.
		if (PlayerPrefs.GetInt ("debuggingIndex") == 12345) {
			debugOn = true;
		}
		if (PlayerPrefs.GetInt ("showAllRoutes") == 1) {
			showAllRoutes = true;
		}

		boostLength = 1.5f;

		initializeTracking ();
		if (!isTraining) {
			// A stored value of 0 means no game in progress, so the save is reset; any other value
			// loads the saved game. whistle writes the in-progress marker after the new game's
			// first whistle.
			if (PlayerPrefs.GetInt ("currentlyInGame") == 0) {
				isNewgame = true;
				resetFootballGame ();
			} else {
				loadFootballGame ();
			}
		} else {
			// Only training index 1 resets the game, because it plays a full scrimmage; other
			// drills keep the save untouched.
			if (trainingIndex == 1) {
				isNewgame = true;
				resetFootballGame ();
			}
		} // end of is training if/else
		print ("bowlindex = " + bowlIndex);

		gameMenuScript.isUserOffense = isTeamAoffense;
		joystickCenterPos = joystickScript.joystickCenter;
		print (joystickCenterPos);

		mainLight = GameObject.FindWithTag ("mainLight");

		if(isTraining){
			audioControlScript.setTrainingLoop ();
		}else{
			audioControlScript.setCrowdAmbient ();
		}

		// Applies the saved control layout, then hides the controls until a play needs them.
		updateJoystick ();
		deactivateJoystick ();

		Application.targetFrameRate = 60;

		// Real playbook sizes replace the defaults of 9 so the clamps in activatePlay match the
		// arrays.
		kickPlaysLength = kickPlays.Length;
		passPlaysLength = passPlays.Length;
		runPlaysLength = runPlays.Length;
		defensePlaysLength = defensePlays.Length;
		defenseKicksPlaysLength = defenseKicksPlays.Length;
	} // end of start



	/// <summary>
	/// Runs every frame: the loose-ball timer, the play clock, defender selection by tap, the AI
	/// snap, live-play timers and dead-ball events such as quarter ends and AI timeouts.
	/// </summary>
	void Update () 
	{
		// Counts down the flight time given by ballUpForGrabs while the ball is loose.
		if (ballForGrabs) {
			ballTimer -= Time.deltaTime;
		}

		// The play clock runs until hikeBall or a whistle stops it, or preventAllClocks turns it
		// off for good.
		if (!stopPlayclock && !preventClocks) {
			secondTimer_pc += Time.deltaTime;
			if (secondTimer_pc >= 1f || secondsLeft_pc == 0) {

				// Keeps the overshoot past one second so ticks don't drift with frame rate. A
				// frame ending at 1.02 s leaves 0.02, so the next tick comes 0.98 s later. While
				// secondsLeft_pc is 0 this branch runs every frame until the delay-of-game
				// whistle stops the clock.
				secondTimer_pc -= 1f;

				// Only the user's possession counts down; while the AI has the ball the value
				// stays where enablePlayClocks put it.
				if (isTeamAoffense) {
					secondsLeft_pc -= 1;
				}

				// Clamps at 0 so a late frame cannot show a negative count.
				if (secondsLeft_pc < 0) {
					secondsLeft_pc = 0;
				}

				updatePlayClocks ();

				// At 0 the clock stops and a delay of game is called, except while the playbook is
				// open, when the branch keeps running each frame until the playbook closes.
				if (secondsLeft_pc == 0 && !isPlaybook) {
					secondsLeft_pc = 0;
					stopPlayclock = true;
					delayOfGame ();
				} // end of if
			} // end of if1
		} // end of if

		// Before the snap and during live play, a user on defense can tap the field to pick the
		// defender nearest the touched point.
		if (playPhase < 2) {
			if (!isTeamAoffense) {
				if (Input.GetMouseButtonDown (0) && !ui_pressed0) {
					RaycastHit hit;
					Camera cam = Camera.main;

					// The ray goes from the main camera through the touch point; nearestPlayer
					// gets the world point where it hits a collider.
					Ray ray = cam.ScreenPointToRay (Input.mousePosition);

					if (Physics.Raycast (ray, out hit)) {
						if (hit.collider != null) {
							nearestPlayer (hit.point);
						} // end of inner if
					} // end of if
				} // end of if

				// The second mouse button also selects. With two fingers down the second touch is
				// used, so the user can keep a thumb on the joystick and tap with another finger.
				if (Input.GetMouseButtonDown (1) && !ui_pressed1) {
					RaycastHit hit;
					Camera cam = Camera.main;
					Vector2 pointTouched = Vector2.zero;

					// account for 2 fingers touches, keep 
					// cycle button active after user touch ends
					if (Input.touchCount > 1) {
						pointTouched = Input.GetTouch (1).position;
					} else {
						pointTouched = Input.mousePosition;
					}

					Ray ray = cam.ScreenPointToRay (pointTouched);

					if (Physics.Raycast (ray, out hit)) {
						nearestPlayer (hit.point);
					} // end of outer if
				} // end of if
			} // end of offense if
		} // end of phase if

		// Clearing the latch after all input for the frame lets the next frame select again.
		if (cycling) {
			cycling = false;
		} // end of if

		// With the AI on offense, the AI snaps once hikeTimer passes the random delay set in
		// activatePlay; the playbook being open holds the snap.
		if (playPhase == 0) {
			if(!isTeamAoffense && !isPlaybook){
				hikeTimer += Time.deltaTime;
				if (hikeTimer > hike_tmr_thresh) {
					hikeBall ();
					// Kick plays also need the AI kicker told which kick to start: 1 punt, 2 field
					// goal, 3 kickoff.
					if (isKick) {
						playerControl ballPlayerScript = playersB [0].GetComponent<playerControl> ();
						switch (kickIndex) {
						case 1:
							ballPlayerScript.startPunt ();
							break;
						case 2:
							ballPlayerScript.startFieldGoal ();
							break;
						case 3:
							ballPlayerScript.startKickoff ();
							break;
						} // end of switch
					} // end of kick if
				} // end of threshold if
			} // end of ai if
		} else if (playPhase == 1) {
			// Refreshes which side crowd is shown about once per second instead of every frame.
			crowdTimer += Time.deltaTime;
			if (crowdTimer > 1f) {
				sideCrowdControl ();
				crowdTimer = 0f;
			}

			// Enables the user's whistle button when a live play runs past 30 seconds.
			if (whistleCheck) {
				forceWhistleTimer += Time.deltaTime;
				if (forceWhistleTimer > 30f) {
					gameMenuScript.enableWhistle = true;
					whistleCheck = false;
				}
			}

			// Boost drains linearly: with boostLength 1.5, after 0.75 seconds boostRemain is 1 -
			// 0.5 = 0.5 and the bar shows half.
			if (boosting) {
				boostTimer += Time.deltaTime;
				boostRemain = 1 - (boostTimer / boostLength);
				boostScript.setFill (boostRemain);
			} // end of if

		} // end of in-play if

		// Before the snap a pending quarter end or one-minute warning is called at once as a dead
		// ball at the ball's spot with repeatDown true, so no down is used; pauseClockEvent holds
		// it while a touchdown's conversion is pending.
		if (playPhase == 0) {
			if (!isPlaybook && !pauseClockEvent) {
				if (endOfQuarter) {
					resetPoints ();
					if (debugOn) {
						whistle ("debug: End of Quarter", false, false, football.transform.position.z, 0, false, true, false, false, false, false);
					} else {
						whistle (string.Empty, false, false, football.transform.position.z, 0, false, true, false, false, false, false);
					}
					endOfQuarter = false;
				} else if (oneMinWarn) {
					resetPoints ();
					if (debugOn) {
						whistle ("debug: 1 Minute Warning", false, false, football.transform.position.z, 0, false, true, false, false, false, false);
					} else {
						whistle (string.Empty, false, false, football.transform.position.z, 0, false, true, false, false, false, false);
					}
					oneMinWarn = false;
				}
			} // end of if
		} else if (playPhase == 2) {
			// After a whistle, quarter ends and AI timeouts wait 0.6 seconds so the whistle's own
			// call shows first.
			postWhistleTimer += Time.deltaTime;
			if (postWhistleTimer > 0.6f && !isPlaybook) {
				if (!pauseClockEvent) {
					if (endOfQuarter) {
						resetPoints ();
						if (debugOn) {
							whistle ("debug: End of Quarter", false, false, football.transform.position.z, 0, false, true, false, false, false, false);
						} else {
							whistle (string.Empty, false, false, football.transform.position.z, 0, false, true, false, false, false, false);
						}
						endOfQuarter = false;
					} // end of if
				} // end of if

				// In hurry-up the AI calls a timeout after each whistle while it has timeouts
				// left, the game clock is running and no quarter end is pending.
				if (hurryUpMode && (endOfQuarter == false) && (scoreboardScript.pauseClock == false) && 
					(scoreboardScript.teamB_TOsLeft > 0)) {
					timeout_ai ();
				} // end of if
			} // end of if
		} // end of if
	} // end of update


	/// <summary>
	/// Picks the team A player to control from a world point, comparing the point with positionsA
	/// for indexes 1 to 11. Before the snap it takes the nearest player; during live play it may
	/// prefer the nearest player with a smaller z than the point.
	/// </summary>
	public void nearestPlayer(Vector3 hitPosition) {
		if (!cycling) {


			cycling = true;

			// Defaults of index 1 and 1000 units mean that if nothing is closer than 1000, player
			// 1 is chosen.
			int nearestIndex = 1;
			int nearestBehindIndex = 1;
			bool getBehindIndex = false;
			float closestDistance = 1000f;
			float closestBehindDistance = 1000f;
			Vector3 playerPos = Vector3.zero;

			for (int ii = 1; ii < 12; ++ii) {
				playerPos = positionsA [ii];
				float tDist = Vector3.Distance (playerPos, hitPosition);

				// In live play it also tracks the nearest player whose z is smaller than the touch
				// point; the nearest player overall is tracked in every phase.
				if (playPhase == 1) {
					if (playerPos.z < hitPosition.z) {
						if (tDist < closestBehindDistance) {
							getBehindIndex = true;
							nearestBehindIndex = ii;
							closestBehindDistance = tDist;
						} // end of if  
					} // end of if

					if (tDist < closestDistance) {
						nearestIndex = ii;
						closestDistance = tDist;
					} // end of if
				} else {
					if (tDist < closestDistance) {
						nearestIndex = ii;
						closestDistance = tDist;
					} // end of if
				} // end of if else

			} // end of ii loop

			// In phase 2 nothing changes, though the latch is still set for this frame.
			if (playPhase == 0) {
				switchDefender (nearestIndex);
				currentUserPlayer = nearestIndex;
			} else if (playPhase == 1) {
				if (getBehindIndex) {
					// The behind player wins when within 15 units and the nearest player overall
					// is farther than 1.6, or 2.8 while the ball is loose. Example: behind player
					// at 8 and nearest at 2 gives 2 > 1.6, so the behind player is chosen; with
					// the nearest at 1 it keeps the nearest.
					float closeEnough = 15f;
					float closeEnough2 = 1.6f;
					if (ballForGrabs) {
						closeEnough = 15f;
						closeEnough2 = 2.8f;
					} // end of if

					if (closestBehindDistance < closeEnough && closestDistance > closeEnough2) {
						switchDefender (nearestBehindIndex);
						currentUserPlayer = nearestBehindIndex;
					} else {
						switchDefender (nearestIndex);
						currentUserPlayer = nearestIndex;
					} // end of if else
				} else {
					switchDefender (nearestIndex);
					currentUserPlayer = nearestIndex;
				} // end of if else
			} // end of if else
		} // end of cycling if
	} // end of nearestPlayer


	/// <summary>
	/// Steps the user's control to the next team A player, wrapping from 11 back to 1, and uses the
	/// same one-per-frame latch as nearestPlayer.
	/// </summary>
	public void cyclePlayers() {
		if (!cycling) {
			cycling = true;
			currentUserPlayer += 1;
			if (currentUserPlayer >= 12) {
				currentUserPlayer = 1;
			}
			switchDefender (currentUserPlayer);
		} // end of if
	} // end of cyclePlayers


	/// <summary>
	/// Stops the play clock and shows "--" on the playbook and scoreboard labels.
	/// </summary>
	void disablePlayClocks () {
		stopPlayclock = true;
		playClock_pb_label.color = Color.black;
		playClock_sb_label.color = Color.white;
		playClock_pb_label.SetText ("--");
		playClock_sb_label.SetText ("--");
	} // end of disablePlayClocks


	/// <summary>
	/// Restarts the play clock at playclock_init seconds and resets the sub-second timer so the
	/// first tick comes a full second later.
	/// </summary>
	public void enablePlayClocks () {
		secondsLeft_pc = playclock_init;
		secondTimer_pc = 0;
		stopPlayclock = false;
		playClock_pb_label.color = Color.black;
		playClock_pb_label.SetText (":{0}", secondsLeft_pc);
		playClock_sb_label.color = Color.white;
		playClock_sb_label.SetText (":{0}", secondsLeft_pc);
	} // end of enablePlayClock


	/// <summary>
	/// Formats both play clock labels. Below 10 seconds the value is zero-padded and shown in red,
	/// so 7 shows ":07". While the AI has the ball the playbook label is blank and the scoreboard
	/// shows "-" above 10.
	/// </summary>
	private void updatePlayClocks () {
		if (secondsLeft_pc < 10) {
			if (isTeamAoffense) {
				playClock_pb_label.color = Color.red;
				playClock_pb_label.SetText (":0{0}", secondsLeft_pc);
			} else {
				playClock_pb_label.SetText (string.Empty);
			} // end of if else

			playClock_sb_label.color = Color.red;
			playClock_sb_label.SetText (":0{0}", secondsLeft_pc);
		} else {
			if (isTeamAoffense) {
				playClock_pb_label.color = Color.black;
				playClock_pb_label.SetText (":{0}", secondsLeft_pc);
				playClock_sb_label.color = Color.white;
				playClock_sb_label.SetText (":{0}", secondsLeft_pc);
			} else {
				playClock_pb_label.SetText (string.Empty);
				playClock_sb_label.color = Color.white;
				playClock_sb_label.SetText ("-");
			} // end of if else
		} // end of if else
	} // end of updatePlayClock


	/// <summary>
	/// Calls delay of game: the spot moves 5 yards back from the line. For team A, whose gains are
	/// toward +z, a line at 10.0 moves to 10.0 - 4.575 = 5.425; for team B the sign flips. The
	/// whistle repeats the down as a penalty.
	/// </summary>
	private void delayOfGame () {
		// Clears the field goal flag first so this whistle does not count a field goal attempt or
		// move the ball like a missed kick.
		if (isFieldGoal) {
			isFieldGoal = false;
			fcScript.isFieldGoal = isFieldGoal;
		} // end of if
		float progressPos = scrimmageLine.position.z;
		if (isTeamAoffense) {
			progressPos -= (5 * mPerYd) ;
		} else {
			progressPos += (5 * mPerYd);
		} // end of if
		resetPoints ();
		if (debugOn) {
			whistle ("Debug: Delay of Game", false, false, progressPos, scrimmageLine.position.x, 
				false, true, false, true, false, false);
		} else {
			whistle ("Delay Of Game", false, false, progressPos, scrimmageLine.position.x, 
				false, true, false, true, false, false);
		} // end of if
	} // end of delayofGame


	/// <summary>
	/// Deactivates every team A player object; team B is left as it is.
	/// </summary>
	private void disablePlayers () {
		foreach (GameObject player in playersA) {
			if (player != null) {
				player.SetActive (false);
			}
		}
	} // end of disablePlayers


	/// <summary>
	/// Loads route points for the chosen offense play. A normal play clears the receiver, runner,
	/// halfback and special arrays and reads four points each from named children; a kick play
	/// clears and reads the eleven pi paths instead, three points each.
	/// </summary>
	void getWaypoints_offense (GameObject play, bool kick) {
		if (!kick) {
			for (int ii = 0; ii < halfbackWaypoints.Length; ++ii) {
				halfbackWaypoints [ii] = null;
			} // end of ii loop
			for (int ii = 0; ii < receiver1waypoints.Length; ++ii) {
				receiver1waypoints [ii] = null;
			} // end of ii loop
			for (int ii = 0; ii < receiver2waypoints.Length; ++ii) {
				receiver2waypoints [ii] = null;
			} // end of ii loop
			for (int ii = 0; ii < receiver3waypoints.Length; ++ii) {
				receiver3waypoints [ii] = null;
			} // end of ii loop
			for (int ii = 0; ii < runnerWaypoints.Length; ++ii) {
				runnerWaypoints [ii] = null;
			} // end of ii loop
			for (int ii = 0; ii < special1Waypoints.Length; ++ii) {
				special1Waypoints [ii] = null;
			} // end of ii loop
			for (int ii = 0; ii < special2Waypoints.Length; ++ii) {
				special2Waypoints [ii] = null;
			} // end of ii loop

			receiver1waypoints [0] = play.transform.Find ("receiver1/wp1");
			receiver1waypoints [1] = play.transform.Find ("receiver1/wp2");
			receiver1waypoints [2] = play.transform.Find ("receiver1/wp3");
			receiver1waypoints [3] = play.transform.Find ("receiver1/wp4");

			receiver2waypoints [0] = play.transform.Find ("receiver2/wp1");
			receiver2waypoints [1] = play.transform.Find ("receiver2/wp2");
			receiver2waypoints [2] = play.transform.Find ("receiver2/wp3");
			receiver2waypoints [3] = play.transform.Find ("receiver2/wp4");

			receiver3waypoints [0] = play.transform.Find ("receiver3/wp1");
			receiver3waypoints [1] = play.transform.Find ("receiver3/wp2");
			receiver3waypoints [2] = play.transform.Find ("receiver3/wp3");
			receiver3waypoints [3] = play.transform.Find ("receiver3/wp4");

			runnerWaypoints [0] = play.transform.Find ("runner/wp1");
			runnerWaypoints [1] = play.transform.Find ("runner/wp2");
			runnerWaypoints [2] = play.transform.Find ("runner/wp3");
			runnerWaypoints [3] = play.transform.Find ("runner/wp4");

			halfbackWaypoints [0] = play.transform.Find ("halfback/wp1");
			halfbackWaypoints [1] = play.transform.Find ("halfback/wp2");
			halfbackWaypoints [2] = play.transform.Find ("halfback/wp3");
			halfbackWaypoints [3] = play.transform.Find ("halfback/wp4");

			// Special routes are loaded only when the play uses specials; a keeper play points
			// both special arrays at the linesOnly child instead.
			if (useSpecial) {
				if (!isKeeper) {
					special1Waypoints [0] = play.transform.Find ("special1/wp1");
					special1Waypoints [1] = play.transform.Find ("special1/wp2");
					special1Waypoints [2] = play.transform.Find ("special1/wp3");
					special1Waypoints [3] = play.transform.Find ("special1/wp4");

					special2Waypoints [0] = play.transform.Find ("special2/wp1");
					special2Waypoints [1] = play.transform.Find ("special2/wp2");
					special2Waypoints [2] = play.transform.Find ("special2/wp3");
					special2Waypoints [3] = play.transform.Find ("special2/wp4");
				} else {
					special1Waypoints [0] = play.transform.Find ("linesOnly/wp1");
					special1Waypoints [1] = play.transform.Find ("linesOnly/wp2");
					special1Waypoints [2] = play.transform.Find ("linesOnly/wp3");
					special1Waypoints [3] = play.transform.Find ("linesOnly/wp4");

					special2Waypoints [0] = play.transform.Find ("linesOnly/wp1");
					special2Waypoints [1] = play.transform.Find ("linesOnly/wp2");
					special2Waypoints [2] = play.transform.Find ("linesOnly/wp3");
					special2Waypoints [3] = play.transform.Find ("linesOnly/wp4");
				} // end of if else
			} // end of if

		} else {
			for (int ii = 0; ii < pi1_off_waypoints.Length; ++ii) {
				pi1_off_waypoints [ii] = null;
			} // end of ii loop
			for (int ii = 0; ii < pi2_off_waypoints.Length; ++ii) {
				pi2_off_waypoints [ii] = null;
			} // end of ii loop
			for (int ii = 0; ii < pi3_off_waypoints.Length; ++ii) {
				pi3_off_waypoints [ii] = null;
			} // end of ii loop
			for (int ii = 0; ii < pi4_off_waypoints.Length; ++ii) {
				pi4_off_waypoints [ii] = null;
			} // end of ii loop
			for (int ii = 0; ii < pi5_off_waypoints.Length; ++ii) {
				pi5_off_waypoints [ii] = null;
			} // end of ii loop
			for (int ii = 0; ii < pi6_off_waypoints.Length; ++ii) {
				pi6_off_waypoints [ii] = null;
			} // end of ii loop
			for (int ii = 0; ii < pi7_off_waypoints.Length; ++ii) {
				pi7_off_waypoints [ii] = null;
			} // end of ii loop
			for (int ii = 0; ii < pi8_off_waypoints.Length; ++ii) {
				pi8_off_waypoints [ii] = null;
			} // end of ii loop
			for (int ii = 0; ii < pi9_off_waypoints.Length; ++ii) {
				pi9_off_waypoints [ii] = null;
			} // end of ii loop
			for (int ii = 0; ii < pi10_off_waypoints.Length; ++ii) {
				pi10_off_waypoints [ii] = null;
			} // end of ii loop
			for (int ii = 0; ii < pi11_off_waypoints.Length; ++ii) {
				pi11_off_waypoints [ii] = null;
			} // end of ii loop

			pi1_off_waypoints [0] = play.transform.Find ("pi1/wp1");
			pi1_off_waypoints [1] = play.transform.Find ("pi1/wp2");
			pi1_off_waypoints [2] = play.transform.Find ("pi1/wp3");

			pi2_off_waypoints [0] = play.transform.Find ("pi2/wp1");
			pi2_off_waypoints [1] = play.transform.Find ("pi2/wp2");
			pi2_off_waypoints [2] = play.transform.Find ("pi2/wp3");

			pi3_off_waypoints [0] = play.transform.Find ("pi3/wp1");
			pi3_off_waypoints [1] = play.transform.Find ("pi3/wp2");
			pi3_off_waypoints [2] = play.transform.Find ("pi3/wp3");

			pi4_off_waypoints [0] = play.transform.Find ("pi4/wp1");
			pi4_off_waypoints [1] = play.transform.Find ("pi4/wp2");
			pi4_off_waypoints [2] = play.transform.Find ("pi4/wp3");

			pi5_off_waypoints [0] = play.transform.Find ("pi5/wp1");
			pi5_off_waypoints [1] = play.transform.Find ("pi5/wp2");
			pi5_off_waypoints [2] = play.transform.Find ("pi5/wp3");

			pi6_off_waypoints [0] = play.transform.Find ("pi6/wp1");
			pi6_off_waypoints [1] = play.transform.Find ("pi6/wp2");
			pi6_off_waypoints [2] = play.transform.Find ("pi6/wp3");

			pi7_off_waypoints [0] = play.transform.Find ("pi7/wp1");
			pi7_off_waypoints [1] = play.transform.Find ("pi7/wp2");
			pi7_off_waypoints [2] = play.transform.Find ("pi7/wp3");

			pi8_off_waypoints [0] = play.transform.Find ("pi8/wp1");
			pi8_off_waypoints [1] = play.transform.Find ("pi8/wp2");
			pi8_off_waypoints [2] = play.transform.Find ("pi8/wp3");

			pi9_off_waypoints [0] = play.transform.Find ("pi9/wp1");
			pi9_off_waypoints [1] = play.transform.Find ("pi9/wp2");
			pi9_off_waypoints [2] = play.transform.Find ("pi9/wp3");

			pi10_off_waypoints [0] = play.transform.Find ("pi10/wp1");
			pi10_off_waypoints [1] = play.transform.Find ("pi10/wp2");
			pi10_off_waypoints [2] = play.transform.Find ("pi10/wp3");

			pi11_off_waypoints [0] = play.transform.Find ("pi11/wp1");
			pi11_off_waypoints [1] = play.transform.Find ("pi11/wp2");
			pi11_off_waypoints [2] = play.transform.Find ("pi11/wp3");
		} // end of if else
	} // end of getWaypoints


	/// <summary>
	/// Clears the eleven defensive route arrays and fills three points each from the defense play's
	/// pi1 to pi11 children, so stale points from the last play cannot remain.
	/// </summary>
	void getWaypoints_defense (GameObject play) {
		for (int ii = 0; ii < pi1_def_waypoints.Length; ++ii) {
			pi1_def_waypoints [ii] = null;
		} // end of ii loop
		for (int ii = 0; ii < pi2_def_waypoints.Length; ++ii) {
			pi2_def_waypoints [ii] = null;
		} // end of ii loop
		for (int ii = 0; ii < pi3_def_waypoints.Length; ++ii) {
			pi3_def_waypoints [ii] = null;
		} // end of ii loop
		for (int ii = 0; ii < pi4_def_waypoints.Length; ++ii) {
			pi4_def_waypoints [ii] = null;
		} // end of ii loop
		for (int ii = 0; ii < pi5_def_waypoints.Length; ++ii) {
			pi5_def_waypoints [ii] = null;
		} // end of ii loop
		for (int ii = 0; ii < pi6_def_waypoints.Length; ++ii) {
			pi6_def_waypoints [ii] = null;
		} // end of ii loop
		for (int ii = 0; ii < pi7_def_waypoints.Length; ++ii) {
			pi7_def_waypoints [ii] = null;
		} // end of ii loop
		for (int ii = 0; ii < pi8_def_waypoints.Length; ++ii) {
			pi8_def_waypoints [ii] = null;
		} // end of ii loop
		for (int ii = 0; ii < pi9_def_waypoints.Length; ++ii) {
			pi9_def_waypoints [ii] = null;
		} // end of ii loop
		for (int ii = 0; ii < pi10_def_waypoints.Length; ++ii) {
			pi10_def_waypoints [ii] = null;
		} // end of ii loop
		for (int ii = 0; ii < pi11_def_waypoints.Length; ++ii) {
			pi11_def_waypoints [ii] = null;
		} // end of ii loop

		pi1_def_waypoints [0] = play.transform.Find ("pi1/wp1");
		pi1_def_waypoints [1] = play.transform.Find ("pi1/wp2");
		pi1_def_waypoints [2] = play.transform.Find ("pi1/wp3");

		pi2_def_waypoints [0] = play.transform.Find ("pi2/wp1");
		pi2_def_waypoints [1] = play.transform.Find ("pi2/wp2");
		pi2_def_waypoints [2] = play.transform.Find ("pi2/wp3");

		pi3_def_waypoints [0] = play.transform.Find ("pi3/wp1");
		pi3_def_waypoints [1] = play.transform.Find ("pi3/wp2");
		pi3_def_waypoints [2] = play.transform.Find ("pi3/wp3");

		pi4_def_waypoints [0] = play.transform.Find ("pi4/wp1");
		pi4_def_waypoints [1] = play.transform.Find ("pi4/wp2");
		pi4_def_waypoints [2] = play.transform.Find ("pi4/wp3");

		pi5_def_waypoints [0] = play.transform.Find ("pi5/wp1");
		pi5_def_waypoints [1] = play.transform.Find ("pi5/wp2");
		pi5_def_waypoints [2] = play.transform.Find ("pi5/wp3");

		pi6_def_waypoints [0] = play.transform.Find ("pi6/wp1");
		pi6_def_waypoints [1] = play.transform.Find ("pi6/wp2");
		pi6_def_waypoints [2] = play.transform.Find ("pi6/wp3");

		pi7_def_waypoints [0] = play.transform.Find ("pi7/wp1");
		pi7_def_waypoints [1] = play.transform.Find ("pi7/wp2");
		pi7_def_waypoints [2] = play.transform.Find ("pi7/wp3");

		pi8_def_waypoints [0] = play.transform.Find ("pi8/wp1");
		pi8_def_waypoints [1] = play.transform.Find ("pi8/wp2");
		pi8_def_waypoints [2] = play.transform.Find ("pi8/wp3");

		pi9_def_waypoints [0] = play.transform.Find ("pi9/wp1");
		pi9_def_waypoints [1] = play.transform.Find ("pi9/wp2");
		pi9_def_waypoints [2] = play.transform.Find ("pi9/wp3");

		pi10_def_waypoints [0] = play.transform.Find ("pi10/wp1");
		pi10_def_waypoints [1] = play.transform.Find ("pi10/wp2");
		pi10_def_waypoints [2] = play.transform.Find ("pi10/wp3");

		pi11_def_waypoints [0] = play.transform.Find ("pi11/wp1");
		pi11_def_waypoints [1] = play.transform.Find ("pi11/wp2");
		pi11_def_waypoints [2] = play.transform.Find ("pi11/wp3");
	} // end of getWaypoints


	/// <summary>
	/// Hides every play object in all five playbooks, skipping empty slots, so only the plays
	/// activatePlay turns on are live.
	/// </summary>
	public void deactivatePlays () {
		foreach (GameObject play in passPlays) {
			if (play != null) {
				play.SetActive (false);
			}
		} // end of foreach

		foreach (GameObject play in runPlays) {
			if (play != null) {
				play.SetActive (false);
			}
		} // end of foreach

		foreach (GameObject play in defensePlays) {
			if (play != null) {
				play.SetActive (false);
			}
		} // end of foreach

		foreach (GameObject play in kickPlays) {
			if (play != null) {
				play.SetActive (false);
			}
		} // end of foreach

		foreach (GameObject play in defenseKicksPlays) {
			if (play != null) {
				play.SetActive (false);
			}
		} // end of foreach
	} // end of deactivatePlay


	/// <summary>
	/// Sets up a down from the user's chosen play code and the AI's stored one: it decodes both
	/// into play objects, places them on the scrimmage line, copies the offense's playInfo, loads
	/// routes, configures both teams, sets the camera and routes, and resets the snap delay and
	/// boost. flipPlay and flipPlay_ai call it again after mirroring a play.
	/// </summary>
	public void activatePlay (int userSelectedPlay) {
		// Per-play flags are reset here so nothing from the last play carries into this one.
		teamA_touched = false;
		teamB_touched = false;
		but4pressed = false;

		isKick = false;
		kickIndex = 0;

		// While debugging, the show-routes preference is re-read each play so it can change
		// mid-game.
		if (debugOn) {
			if (PlayerPrefs.GetInt ("showAllRoutes") == 1) {
				showAllRoutes = true;
			} else {
				showAllRoutes = false;
			}
		}
		isKeeper = false;

		int playToActivate_off = 0;
		int playToActivate_def = 0;

		// When the user has the ball the AI defends with the play chosen in getAIplay, but a user
		// kick code of 200, 201 or 202 overrides it with the matching coverage 300, 301 or 302;
		// other codes give 0 and keep the AI's choice.
		if (isTeamAoffense) {
			int defenseToActivate = defenseToUse (userSelectedPlay);
			if (defenseToActivate != 0) {
				currentAIplayIndex = defenseToActivate;
			} // end of if
			playToActivate_off = userSelectedPlay;
			playToActivate_def = currentAIplayIndex;
		} else {
			// When the user defends, the AI's stored code is the offense and the user's code is
			// the defense.
			playToActivate_off = currentAIplayIndex;
			playToActivate_def = userSelectedPlay;
		} // end of if else

		// Kept so flipPlay can rebuild the same play, and passed to team A players as their
		// offense play index.
		currentUserPlayIndex = userSelectedPlay;

		deactivatePlays ();

		// activate appropriate offense play
		if (playToActivate_off < 100) {
			// this is a run play
			if (playToActivate_off == 4) {
				// Run code 4 is the keeper play: getWaypoints_offense then loads linesOnly routes
				// for the specials, and the first special does not block.
				isKeeper = true;
			} // end of if

			// Clamp keeps a bad code on a real slot: with 9 run plays, code 12 becomes
			// runPlays[8].
			int runPlayToActivate = Mathf.Clamp (playToActivate_off, 0, runPlaysLength - 1);
			if (runPlays [runPlayToActivate] != null) {
				selectedPlay_off = runPlays [runPlayToActivate];
			} else {
				print ("no such run play");
			} // end of if else

		} else if (playToActivate_off < 200) {
			// this is a pass play
			int passPlayToActivate = Mathf.Clamp (playToActivate_off - 100, 0, passPlaysLength - 1);

			// Pass code 105 becomes passPlays[5]; codes past the end clamp to the last pass play.
			if (passPlays [passPlayToActivate] != null) {
				selectedPlay_off = passPlays [passPlayToActivate];
			} else {
				print ("no such pass play");
			} // end of if else
		} else if (playToActivate_off < 300) {
			// this is a kick play
			int kickPlayToActivate_off = Mathf.Clamp (playToActivate_off - 200, 0, kickPlaysLength - 1);

			// Kick code 201 becomes kickPlays[1].
			if (kickPlays [kickPlayToActivate_off] != null) {
				selectedPlay_off = kickPlays [kickPlayToActivate_off];
			} else {
				print ("no such kick play");
			} // end of if else
		} // end of if else

		if (playToActivate_def < 300) {
			// this is a defense play
			int defensePlayToActivate = Mathf.Clamp (playToActivate_def - 200, 0, defensePlaysLength - 1);

			// Defense code 206 becomes defensePlays[6]; codes below 300 always land here.
			if (defensePlays [defensePlayToActivate] != null) {
				selectedPlay_def = defensePlays [defensePlayToActivate];
			} else {
				print ("no such defense play");
			} // end of if else
		} else if (playToActivate_def < 400) {
			// this is a kick play
			int kickPlayToActivate_def = Mathf.Clamp (playToActivate_def - 300, 0, defenseKicksPlaysLength - 1);

			// Coverage code 302 becomes defenseKicksPlays[2].
			if (defenseKicksPlays [kickPlayToActivate_def] != null) {
				selectedPlay_def = defenseKicksPlays [kickPlayToActivate_def];
			} else {
				print ("no such defense kick play");
			} // end of if else
		} // end of if else

		selectedPlay_off.SetActive (true);
		if (selectedPlay_off != null) {
			setPlayPosition_offense ();
		} else {
			print ("no offense play to set");
		}
		selectedPlay_def.SetActive (true);
		if (selectedPlay_def != null) {
			setPlayPosition_defense ();
		} else {
			print ("no defense play to set");
		}

		// The offense play's playInfo decides this down's roles: receivers, blockers, kick type,
		// run direction, specials and drop-back.
		playInfo playInfoControlScript = selectedPlay_off.GetComponent<playInfo> (); 

		intendedReceivers = playInfoControlScript.intendedReceivers;
		preventGetOpen = playInfoControlScript.preventGetOpen;
		ineligibles = playInfoControlScript.ineligibles;
		mainBlockers = playInfoControlScript.mainBlockers;
		playerToShield = playInfoControlScript.playerToShield;
		isPassPlay = playInfoControlScript.isPassPlay;
		isRunLeft = playInfoControlScript.isRunLeft;
		isKick = playInfoControlScript.isKick;
		kickIndex = playInfoControlScript.kickIndex;
		isPitch = playInfoControlScript.isPitch;
		intendedSpecials = playInfoControlScript.intendedSpecials;
		useSpecial = playInfoControlScript.useSpecial;
		numSpecials = playInfoControlScript.numSpecials;
		useDropback = playInfoControlScript.useDropback;
		createRunGaps = playInfoControlScript.createRunGaps;
		// Field goal is kick type 2 and punt is kick type 1; both flags are mirrored to the
		// football so its flight logic matches the play.
		if (isKick && kickIndex == 2) {
			isFieldGoal = true;
		} else {
			isFieldGoal = false;
		} // end of if else
		fcScript.isFieldGoal = isFieldGoal;
		if (isKick && kickIndex == 1) {
			isPunt = true;
		} else {
			isPunt = false;
		}
		fcScript.isPunt = isPunt;

		// Waypoints must be loaded before the teams are set up, because each player's getWaypoints
		// reads these arrays.
		getWaypoints_offense (selectedPlay_off, isKick);
		getWaypoints_defense (selectedPlay_def);

		// The offense team is configured first, and the ball starts with slot 0 of the team that
		// has it.
		hasBall = null;
		if (isTeamAoffense) {
			// On offense the user always starts the down steering player 1.
			currentUserPlayer = 1;
			hasBall = playersA [0];
			setupTeamA ();
			setupTeamB ();
		} else {
			hasBall = playersB [0];
			setupTeamB ();
			setupTeamA ();
		} // end of if else
		mainCamScript.isUserOffense = isTeamAoffense;

		// The camera follows the three intended receivers of whichever team has the ball.
		if (isTeamAoffense) {
			mainCamScript.receivers [0] = playersA [intendedReceivers [0]].transform;
			mainCamScript.receivers [1] = playersA [intendedReceivers [1]].transform;
			mainCamScript.receivers [2] = playersA [intendedReceivers [2]].transform;
		} else {
			mainCamScript.receivers [0] = playersB [intendedReceivers [0]].transform;
			mainCamScript.receivers [1] = playersB [intendedReceivers [1]].transform;
			mainCamScript.receivers [2] = playersB [intendedReceivers [2]].transform;
		} // end of if else

		mainCamScript.playSelectSettings (isKick, kickIndex);
		mainCamScript.followZ_enabled = true;
		mainCamScript.kicked = false;

		// Every player, the ball and the scoreboard enter the pre-snap phase before routes are
		// drawn.
		setPlayPhase (0);

		// Routes are drawn except on kickoffs and field goals. Normally only the user's own side
		// is drawn, while both sides still get their last waypoint stretched toward farendzoneZ;
		// debug with show-routes draws both.
		if (!isKickoff) {
			if (!isKick || (isKick && kickIndex != 2)) {
				if (debugOn && showAllRoutes) {
					foreach (Transform child in selectedPlay_off.transform) {
						lineRouter lrscript = child.gameObject.GetComponent<lineRouter> ();
						if (lrscript != null) {
							lrscript.adjustFinalWP (farendzoneZ, isTeamAoffense);
							lrscript.renderRoutes ();
						} // end of if
					} // end of foreach
					foreach (Transform child in selectedPlay_def.transform) {
						lineRouterDefense lrdscript = child.gameObject.GetComponent<lineRouterDefense> ();
						if (lrdscript != null) {
							lrdscript.adjustFinalWP (farendzoneZ, isTeamAoffense);
							lrdscript.renderRoutes (debugOn);
						} // end of if
					} // end of foreach
				} else {
					// Clears AI route lines first so only the user's side stays visible.
					disableRoutes_ai ();
					if (isTeamAoffense) {
						foreach (Transform child in selectedPlay_off.transform) {
							lineRouter lrscript = child.gameObject.GetComponent<lineRouter> ();
							if (lrscript != null) {
								lrscript.adjustFinalWP (farendzoneZ, isTeamAoffense);
								lrscript.renderRoutes ();
							} // end of if
						} // end of foreach

						foreach (Transform child in selectedPlay_def.transform) {
							lineRouterDefense lrdscript = child.gameObject.GetComponent<lineRouterDefense> ();
							if (lrdscript != null) {
								lrdscript.adjustFinalWP (farendzoneZ, isTeamAoffense);
							} // end of if
						} // end of foreach
					} else {
						foreach (Transform child in selectedPlay_def.transform) {
							lineRouterDefense lrdscript = child.gameObject.GetComponent<lineRouterDefense> ();
							if (lrdscript != null) {
								lrdscript.adjustFinalWP (farendzoneZ, isTeamAoffense);
								lrdscript.renderRoutes (debugOn);
							} // end of if
						} // end of foreach

						foreach (Transform child in selectedPlay_off.transform) {
							lineRouter lrscript = child.gameObject.GetComponent<lineRouter> ();
							if (lrscript != null) {
								lrscript.adjustFinalWP (farendzoneZ, isTeamAoffense);
							} // end of if
						} // end of foreach
					} // end of if else
				} // end of debugingOn if else

			} // end of if
		} // end of if

		// Swaps which goal net is shown for the new possession.
		disableNet ();

		scrimmageLine gsl_script = scrimmageLine.gameObject.GetComponent<scrimmageLine> ();
		firstDownLine fsl_script = firstDownGoalLine.GetComponent<firstDownLine> ();
		fieldGoalLine flg_script = fieldGoalTarget.GetComponent<fieldGoalLine> ();
		// On kickoffs the field lines are hidden and the ball's collider is off until the kick,
		// and the kicker waits in special idle 11.
		if (isKickoff) {
			gsl_script.hideScrimmageLine ();
			fsl_script.hideFirstDownLine ();
			flg_script.hideFieldGoalLine ();

			ballColliderOff ();

			GameObject kickoffPlayer = playersA[0];
			if (!isTeamAoffense) {
				kickoffPlayer = playersB [0];
			} // end of if
			playerControl kickoffPlayerScript = kickoffPlayer.GetComponent<playerControl> ();
			kickoffPlayerScript.setSpecialIdle (11);
		} else {
			gsl_script.showScrimmageLine ();
			fsl_script.showFirstDownLine ();
			flg_script.showFieldGoalLine ();
		} // end of if else

		// Draws the AI's snap delay: 1 to 2.5 seconds in hurry-up, 3 to 5 otherwise, measured from
		// here by Update.
		hikeTimer = 0;
		if (hurryUpMode) {
			hike_tmr_thresh = Random.Range (1f, 2.5f);
		} else {
			hike_tmr_thresh = Random.Range (3f, 5f);
		} // end of if else


		// A kickoff after a kickoff penalty gets the penalty label instead of the kickoff label.
		if (isKickoff) {
			if (reKick) {
				scoreboardScript.penalty_label ();
			} else {
				scoreboardScript.ko_label ();
			} // end of if else
		} // end of if

		fcScript.sidelineCrossed = false;
		resetBoost ();

		// getAIplay may ask for a mirrored AI play. The flag is cleared before flipPlay_ai runs
		// activatePlay again, so the second pass does not flip back.
		if (need_ai_flip) {
			need_ai_flip = false;
			flipPlay_ai ();
		} // end of if

		endCrowdControl ();
	} // end of activatePlay


	/// <summary>
	/// Refills the boost to full and stops it draining.
	/// </summary>
	private void resetBoost () {
		boosting = false;
		boostTimer = 0;
		boostRemain = 1f;
		boostScript.setFill (1f);
	} // end of resetBoost


	/// <summary>
	/// Mirrors the user's side of the current play. On offense it re-centres the play, swaps
	/// receivers 1 and 3, toggles run direction and mirrors each route; on defense it mirrors the
	/// defensive routes. activatePlay then rebuilds the down from the changed play, and a second
	/// call flips it back.
	/// </summary>
	public void flipPlay () {
		if (isTeamAoffense) {
			selectedPlay_off.transform.position = new Vector3 (0f, selectedPlay_off.transform.position.y, 
				scrimmageLine.position.z - 0.5f);

			playInfo playInfoScript = selectedPlay_off.GetComponent<playInfo> ();
			playInfoScript.isRunLeft = !playInfoScript.isRunLeft;
			int rec1 = playInfoScript.intendedReceivers [0];
			int rec2 = playInfoScript.intendedReceivers [2];
			playInfoScript.intendedReceivers [0] = rec2;
			playInfoScript.intendedReceivers [2] = rec1;

			foreach (Transform child in selectedPlay_off.transform) {
				lineRouter lrscript = child.gameObject.GetComponent<lineRouter> ();
				if (lrscript != null) {
					lrscript.flipRoutes ();
				} // end of if
			} // end of foreach
		} else {
			selectedPlay_def.transform.position = new Vector3 (0f, selectedPlay_def.transform.position.y, 
				scrimmageLine.position.z);
			foreach (Transform child in selectedPlay_def.transform) {
				lineRouterDefense lrdscript = child.gameObject.GetComponent<lineRouterDefense> ();
				if (lrdscript != null) {
					lrdscript.flipRoutes ();
				} // end of if
			} // end of foreach
		} // end of if else
		activatePlay (currentUserPlayIndex);
	} // end of flipPlay


	/// <summary>
	/// Same mirroring as flipPlay but for the AI's side of the play, chosen by the opposite
	/// possession test; activatePlay reads the need_ai_flip request.
	/// </summary>
	public void flipPlay_ai () {
		if (!isTeamAoffense) {
			selectedPlay_off.transform.position = new Vector3 (0f, selectedPlay_off.transform.position.y, 
				scrimmageLine.position.z - 0.5f);

			playInfo playInfoScript = selectedPlay_off.GetComponent<playInfo> ();
			playInfoScript.isRunLeft = !playInfoScript.isRunLeft;
			int rec1 = playInfoScript.intendedReceivers [0];
			int rec2 = playInfoScript.intendedReceivers [2];
			playInfoScript.intendedReceivers [0] = rec2;
			playInfoScript.intendedReceivers [2] = rec1;

			foreach (Transform child in selectedPlay_off.transform) {
				lineRouter lrscript = child.gameObject.GetComponent<lineRouter> ();
				if (lrscript != null) {
					lrscript.flipRoutes ();
				} // end of if
			} // end of foreach
		} else {
			selectedPlay_def.transform.position = new Vector3 (0f, selectedPlay_def.transform.position.y, 
				scrimmageLine.position.z);
			foreach (Transform child in selectedPlay_def.transform) {
				lineRouterDefense lrdscript = child.gameObject.GetComponent<lineRouterDefense> ();
				if (lrdscript != null) {
					lrdscript.flipRoutes ();
				} // end of if
			} // end of foreach
		} // end of if else
		activatePlay (currentUserPlayIndex);
	} // end of flipPlay


	/// <summary>
	/// Places the ball, kinematic and detached, on the scrimmage line: teed 0.3 up and tilted for
	/// kickoffs at x 0, flat at the line's x otherwise. It then resets the camera for the play
	/// type.
	/// </summary>
	public void setBall () {
		ballColliderOn ();

		football.transform.parent = null;
		footballRbody.isKinematic = true;

		float ball_y = 0f;

		if (isKickoff) {
			ball_y = 0.3f;
			if (isTeamAoffense) {
				football.transform.eulerAngles = new Vector3 (66.9f, 0f, 0f);
			} else {
				football.transform.eulerAngles = new Vector3 (-66.9f, 0f, 0f);
			} // end of if else
			football.transform.position = new Vector3 (0f, ball_y, scrimmageLine.position.z);
		} else {
			football.transform.eulerAngles = Vector3.zero;
			football.transform.position = new Vector3 (scrimmageLine.position.x, ball_y, scrimmageLine.position.z);
		} // end of if else

		mainCamScript.playSelectSettings (isKick, kickIndex);

		// After a missed field goal the camera drops its kick setting once.
		if (missed_fg) {
			mainCamScript.isKick = false;
			missed_fg = false;
		} // end of if

		fcScript.resetDrag ();
		fcScript.sidelineCrossed = false;
	} // end of setBall


	/// <summary>
	/// Sets up an extra-point kick 35 yards from midfield toward the scoring team's goal: 35 ×
	/// 0.915 = 32.025, which is 15 yards short of the goal line at 45.75, negated for team B. The
	/// first-down line then clamps at the goal line.
	/// </summary>
	public void setup_xtraKick () {
		xtraKick = true;
		gameMenuScript.xtraKick = true;
		float xtra_z = 35 * mPerYd;
		if (!isTeamAoffense) {
			xtra_z = -xtra_z;
		} // end of if
		setScrimmageLine (xtra_z, football.transform.position.x);
		setFirstDownLine ();
		ballColliderOn ();

		football.transform.parent = null;
		footballRbody.isKinematic = true;
		float ball_y = 0f;

		football.transform.eulerAngles = Vector3.zero;
		football.transform.position = new Vector3 (scrimmageLine.position.x, ball_y, scrimmageLine.position.z);

		mainCamScript.playSelectSettings (isKick, kickIndex);
		fcScript.resetDrag ();
		fcScript.sidelineCrossed = false;

		scoreboardScript.xtraPt_label ();
	} // end of setup_xtra


	/// <summary>
	/// Sets up a two-point try 48 yards from midfield: 48 × 0.915 = 43.92, which is 2 yards short
	/// of the goal line at 45.75, negated for team B.
	/// </summary>
	public void setup_2ptConv () {
		twoPtConv = true;
		float pc_z = 48 * mPerYd;
		if (!isTeamAoffense) {
			pc_z = -pc_z;
		} // end of if
		setScrimmageLine (pc_z, football.transform.position.x);
		setFirstDownLine ();
		ballColliderOn ();

		football.transform.parent = null;
		footballRbody.isKinematic = true;
		float ball_y = 0f;

		football.transform.eulerAngles = Vector3.zero;
		football.transform.position = new Vector3 (scrimmageLine.position.x, ball_y, scrimmageLine.position.z);

		mainCamScript.playSelectSettings (isKick, kickIndex);
		fcScript.resetDrag ();
		fcScript.sidelineCrossed = false;

		scoreboardScript.twoPtConv_label ();
	} // end of setup_2ptConv


	/// <summary>
	/// Called when the ball leaves a player's hands. It records flight data and resets both teams
	/// for a loose ball, with fieldBounce meaning a pass hit the ground, deflected a tipped ball,
	/// qbPass a thrown pass and isPhysX a ball under physics.
	/// </summary>
	public void ballUpForGrabs (Vector3 fromPos, Vector3 landingPosition, float timeInAir, bool qbPass,
	bool fieldBounce, bool deflected, bool isPhysX) {
		// A kinematic ball is still placed or held, so the call does nothing until the body is
		// under physics.
		if (!footballRbody.isKinematic) {
			// A pass that hits the ground, when it is not a fumble, ends the play as incomplete;
			// on a two-point try it is a failed conversion, which also releases any quarter change
			// held for it.
			if (fieldBounce && !fumbledBall) {
				if (twoPtConv) {
					pauseClockEvent = false;
					if (debugOn) {
						whistle ("Debug: Incomplete Pass, missed 2 pt", true, false, 0, scrimmageLine.position.x, false, 
							false, false, false, false, false);
					} else {
						whistle ("Missed 2 pt conversion", true, false, 0, scrimmageLine.position.x, false, false, 
							false, false, false, false);
					} // end of if else
				} else {
					if (debugOn) {
						whistle ("Debug: Incomplete Pass", true, false, 0, scrimmageLine.position.x, false, false, 
							false, false, false, false);
					} else {
						whistle (string.Empty, true, false, 0, scrimmageLine.position.x, false, false, false, 
							false, false, false);
					} // end of if else
				} // end of if else
			} // end of if

			// Flight data is stored after the whistle check so the landing marker and timer still
			// update.
			ballThrownPos = fromPos;
			hasBall = null;
			ballTimer = timeInAir;

			ballLandPos = landingPosition;
			ballLandingPos.position = ballLandPos;
			ballForGrabs = true;

			// reset football drag if not fieldBounce
			if (!fieldBounce) {
				// A ball in flight has its drag reset; a bounced ball keeps its current drag.
				fcScript.resetDrag ();
			} // end of if

			// Every player of both teams stops blocking and holding and starts checking whether it
			// can reach the ball.
			foreach (GameObject player in playersA) {
				if (player != null) {
					playerControl playerControlScript = player.GetComponent<playerControl> ();
					playerControlScript.reactionTimer = 0;
					playerControlScript.runThreshold = 0.6f;
					playerControlScript.iHaveBall = false;
					playerControlScript.isBlocker = false;
					playerControlScript.resetAnimLayer (2);
					playerControlScript.throwingTo = false;
					playerControlScript.isKick = isKick;
					playerControlScript.kickIndex = kickIndex;
					playerControlScript.teamA_touched = teamA_touched;
					playerControlScript.teamB_touched = teamB_touched;

					// A tipped ball gives each player a new reaction time, random 0 to 0.6 seconds
					// after a bounce or a fixed 0.45 in the air, and drops any assigned receiver.
					if (deflected) {
						if (fieldBounce) {
							playerControlScript.reactionTime = Random.Range (0f, 0.6f);
						} else {
							playerControlScript.reactionTime = 0.45f;
						} // end of if else reaction time

						playerControlScript.canReachBall = false;
						playerControlScript.imTheRec = false;
					} // end of deflected if

					if (fumbledBall) {
						playerControlScript.imTheRec = false;
					} // end of if

					// A thrown pass keeps its intended receiver; anything else becomes a loose
					// ball and clears player labels.
					if (qbPass) {
						playerControlScript.isApass = true;
						fcScript.isApass = true;
					} else {
						playerControlScript.isApass = false;
						playerControlScript.looseBall = true;
					} // end of if else

					playerControlScript.checkReachBall = true;
					if (!qbPass) {
						playerControlScript.myLabelScript.SetText (string.Empty);
					} // end of if
					playerControlScript.ballAwayNow ();

					if (isPhysX) {
						playerControlScript.isBallTarget = true;
					} // end of if

					// On punts and kickoffs the kicking team gets a coverage speed boost; field
					// goals do not.
					if (isTeamAoffense && isKick) {
						if (kickIndex == 1 || kickIndex == 3) {
							playerControlScript.setSpeedBoost_kick ();
						} // end of index if
					} // end of is kick if
				} // end of null if
			} // end of foreach
			foreach (GameObject player in playersB) {
				if (player != null) {
					playerControl playerControlScript = player.GetComponent<playerControl> ();
					playerControlScript.reactionTimer = 0;
					playerControlScript.runThreshold = 0.6f;
					playerControlScript.iHaveBall = false;
					playerControlScript.isBlocker = false;
					playerControlScript.resetAnimLayer (2);
					playerControlScript.throwingTo = false;
					playerControlScript.isKick = isKick;
					playerControlScript.kickIndex = kickIndex;
					playerControlScript.teamA_touched = teamA_touched;
					playerControlScript.teamB_touched = teamB_touched;

					if (deflected) {
						if (fieldBounce) {
							playerControlScript.reactionTime = Random.Range (0f, 0.6f);
						} else {
							playerControlScript.reactionTime = 0.45f;
						} // end of if else reaction time

						playerControlScript.canReachBall = false;
						playerControlScript.imTheRec = false;
					} // end of deflected if

					if (fumbledBall) {
						playerControlScript.imTheRec = false;
					} // end of if

					if (qbPass) {
						playerControlScript.isApass = true;
					} else {
						playerControlScript.isApass = false;
						playerControlScript.looseBall = true;
					} // end of if else

					playerControlScript.checkReachBall = true;
					if (!qbPass) {
						playerControlScript.myLabelScript.SetText (string.Empty);
					} // end of if
					playerControlScript.ballAwayNow ();

					if (isPhysX) {
						playerControlScript.isBallTarget = true;
					} // end of if

					if (!isTeamAoffense && isKick) {
						if (kickIndex == 1 || kickIndex == 3) {
							playerControlScript.setSpeedBoost_kick ();
						} // end of index if
					} // end of is kick if
				} // end of null if
			} // end of foreach
		} // end of rigidBody kinematics if
	} // end of ballUnderway


	/// <summary>
	/// Ends the loose-ball state on every player: no one is chasing or targeting the ball, and
	/// labels are cleared during live play.
	/// </summary>
	public void ballNotUpForGrabs() {
		ballForGrabs = false;
		fumbledBall = false;
		foreach (GameObject player in playersA) {
			if (player != null) {
				playerControl playerControlScript = player.GetComponent<playerControl> ();
				playerControlScript.ballUpForGrabs = false;
				playerControlScript.canReachBall = false;
				playerControlScript.checkReachBall = false;
				if (playPhase == 1) {
					playerControlScript.myLabelScript.SetText (string.Empty);
				} // end of if
				playerControlScript.isBallTarget = false;
				playerControlScript.looseBall = false;
				playerControlScript.hadContact = false;
				playerControlScript.crouch = false;
			} // end of if
		} // end of foreach

		foreach (GameObject player in playersB) {
			if (player != null) {
				playerControl playerControlScript = player.GetComponent<playerControl> ();
				playerControlScript.ballUpForGrabs = false;
				playerControlScript.canReachBall = false;
				playerControlScript.checkReachBall = false;
				if (playPhase == 1) {
					playerControlScript.myLabelScript.SetText (string.Empty);
				} // end of if
				playerControlScript.isBallTarget = false;
				playerControlScript.looseBall = false;
				playerControlScript.hadContact = false;
				playerControlScript.crouch = false;
			} // end of if
		} // end of foreach
	} // end of ballNotUpForGrabs


	public void clearPlayerLabels () {
		foreach (GameObject player in playersA) {
			if (player != null) {
				playerControl playerControlScript = player.GetComponent<playerControl> ();
				playerControlScript.myLabelScript.SetText (string.Empty);
			} // end of if
		} // end of foreach

		foreach (GameObject player in playersB) {
			if (player != null) {
				playerControl playerControlScript = player.GetComponent<playerControl> ();
				playerControlScript.myLabelScript.SetText (string.Empty);
			} // end of if
		} // end of foreach
	} // end of clearPlayerLabels


	public void disableLabels() {
		foreach (GameObject player in playersA) {
			if (player != null) {
				playerControl playerControlScript = player.GetComponent<playerControl> ();
				playerControlScript.myLabelScript.SetText (string.Empty);
			} // end of if
		} // end of foreach

		foreach (GameObject player in playersB) {
			if (player != null) {
				playerControl playerControlScript = player.GetComponent<playerControl> ();
				playerControlScript.myLabelScript.SetText (string.Empty);
			} // end of if
		} // end of foreach
	} // end of disableLabels


	/// <summary>
	/// Hands the joystick to team A's selected player and shows the controls. Before the snap on a
	/// user kick it opens the kicker's meters, and the button images follow the situation: kick,
	/// pass or run on offense, defense otherwise.
	/// </summary>
	public void activateJoystick() {
		foreach (GameObject player in playersA) {
			if (player != null) {
				playerControl playerControlScript = player.GetComponent<playerControl> ();
				if (currentUserPlayer == playerControlScript.playerIndex) {
					playerControlScript.isJoystickControl = true;
					if (!isTeamAoffense) {
						playerControlScript.forceStop = false;
					} // end of if
				} // end of if

				// The kick meter starts fresh unless this call is the resume from a pause.
				if (isKick && playPhase == 0 && isTeamAoffense) {
					if (playerControlScript.playerIndex == 1) {
						playerControlScript.activateKickMeters ();
						if (!paused) {
							playerControlScript.resetKickMeter ();
						} // end of if
					} // end of if
				} // end of is kick if
				playerControlScript.joystickEnabled = true;
			} // end of if
		} // end of foreach

		if (joystick != null) {
			joystick.SetActive (true);
			joystickFSM.Fsm.Event ("showAll");
			boostObject.SetActive (true);

			if (isTeamAoffense) {
				joystickFSM.Fsm.Event(enableButt3);
				// The joystick is also activated after plays end, so the offense images are only
				// chosen before the snap.
				if (playPhase == 0) { // since active joystick is also on play ending or sim button press
					if (isKick) {
						joystickFSM.Fsm.Event (kickImages);
						joystickFSM.Fsm.Event(disableButt3);
					} else { // non kick play
						if (isPassPlay) {
							joystickFSM.Fsm.Event (receiverImages);
						} else {
							joystickFSM.Fsm.Event (rushingImages);
						} // end of is pass if/else
					} // end of is kick if/else
				} // end of if
			} else {
				joystickFSM.Fsm.Event(disableButt3);
				joystickFSM.Fsm.Event (defenseImages);
			} // end of if else
		} // end of null if
	} // end of activateJoystick


	/// <summary>
	/// Removes joystick control from team A, remembering which player had it so activateJoystick
	/// gives it back to the same player, and hides the controls.
	/// </summary>
	public void deactivateJoystick() {
		foreach (GameObject player in playersA) {
			if (player != null) {
				playerControl playerControlScript = player.GetComponent<playerControl> ();
				if (playerControlScript.isJoystickControl) {
					currentUserPlayer = playerControlScript.playerIndex;
				} // end of if
				playerControlScript.isJoystickControl = false;
				playerControlScript.joystickEnabled = false;
			} // end of if
		} // end of foreach

		if (joystick != null) {
			joystickFSM.Fsm.Event ("hideAll");
			boostObject.SetActive (false);
		} // end of null if
	} // end of deactivateJoystick


	/// <summary>
	/// Prepares the offense just before play. Half the time on non-kick plays the audible chatter
	/// starts, quieter in training. When the user has the ball, two AI players may take distinct
	/// special idle poses.
	/// </summary>
	public void initializeOffense () {
		if (isTeamAoffense) {
			playerControl playerControlScript = playersA [0].GetComponent<playerControl> ();
			playerControlScript.isJoystickControl = true;
		} // end of if

		setPlayPhase (0);
		if (!isKick && Random.Range (0f, 1f) > 0.5f) {
			if (!isTraining) {
				myFSM.FsmVariables.GetFsmFloat (maxVol).Value = 0.5f;
				myFSM.Fsm.Event (audiblesOn);
			} else {
				myFSM.FsmVariables.GetFsmFloat (maxVol).Value = 0.3f;
				myFSM.Fsm.Event (audiblesOn);
			} // end of is training if else
		} // end of if

		mainCamScript.gamePlaySettings (isKick, kickIndex);

		// Idle ids are 0 to 11 and must differ: if both draw the same value the receiver's id
		// moves down one, wrapping 0 to 11. Both 0 gives the receiver 11.
		int bigOL_Special = Random.Range (0, 12);
		int receiverSpecial = Random.Range (0, 12);
		if (receiverSpecial == bigOL_Special) {
			receiverSpecial = bigOL_Special - 1;
			if (receiverSpecial < 0) {
				receiverSpecial = 11;
			} // end of if
		} // end of if

		if (isTeamAoffense) {
			// Each AI idle has a 90% chance, and the passer's idle is skipped on field goals.
			if (Random.Range (0f, 1f) > 0.1f) {
				playerControl playerControlScript = playersB [8].GetComponent<playerControl> ();
				playerControlScript.setSpecialIdle (bigOL_Special);
			} // end of if
			if (!isKick || (isKick && kickIndex != 2)) {
				if (Random.Range (0f, 1f) > 0.1f) {
					playerControl playerControlScript = playersB [0].GetComponent<playerControl> ();
					playerControlScript.setSpecialIdle (receiverSpecial);
				} // end of if
			} // end of or
		} // end of if
	} // end of initializeOffence


	/// <summary>
	/// Sets the shared phase on every player, the ball and the scoreboard. Entering live play
	/// releases idle poses and stops breath effects; any other phase starts the cold breath again.
	/// </summary>
	void setPlayPhase (int phase) {
		playPhase = phase;
		foreach (GameObject player in playersA) {
			if (player != null) {
				playerControl playerControlScript = player.GetComponent<playerControl> ();
				playerControlScript.playPhase = phase;
				if (playPhase == 1) {
					playerControlScript.releaseSpecialIdle ();
					playerControlScript.softStopBreath = true;

					if (isDefenseTraining) {
						playerControlScript.myLabelScript.text = string.Empty;
					}
				} else {
					playerControlScript.startColdBreath ();
				}
			} // end of if
		} // end of foreach

		foreach (GameObject player in playersB) {
			if (player != null) {
				playerControl playerControlScript = player.GetComponent<playerControl> ();
				playerControlScript.playPhase = phase;
				if (playPhase == 1) {
					playerControlScript.releaseSpecialIdle ();
					playerControlScript.softStopBreath = true;
				} else {
					playerControlScript.startColdBreath ();
				}
			} // end of if
		} // end of foreach

		fcScript.playPhase = phase;

		scoreboardScript.playPhase = phase;
	} // end of setPhase


	/// <summary>
	/// At the snap every player hides its route line and picks its target. On kickoffs everyone
	/// stays frozen until signalKickoff.
	/// </summary>
	void getTargets () {
		foreach (GameObject player in playersA) {
			if (player != null) {
				playerControl playerControlScript = player.GetComponent<playerControl> ();
				playerControlScript.disableRouteLines ();
				playerControlScript.getTarget ();
				playerControlScript.getSlowDownFactor ();

				if (isKickoff) {
					playerControlScript.forceStop = true;
				}
			} // end of if
		} // end of foreach

		foreach (GameObject player in playersB) {
			if (player != null) {
				playerControl playerControlScript = player.GetComponent<playerControl> ();
				playerControlScript.disableRouteLines ();
				playerControlScript.getTarget ();
				playerControlScript.getSlowDownFactor ();

				if (isKickoff) {
					playerControlScript.forceStop = true;
				}
			} // end of if
		} // end of foreach

		// The keeper play's linesOnly route is hidden too.
		if (isKeeper) {
			playInfo playInfoScript = selectedPlay_off.GetComponent<playInfo> ();
			lineRouter keeperLine = playInfoScript.linesOnly.GetComponent<lineRouter> ();
			keeperLine.disableRenderLines ();
		} // end of if
	} // end of getTargets


	private void disableRoutes_ai () {
		foreach (GameObject player in playersB) {
			if (player != null) {
				playerControl playerControlScript = player.GetComponent<playerControl> ();
				playerControlScript.disableRouteLines ();
			} // end of if
		} // end of foreach
	} // end of disableRoutes


	private void disableRoutes_teamA () {
		foreach (GameObject player in playersA) {
			if (player != null) {
				playerControl playerControlScript = player.GetComponent<playerControl> ();
				playerControlScript.disableRouteLines ();
			} // end of if
		} // end of foreach
	} // end of disableRoutes


	public void disableRoutes_both() {
		disableRoutes_ai ();
		disableRoutes_teamA ();
	} // end of routes both


	/// <summary>
	/// Snaps the ball: clears loose-ball state, moves to live play, hands the ball to the passer on
	/// non-kick plays, sets the camera and menus, starts the game clock, stops the play clock and
	/// clears points for the new play.
	/// </summary>
	public void hikeBall () {
		ballNotUpForGrabs ();
		myFSM.Fsm.Event (audiblesOff);
		setPlayPhase (1);

		if (isKick) {
			// On punts and field goals the camera stops following the ball's z.
			if (kickIndex == 1 || kickIndex == 2) {
				mainCamScript.followZ_enabled = false;
			} // end of punt if
		} else {
			GameObject qb;
			if (isTeamAoffense) {
				qb = playersA [0];
			} else {
				qb = playersB [0];
			} // end of if else

			playerControl qbControlScript = qb.GetComponent<playerControl> ();
			qbControlScript.parentBall ();

			qbControlScript.pullbackQB ();
			qbControlScript.forceStop = false;

			// On user pass plays a focus marker shows on the passer.
			if (isPassPlay) {
				if (isTeamAoffense) {
					playerFocusEnable (0);
				}
			} // end of pass if
		} // end of if else
		getTargets ();

		if (isPassPlay) {
			mainCamScript.isPass = true;
		} else {
			mainCamScript.isRun = true;
		} // end of if
		mainCamScript.smoothTimeCam = 0.8f;
		gameMenuScript.disableZoomButt ();
		gameMenuScript.hideScoreboard ();

		audioControlScript.fadeCheer2 (1, 0.5f);
		// The game clock does not run on extra points and two-point tries.
		if (!xtraKick && !twoPtConv) {
			scoreboardScript.startClock ();
		} // end of if
		disablePlayClocks ();

		// Starts the 30-second count that lets the user force a whistle.
		whistleCheck = true;
		forceWhistleTimer = 0;

		scoreboardScript.allowTimeout = false;

		resetPoints ();

		postWhistleTimer = 0;

		// init training stuff
		if (isTraining) {
			// Training results are cleared at the snap so whistle reports only this play's touches
			// and tackles.
			userTouchedBall = false;
			userMadeTackle = false;
			userTackledRec = false;
			trainingManagerScript.userTouchedBall = false;
			trainingManagerScript.userMadeTackle = false;
			trainingManagerScript.userTackledRec = false;
			trainingManagerScript.hideOnFieldStuff ();
		} //end of is training if
	} // end of hikeBall


	/// <summary>
	/// Ends a play and applies its result. progressPos is the new spot's z and ballXpos its x; the
	/// flags mark incomplete, first down, touchdown, repeat down, out of bounds, penalty, made
	/// field goal and change of possession. It updates statistics and scores, decides the new line
	/// and down, handles kickoffs, punts, field goals, safeties and touchbacks, resets players and
	/// the menu, changes quarters or ends the game, and saves.
	/// </summary>
	public void whistle(string playCall, bool incomplete, bool firstDown, float progressPos, float ballXpos, bool isTD,
	bool repeatDown, bool steppedOut, bool isPenalty, bool isFG, bool switchOffense) {
		print (playCall);
		// Decides whether the scrimmage line moves on this whistle.
		bool preventLineMove = false;
		// preventDown only decides whether yards gained are computed or set to 0, and playClock_on
		// is passed to displayCall to show gain or loss.
		bool preventDown = false;
		bool playClock_on = true;
		bool preventEOQ = false;
		// The down is captured before anything changes so the third-down statistics count the down
		// just played.
		int lastDown = downIndex;
		bool f_gotKickRet = false;
		bool f_gotPuntRet = false;
		bool gameEnd = false;
		// Taken before any possession change so learning credits the team that ran this play.
		bool aiWasOffense = !isTeamAoffense;

		if (isPenalty && isTeamAoffense) {
			resetPoints ();
		} // end of if

		// A third-down play counts as an attempt, and as a conversion when the caller reports a
		// first down.
		if (lastDown == 3) {
			if (isTeamAoffense) {
				down3_att_A += 1;
				if (firstDown) {
					down3_conv_A += 1;
				} // end of first if
			} else {
				down3_att_B += 1;
				if (firstDown) {
					down3_conv_B += 1;
				} // end of first if
			} // end of if else
		} // end of last if

		if (twoPtConv) {
			if (isTeamAoffense) {
				two_pt_att_A += 1;
			} else {
				two_pt_att_B += 1;
			} // end of if else
		} // end of is 2pt if

		if (isFieldGoal && !xtraKick) {
			if (isTeamAoffense) {
				fg_att_A += 1;
			} else {
				fg_att_B += 1;
			} // end of if else
		} // end of is fg if

		if (xtraKick) {
			if (isTeamAoffense) {
				xtra_att_A += 1;
			} else {
				xtra_att_B += 1;
			} // end of if else
		} // end of is xtra if

		// A quarter end or warning that arrives during live play does not cancel the play's
		// result.
		if (endOfQuarter || oneMinWarn) {
			if (playPhase == 1) {
				preventEOQ = true;
			}
		}

		// Incomplete passes, forced first downs, conversions, timeouts and dead-ball quarter
		// events show no yardage and gain no yards.
		if (incomplete || forceFirstDown || twoPtConv || xtraKick || 
			((endOfQuarter || oneMinWarn) && (!preventEOQ)) || isTimeout) {
			playClock_on = false;
			preventDown = true;
		}

		// Timeouts and quarter events called outside live play leave the ball where it is.
		if (isTimeout || ((endOfQuarter || oneMinWarn) && (!preventEOQ))) {
			preventLineMove = true;
		} // end of if

		// The down advances unless it repeats or is a first down; a first down resets it to 1
		// further down.
		if (!repeatDown && !firstDown && !forceFirstDown) {
			downIndex += 1;
		} // end of if

		// The team with the ball scores 6 for a touchdown, 2 for a good two-point try, 1 for an
		// extra point and 3 for a field goal; a safety gives 2 to the other team.
		if (isTeamAoffense) {
			if (isTD) {
				teamA_score += 6;
			} else if (twoPtConv) {
				if (scoredTwo) {
					teamA_score += 2;
					two_pt_made_A += 1;
				} // end of if
			} else if (isFG) {
				if (xtraKick) {
					teamA_score += 1;
					xtra_made_A += 1;
				} else {
					teamA_score += 3;
					fg_made_A += 1;
				} // end of if else
			} else if (isSafety) {
				teamB_score += 2;
			} // end of if else
		} else {
			if (isTD) {
				teamB_score += 6;
			} else if (twoPtConv) {
				if (scoredTwo) {
					teamB_score += 2;
					two_pt_made_B += 1;
				} // end of if
			} else if (isFG) {
				if (xtraKick) {
					teamB_score += 1;
					xtra_made_B += 1;
				} else {
					teamB_score += 3;
					fg_made_B += 1;
				} // end of if else
			} else if (isSafety) {
				teamA_score += 2;
			} // end of if else
		} // end of if else

		// Change of possession: the new offense starts first and 10 with no yards shown.
		if (switchOffense) {
			isTeamAoffense = !isTeamAoffense;
			forceFirstDown = true;
			downIndex = 1;
			preventDown = true;
			playClock_on = false;
		} // end of if

		// A legal kickoff ends kickoff mode and gives the receiver a first down with return yards
		// counted. A kickoff penalty re-kicks from 10 yards back: a team A kickoff at -13.725
		// moves to -22.875.
		if (isKickoff) {
			if (!isPenalty) {
				isKickoff = false;
				reKick = false;
				gameMenuScript.isKickoff = isKickoff;
				fcScript.isKickoff = isKickoff;
				firstDown = true;
				f_gotKickRet = true;
				playClock_on = false;
			} else {
				reKick = true;
				float ko_prog_z = scrimmageLine.position.z;
				if (isTeamAoffense) {
					ko_prog_z -= (10 * mPerYd);
				} else {
					ko_prog_z += (10 * mPerYd);
				} // end of if else
				progressPos = ko_prog_z;
				ballXpos = 0f;
			} // end of if else
		} else if (isPunt) {
			if (!isPenalty && !repeatDown) {
				downIndex = 1;
				forceFirstDown = true;
				if (hasBall != null) {
					f_gotPuntRet = true;
				}
				playClock_on = false;
			} // end of if
		} else if (isFieldGoal && !repeatDown && !isPenalty) {
			downIndex = 1;
			forceFirstDown = true;
			preventDown = true;
			playClock_on = false;
			// A missed field goal gives the defense the ball at its own 25 (25 yards from midfield
			// in its own half, mirrored for team B). When the kick came from nearer midfield than
			// that, the line is left where it was.
			if (!isFG && !isPenalty) {
				float fg_pos = -25 * mPerYd;
				if (Mathf.Abs (scrimmageLine.position.z) < (Mathf.Abs (fg_pos))) {
					preventLineMove = true;
				} // end of if
				if (!isTeamAoffense) {
					fg_pos = -fg_pos;
				} // end of if
				progressPos = fg_pos;
			} // end of if
		} // end of if else

		// A safety resets downs; the free kick is set up further down.
		if (isSafety) {
			downIndex = 1;
			forceFirstDown = true;
			preventDown = true;
			playClock_on = false;
		} // end of if

		// A touchback places the ball 25 yards from midfield on the receiving side: -25 × 0.915 =
		// -22.875 for team A, positive for team B.
		if (isTouchback) {
			progressPos = -25 * mPerYd;
			if (!isTeamAoffense) {
				progressPos = -progressPos;
			} // end of if
			downIndex = 1;
			forceFirstDown = true;
			preventDown = true;
			playClock_on = false;
		} // end of if

		// Cleared here because the attempt has been counted and moved; the ball script is told
		// too.
		isFieldGoal = false;
		fcScript.isFieldGoal = isFieldGoal;

		gameMenuScript.isUserOffense = isTeamAoffense;
		scoreboardScript.isTeamAoffense = isTeamAoffense;
		scoreboardScript.countSecs = 0;

		// A first down is also earned when the spot passes the first-down line in the offense's
		// direction. For team A with the line at 9.15, a spot at 9.5 earns it.
		if (!firstDown && !incomplete) {
			if (isTeamAoffense) {
				if (progressPos > firstDownGoalLine.position.z) {
					firstDown = true;
				} // end of if
			} else {
				if (progressPos < firstDownGoalLine.position.z) {
					firstDown = true;
				} // end of if
			} // end of if else
		} // end of if

		if (firstDown) {
			downIndex = 1;
		} // end of if

		// A failed fourth down gives the ball to the other team at the spot, first and 10.
		if (downIndex == 5) {
			isTeamAoffense = !isTeamAoffense;
			forceFirstDown = true;
			downIndex = 1;
			preventDown = true;
			playClock_on = false;
		} // end of if

		// Yards gained are measured from the old line to the new spot in the offense's direction,
		// or 0 when held.
		if (!preventDown) {
			calcYardsGained (scrimmageLine.position.z, progressPos);
		} else {
			yardsGained = 0;
		} // end of if else

		// track plays
		if (!ignoreTracking && !isKick && !twoPtConv && !isTimeout) {
			// Kicks, conversions, timeouts and kick turnovers are not recorded, so the AI learns
			// only from normal scrimmage plays.
			playTracking (aiWasOffense); //was_offense
		} // end of

		// The next snap always sits between the hash marks.
		ballXpos = Mathf.Clamp (ballXpos, -hashmarkX, hashmarkX);

		// After any score the ball goes 15 yards from midfield on the team that just had it: -15 ×
		// 0.915 = -13.725 for team A. A safety sets up a punt-style free kick; other scores set up
		// a kickoff at x 0.
		if (isTD || isFG || isSafety || xtraKick || twoPtConv) {
			progressPos = -15 * mPerYd;
			if (!isTeamAoffense) {
				progressPos = -progressPos;
			} // end of if

			if (isSafety) {
				isPunt = true;
				gameMenuScript.isPunt = isPunt;
				fcScript.isPunt = isPunt;
			} else if (xtraKick || isFG || twoPtConv) {
				ballXpos = 0;
				float ko_pos = -15 * mPerYd;
				if (!isTeamAoffense) {
					ko_pos = -ko_pos;
				} // end of if
				progressPos = ko_pos;
				isKickoff = true;
				disablePlayClocks ();

				gameMenuScript.isKickoff = isKickoff;
				fcScript.isKickoff = isKickoff;
			} // end of if else

			// The stored marker lets a resumed game start with the kickoff instead of a scrimmage
			// down.
			PlayerPrefs.SetInt ("forceKickoff", 12345);
		} else {
			PlayerPrefs.SetInt ("forceKickoff", 0);
		} // end of if else

		ballNotUpForGrabs ();
		hasBall = null;

		// The line moves on completed plays and on two-point tries, unless held; kickoffs always
		// set it so a re-kick or new kickoff starts at its spot.
		if ((!incomplete || twoPtConv) && !preventLineMove) {
			setScrimmageLine (progressPos, ballXpos);
		} else if (isKickoff) {
			setScrimmageLine (progressPos, ballXpos);
		} // end of if

		if (firstDown || forceFirstDown) {
			setFirstDownLine ();
		} // end of if
		// The field goal line depends on who has the ball now, so it is reset after every whistle.
		setFieldGoalLine ();

		// Return yards are the straight distance from the catch to the new line in yards: 18.3
		// units / 0.915 = 20 yards.
		if (f_gotKickRet) {
			int ko_ret_yds = Mathf.RoundToInt (Vector3.Distance (kickReturnPos, scrimmageLine.position) / mPerYd);
			if (isTeamAoffense) {
				ko_ret_yds_A += ko_ret_yds;
			} else {
				ko_ret_yds_B += ko_ret_yds;
			} // end of if else
		} else if (f_gotPuntRet) {
			int punt_ret_yds = Mathf.RoundToInt (Vector3.Distance (kickReturnPos, scrimmageLine.position) / mPerYd);
			if (isTeamAoffense) {
				punt_ret_yds_A += punt_ret_yds;
			} else {
				punt_ret_yds_B += punt_ret_yds;
			} // end of if else
		} // end of

		// Possession has already changed, so the punt yards go to the team now without the ball.
		if (calcPuntYds) {
			int punt_yds = Mathf.RoundToInt (Vector3.Distance (kickScrimPos, scrimmageLine.position) / mPerYd);
			if (isTeamAoffense) {
				punt_yds_B += punt_yds;
			} else {
				punt_yds_A += punt_yds;
			} // end of if else
		} // end of if

		// Players get a foot slowdown unless the play was already dead.
		bool needFootSlowdown = true;
		if (playPhase == 2) {
			needFootSlowdown = false;
		} // end of if

		// Every player drops focus and control, plays the dead-ball reaction and clears its label.
		foreach (GameObject player in playersA) {
			if (player != null) {
				playerControl playerControlScript = player.GetComponent<playerControl> ();
				playerControlScript.myFocusParticle.SetActive (false);
				playerControlScript.isJoystickControl = false;
				playerControlScript.playisDead (needFootSlowdown);
				playerControlScript.myLabelScript.SetText (string.Empty);
			} // end of if
		} // end of foreach
		foreach (GameObject player in playersB) {
			if (player != null) {
				playerControl playerControlScript = player.GetComponent<playerControl> ();
				playerControlScript.myFocusParticle.SetActive (false);
				playerControlScript.isJoystickControl = false;
				playerControlScript.playisDead (needFootSlowdown);
				playerControlScript.myLabelScript.SetText (string.Empty);
			} // end of if
		} // end of foreach
		setPlayPhase (2);

		mainCamScript.smoothTimeCam = 0.8f;
		audioControlScript.whistleAudio ();

		// After a touchdown the user chooses the try from the extra-points menu; for the AI the
		// playbook button opens and getAIplay makes the choice.
		if (isTD && !twoPtConv) {
			choosingXtraPts = true;
			if (isTeamAoffense) {
				gameMenuScript.bringXtraPtsIn ();
			} else {
				gameMenuScript.enablePlaybookButton ();
			} // end of if else
			gameMenuScript.showScoreboard ();
		} else {
			if (!paused) {
				gameMenuScript.enablePlaybookButton ();
			}
		} // end of if else

		if (isTD && !twoPtConv) {
			doTouchDown ();
		} else if (isFG && !xtraKick) {
			doFieldGoal ();
		} else if (isSafety) {
			doSafety ();
		} else if (firstDown) {
			doFirstdown ();
		} // end of if else

		// Recomputed from the final line positions, so it reflects any first down or turnover
		// above.
		calcYardsToGo (scrimmageLine.position.z, firstDownGoalLine.position.z);

		// Clamped after all checks so a turnover on downs never shows 5.
		downIndex = Mathf.Clamp (downIndex, 1, 4);

		if (isTD && !twoPtConv) {
			scoreboardScript.td_label ();
		} else if (isFG && !xtraKick) {
			scoreboardScript.fg_label ();
		} else if (isSafety) {
			scoreboardScript.safety_label ();
		} else if (twoPtConv) {
			scoreboardScript.twoPtConv_label ();
		} else if (xtraKick) {
			scoreboardScript.xtraPt_label ();
		} else {
			// When the first-down line is within 0.25 of a goal line the label shows goal to go.
			if ((endZoneZ - Mathf.Abs (firstDownGoalLine.position.z)) <= 0.25f) {
				scoreboardScript.setDownYardsLabel (downIndex, Mathf.RoundToInt (yardsToGo), true);
			} else {
				scoreboardScript.setDownYardsLabel (downIndex, Mathf.RoundToInt (yardsToGo), false);
			} // end of if else
		} // end of if else

		// Goal-line stance is measured toward the +z end, which team A attacks. It is set when the
		// line is within 10 yards (9.15) of that goal, and the AI then picks goal-line defenses
		// and skips recording.
		if ((endZoneZ - scrimmageLine.position.z) <= (10 * mPerYd)) {
			isGoalLine = true;
		} else {
			isGoalLine = false;
		} // end of if else

		scoreboardScript.setScore (teamA_score, teamB_score);

		// On a normal down the play clock restarts, and the game clock stops only on incompletions
		// or out of bounds. After a score both clocks stop.
		if (!repeatDown) {
			if (!isTD && !isFG && !isSafety && !xtraKick && !twoPtConv) {
				if (incomplete || steppedOut) {
					scoreboardScript.stopClock ();
				} // end of if
				enablePlayClocks ();
			} else {
				disablePlayClocks ();
				scoreboardScript.stopClock ();
			} // end of if else
		} else {
			// On a repeated down without a quarter event, such as delay of game or a timeout,
			// clocks stop and the plays and labels are cleared.
			if (!endOfQuarter && !oneMinWarn) {
				disablePlayClocks ();
				scoreboardScript.stopClock ();

				myFSM.Fsm.Event(audiblesOff);
				gameMenuScript.disableZoomButt ();
				deactivatePlays ();
				clearPlayerLabels ();
			} // end of if
		} // end of if else

		// Quarter change: a forced halftime jumps to quarter 3, otherwise the quarter counts up,
		// and reaching 5 or a forced end finishes the game. Controls and routes are then disabled
		// until the next quarter or the summary.
		if (endOfQuarter || forceGameEnd || forceHalftime) {
			if (!isTD) {
				if (forceHalftime) {
					quarter = 3;
				} else {
					quarter += 1;
				} // end of if else
				scoreboardScript.quarter = quarter;
				scoreboardScript.newQuarter ();
				if (quarter < 5 && !forceGameEnd) {
					gameEventFSM.Fsm.Event (nextQuarter);
				} else if (quarter == 5 || forceGameEnd) {
					gameMenuScript.aiTeam = aiTeamName;
					gameEventFSM.Fsm.Event ("gameEnd");
					gameEnd = true;
					PlayerPrefs.SetInt ("numGamesThisVersion", PlayerPrefs.GetInt ("numGamesThisVersion") + 1);
				} // end of if else

				deactivateJoystick ();
				gameMenuScript.disableZoomButt ();
				gameMenuScript.disablePauseButt ();
				gameMenuScript.disablePlaybookButton ();

				disableRoutes_both ();
			} else {
				// A quarter end on a touchdown waits for the conversion by setting
				// pauseClockEvent.
				if (!twoPtConv) {
					pauseClockEvent = true;
				}
			} // end of if else

			disablePlayClocks ();
		} // end of if

		if (oneMinWarn) {
			if (!isTD) {
				disableRoutes_both ();
			} else {
				if (!twoPtConv) {
					pauseClockEvent = true;
				}
			} // end of if/else
			enablePlayClocks ();
			gameMenuScript.disableZoomButt ();
		} // end of if

		// Timeouts stay off around kickoffs, touchdowns, conversions or when turned off for the
		// game.
		bool allowTimeout = true;


		if (isKickoff || isTD || xtraKick || twoPtConv || preventTimeouts) {
			allowTimeout = false;
		} // end of if
		scoreboardScript.allowTimeout = allowTimeout;


		// Play points are multiplied by the combo: 300 points at combo 3 become 900.
		if (comboMult > 1) {
			newPoints *= comboMult;
		} // end of if

		if (!preventScoring) {
			gameScore += newPoints;
			overallScore += newPoints;
		}

		// check for game end
		if (gameEnd) {
			// Game end payout: difficulty 1 doubles and 2 quadruples. Example: difficulty 1,
			// gameScore 5000, team A 21 gives 2 × (5000 + 21000) = 52000. overallScore gains 47000
			// because gameScore was already added, and cash gains round(52000 / 1000) = 52,
			// clamped to 1 to 1,000,000.
			int endPoints = 0;
			int diffMult = 1;
			if (this.levelOfDiff == 1) {
				diffMult = 2;
			} else if (this.levelOfDiff == 2) {
				diffMult = 4;
			} // end of

			endPoints = (diffMult * (gameScore + teamA_score * 1000));

			overallScore += (endPoints - gameScore);
			float inGameCashFloat = endPoints;
			inGameCashFloat /= 1000f;
			int newInGameCashInt = Mathf.Clamp (Mathf.RoundToInt (inGameCashFloat), 1, 1000000);
			inGameCash += newInGameCashInt;
			gameMenuScript.passSummaryThru (endPoints, teamA_score, overallScore,
				inGameCash, newInGameCashInt, gameScore);
		} // end of if
		gameMenuScript.newPoints = newPoints;

		// display the playcall
		if (!preventDisplayCall) {
			// Sends the call text with the quarter notice and, when allowed, the gain or loss.
			displayCall (playCall, preventEOQ, playClock_on);
		}

		// prevent "sticky" variables
		forceFirstDown = false;
		// One-play flags are cleared so they cannot carry into the next down.
		isTouchback = false;

		// After a safety the punt flag stays on for the free kick.
		if (!isSafety) {
			isPunt = false;
			fcScript.isPunt = isPunt;
			gameMenuScript.isPunt = isPunt;
		} // end of if

		xtraKick = false;
		gameMenuScript.xtraKick = false;
		twoPtConv = false;
		isSafety = false;
		gameMenuScript.isUserOffense = isTeamAoffense;
		gameMenuScript.enableWhistle = false;
		no_ko_penalty = false;
		isTimeout = false;
		calcPuntYds = false;
		scoredTwo = false;
		wasTurnover = false;
		ignoreTracking = false;
		postWhistleTimer = 0f;
		forceHalftime = false;

		// Quarter flags survive only while pauseClockEvent defers them to the conversion.
		if(!pauseClockEvent){
			endOfQuarter = false;
			oneMinWarn = false;
		} // end of if

		myFSM.Fsm.Event (audiblesPause);
		// Hurry-up is re-checked after every whistle using the new score and clock.
		checkHurryUp ();

		// pass useful data to the training script
		if (isTraining) {
			// Training reads this play's result after each whistle.
			trainingManagerScript.userTouchedBall = userTouchedBall;
			trainingManagerScript.userMadeTackle = userMadeTackle;
			trainingManagerScript.userTackledRec = userTackledRec;
			trainingManagerScript.gotFirstDown = firstDown;
			trainingManagerScript.whistleCalled ();
		} else {
			// The first whistle of a new game marks it as in progress, so a restart loads it
			// instead of resetting.
			if (isNewgame) {
				if (!hadFirstWhistle) {
					PlayerPrefs.SetInt ("currentlyInGame", 12345);
					hadFirstWhistle = true;
				} // end of if
			} // end of if
		} // end of if else


		// Saved after every whistle.
		saveFootballGame ();

		if (gameEnd) {
			if (isTraining) {
				scrimmageEnd ();
			} else {
				saveOverallProgress ();
			} // end of if
		} // end of if
	} // end of whistle


	/// <summary>
	/// Touchdowns, field goals and safeties share one celebration sound.
	/// </summary>
	private void doTouchDown () {
		audioControlScript.touchdownAudio ();
	} // end of doTouchDown


	private void doFieldGoal() {
		audioControlScript.touchdownAudio ();
	} // end of doFieldGoal


	private void doSafety() {
		audioControlScript.touchdownAudio ();
	} // end of doSafety


	private void doFirstdown() {
		audioControlScript.firstdownAudio ();
	} // end of doFirstdown


	/// <summary>
	/// Shows the focus marker on a team A slot; hikeBall uses slot 0, the passer.
	/// </summary>
	private void playerFocusEnable(int player) {
		playerControl playerControlScript = playersA [player].GetComponent<playerControl> ();
		playerControlScript.myFocusParticle.SetActive (true);
	} // end of playerFocusEnable


	/// <summary>
	/// Gives joystick control to the team A player whose playerIndex matches and moves the focus
	/// marker to it. Before the snap everyone is frozen; the chosen player is released once the
	/// joystick is on, and on kickoffs only after the ball is away.
	/// </summary>
	private void switchDefender (int index) {
		foreach (GameObject player in playersA) {
			if (player != null) {
				playerControl playerControlScript = player.GetComponent<playerControl> ();
				playerControlScript.myFocusParticle.SetActive (false);
				playerControlScript.isJoystickControl = false;

				if (playPhase == 0) {
					playerControlScript.forceStop = true;
				} // end of if

				if (isDefenseTraining) {
					playerControlScript.myLabelScript.text = string.Empty;
				}

				if (index == playerControlScript.playerIndex) {
					playerControlScript.myFocusParticle.SetActive (true);
					playerControlScript.isJoystickControl = true;

					if (playerControlScript.joystickEnabled) {
						if (!isKickoff || (isKickoff && playerControlScript.ballAway)) {
							playerControlScript.forceStop = false;
						} // end of if
					} // end of if

					// Defensive drills show a red hint over the chosen player before the snap.
					if (isDefenseTraining && playPhase == 0) {
						playerControlScript.myLabel.localEulerAngles = new Vector3 (0f, 180f, 0f);
						playerControlScript.myLabel.localPosition = new Vector3 (0.03f, 3.5f, 0f);
						playerControlScript.myLabel.sizeDelta = new Vector2 (6.2f, 3.9f);
						playerControlScript.myLabelScript.text = "User must stop a 1st Down.";
						playerControlScript.myLabelScript.color = Color.red;
					}

				} // end of if
			} // end of if
		} // end of player foreach
	} // end of switchPlayer


	/// <summary>
	/// Drops focus and joystick control from every team A player.
	/// </summary>
	public void disablePlayerFocus () {
		foreach (GameObject player in playersA) {
			if (player != null) {
				playerControl playerControlScript = player.GetComponent<playerControl> ();
				playerControlScript.myFocusParticle.SetActive (false);
				playerControlScript.isJoystickControl = false;
			} // end of if
		} // end of foreach
	} // end of disablePlayerFocus


	/// <summary>
	/// Configures team A for the new play. Each player is fully reset, then takes an offense role
	/// from mainBlockers, intendedReceivers and the specials, or a defense role copied from the
	/// lineRouterDefense with the same playerIndex. The player setup calls follow in a fixed order.
	/// </summary>
	private void setupTeamA () {
		foreach (GameObject player in playersA) {
			if (player != null) {
				playerControl playerControlScript = player.GetComponent<playerControl> ();
				playerControlScript.myLabelScript.SetText (string.Empty);
				playerControlScript.isJoystickControl = false;
				playerControlScript.forceStop = true;
				playerControlScript.isOffense = isTeamAoffense;
				playerControlScript.fullResetPlayer ();
				playerControlScript.forceIdle ();

				if (isTeamAoffense) {

					playerControlScript.offPlayIndex = currentUserPlayIndex;

					// Line blockers drop back when the play asks, except indexes 5 and 6; index 6
					// still drops back on field goals.
					if (mainBlockers [playerControlScript.playerIndex]) { // line blocker
						if (useDropback && 
							(playerControlScript.playerIndex != 5 && playerControlScript.playerIndex != 6)) {
							playerControlScript.dropBack = true;
						} else {
							if (playerControlScript.playerIndex == 6 && isKick && kickIndex == 2) {
								playerControlScript.dropBack = true;
							} // end of if
						} // end of if else
						playerControlScript.isBlocker = true;
						playerControlScript.createRunGaps = createRunGaps;
					} else if (player == playersA [intendedReceivers [0]]) {
						if (isPassPlay && !isKick) {
							playerControlScript.myLabelScript.SetText ("1");
						} // end of if
						playerControlScript.preventGetOpen = preventGetOpen [0];
						playerControlScript.isReceiver = true;
					} else if (player == playersA [intendedReceivers [1]]) {
						if (isPassPlay && !isKick) {
							playerControlScript.myLabelScript.SetText ("2");
						} // end of if
						playerControlScript.preventGetOpen = preventGetOpen [1];
						playerControlScript.isReceiver = true;
					} else if (player == playersA [intendedReceivers [2]]) {
						if (isPassPlay && !isKick) {
							playerControlScript.myLabelScript.SetText ("3");
						} // end of if
						playerControlScript.preventGetOpen = preventGetOpen [2];
						playerControlScript.isReceiver = true;
					} else {
						playerControlScript.myLabelScript.SetText (string.Empty);
						playerControlScript.isReceiver = false;
						playerControlScript.preventGetOpen = true;
					} // end of if

					// Specials count only up to numSpecials; the first blocks except on keeper
					// plays, and the second always blocks.
					if (useSpecial) {
						if (player == playersA [intendedSpecials [0]] && numSpecials >= 1) {
							playerControlScript.useSpecial = true;
							if (!isKeeper) {
								playerControlScript.isBlocker = true;
							}
						} // end of if
						if (player == playersA [intendedSpecials [1]] && numSpecials >= 2) {
							playerControlScript.useSpecial = true;
							playerControlScript.isBlocker = true;
						} // end of if
					} // end of useSpecial if

					playerControlScript.isPassPlay = isPassPlay;
					playerControlScript.isRunLeft = isRunLeft;
					playerControlScript.isKick = isKick;
					playerControlScript.kickIndex = kickIndex;
					playerControlScript.isPitch = isPitch;
					playerControlScript.playerToShield = playerToShield;
					if (!isPassPlay) {
						playerControlScript.needHandoff = true;
					} // end of if
					playerControlScript.isKeeper = isKeeper;
				} else {
					// this is defense
					lineRouterDefense[] defensePlayerCompList_off = 
						selectedPlay_def.GetComponentsInChildren<lineRouterDefense> ();
					// Defensive settings are taken from the route component with the same
					// playerIndex in the defense play.
					foreach (lineRouterDefense comp in defensePlayerCompList_off) {
						if (playerControlScript.playerIndex == comp.playerIndex) {
							playerControlScript.manToMan = comp.manToMan;
							playerControlScript.blitzing = comp.blitzing;
							playerControlScript.zone = comp.zone;
							playerControlScript.isCorner = comp.isCorner;
							playerControlScript.isLineman = comp.isLineman;
							playerControlScript.isSafety = comp.isSafety;
							playerControlScript.isMiddleLB = comp.isMiddleLB;
							playerControlScript.cover_qb = comp.cover_qb;
							playerControlScript.cov_qb_weight = comp.cov_qb_weight;
							playerControlScript.cover_rb = comp.cover_rb;
							playerControlScript.canBounce_ifBlocked = comp.canBounce_ifBlocked;
							playerControlScript.zoneSize = comp.zoneSize;

							// Zone, blitz, line and running-back coverage players get their route
							// component and may move the line.
							if (playerControlScript.zone || playerControlScript.blitzing || playerControlScript.isLineman ||
								playerControlScript.cover_rb) {
								playerControlScript.my_lrd = comp;
								playerControlScript.canMoveLine = true;
							} // end of zone if
						} // end of if
					} // end of foreach

					playerControlScript.myLabelScript.SetText (string.Empty);
					playerControlScript.isReceiver = false;
					playerControlScript.preventGetOpen = true;
					if (isKickoff) {
						playerControlScript.isKickoff = true;
					} // end of if
				} // end of if else

				// Setup order matters: avoidance and waypoints come before the play specifics and
				// the starting spot, and speed is set last.
				playerControlScript.setAvoidParams ();
				playerControlScript.getWaypoints ();
				playerControlScript.getPlaySpecifics ();
				playerControlScript.startingPosition ();
				playerControlScript.getSlowDownFactor ();
				playerControlScript.setSpeedBoost ();
				playerControlScript.initBall_xPos = football.transform.position.x;
				playerControlScript.isTraining = isTraining;
				// Re-applies the user's selection inside the loop so the focus marker and joystick
				// control land on currentUserPlayer.
				switchDefender(currentUserPlayer);
			} // end of if
		} // end of player foreach
	} // end of setupTeamA


	/// <summary>
	/// Sends every player of both teams back to its starting spot for the current play.
	/// </summary>
	public void resetStartPositions () {
		foreach (GameObject player in playersA) {
			if (player != null) {
				playerControl playerControlScript = player.GetComponent<playerControl> ();
				playerControlScript.startingPosition ();
			} // end of if
		} // end of foreach
		foreach (GameObject player in playersB) {
			if (player != null) {
				playerControl playerControlScript = player.GetComponent<playerControl> ();
				playerControlScript.startingPosition ();
			} // end of if
		} // end of foreach
	} // end of resetStartPositions


	/// <summary>
	/// Configures team B the same way as setupTeamA but without receiver labels or line-moving
	/// defenders.
	/// </summary>
	private void setupTeamB () {
		foreach (GameObject player in playersB) {
			if (player != null) {
				playerControl playerControlScript = player.GetComponent<playerControl> ();
				playerControlScript.myLabelScript.SetText (string.Empty);
				playerControlScript.forceStop = true;
				playerControlScript.isOffense = !isTeamAoffense;
				playerControlScript.fullResetPlayer ();
				playerControlScript.forceIdle ();

				if (!isTeamAoffense) {
					// this is offense
					playerControlScript.offPlayIndex = currentAIplayIndex;
					if (mainBlockers [playerControlScript.playerIndex]) { // line blocker
						if (useDropback && 
							(playerControlScript.playerIndex != 5 && playerControlScript.playerIndex != 6)) {
							playerControlScript.dropBack = true;
						} else {
							if (playerControlScript.playerIndex == 6 && isKick && kickIndex == 2) {
								playerControlScript.dropBack = true;
							} // end of if
						} // end of if else
						playerControlScript.isBlocker = true;
						playerControlScript.createRunGaps = createRunGaps;
					} else if (player == playersB [intendedReceivers [0]]) {
						playerControlScript.preventGetOpen = preventGetOpen [0];
						playerControlScript.isReceiver = true;
					} else if (player == playersB [intendedReceivers [1]]) {
						playerControlScript.preventGetOpen = preventGetOpen [1];
						playerControlScript.isReceiver = true;
					} else if (player == playersB [intendedReceivers [2]]) {
						playerControlScript.preventGetOpen = preventGetOpen [2];
						playerControlScript.isReceiver = true;
					} else {
						playerControlScript.myLabelScript.SetText (string.Empty);
						playerControlScript.isReceiver = false;
						playerControlScript.preventGetOpen = true;
					} // end of if

					if (useSpecial) {
						if (player == playersB [intendedSpecials [0]] && numSpecials >= 1) {
							playerControlScript.useSpecial = true;
							if (!isKeeper) {
								playerControlScript.isBlocker = true;
							}
						} // end of if
						if (player == playersB [intendedSpecials [1]] && numSpecials >= 2) {
							playerControlScript.useSpecial = true;
							playerControlScript.isBlocker = true;
						} // end of if
					} // end of useSpecial if

					playerControlScript.isPassPlay = isPassPlay;
					playerControlScript.isRunLeft = isRunLeft;
					playerControlScript.isKick = isKick;
					playerControlScript.kickIndex = kickIndex;
					playerControlScript.isPitch = isPitch;
					playerControlScript.playerToShield = playerToShield;
					if (!isPassPlay) {
						playerControlScript.needHandoff = true;
					} // end of if
					playerControlScript.isKeeper = isKeeper;
				} else {
					// this is defense
					lineRouterDefense[] defensePlayerCompList_off = 
						selectedPlay_def.GetComponentsInChildren<lineRouterDefense> ();
					foreach (lineRouterDefense comp in defensePlayerCompList_off) {
						if (playerControlScript.playerIndex == comp.playerIndex) {
							playerControlScript.manToMan = comp.manToMan;
							playerControlScript.blitzing = comp.blitzing;
							playerControlScript.zone = comp.zone;
							playerControlScript.isCorner = comp.isCorner;
							playerControlScript.isLineman = comp.isLineman;
							playerControlScript.isSafety = comp.isSafety;
							playerControlScript.isMiddleLB = comp.isMiddleLB;
							playerControlScript.cover_qb = comp.cover_qb;
							playerControlScript.cov_qb_weight = comp.cov_qb_weight;
							playerControlScript.cover_rb = comp.cover_rb;
							playerControlScript.canBounce_ifBlocked = comp.canBounce_ifBlocked;
							playerControlScript.zoneSize = comp.zoneSize;
						} // end of if
					} // end of foreach

					playerControlScript.myLabelScript.SetText (string.Empty);
					playerControlScript.isReceiver = false;
					playerControlScript.preventGetOpen = true;
					if (isKickoff) {
						playerControlScript.isKickoff = true;
					} // end of if
				} // end of if else

				playerControlScript.setAvoidParams ();
				playerControlScript.getWaypoints ();
				playerControlScript.getPlaySpecifics ();
				playerControlScript.startingPosition ();
				playerControlScript.getSlowDownFactor ();
				playerControlScript.setSpeedBoost ();
				playerControlScript.initBall_xPos = football.transform.position.x;
				playerControlScript.isTraining = isTraining;
			} // end of if
		} // end of player foreach
	} // end of setupTeamB


	/// <summary>
	/// Pauses chatter and crowd noise and takes the joystick away.
	/// </summary>
	public void enablePause () {
		paused = true;
		myFSM.Fsm.Event (audiblesPause);
		audioControlScript.pauseCrowdNoise ();
		deactivateJoystick ();
	} // end of enablePauseActive


	/// <summary>
	/// Resumes sound, restores the joystick and menus, and reopens the extra-points menu if the
	/// user was choosing a try.
	/// </summary>
	public void disablePause () {
		if (playPhase == 0) {
			myFSM.Fsm.Event (audiblesPlay);
			gameMenuScript.enableZoomButt ();
		} // end of if
		audioControlScript.unPauseCrowdNoise ();
		if (!choosingXtraPts || !isTeamAoffense) {
			activateJoystick ();

			if (playPhase == 2) {
				gameMenuScript.enablePlaybookButton ();
			} // end of if
		} else {
			if (isTeamAoffense) {
				gameMenuScript.bringXtraPtsIn ();
			} // end of if
		} // end of
		paused = false;
	} // end of disablePauseActive


	/// <summary>
	/// Sets every player's body level of detail and rebuilds shared materials in the user colours
	/// for team A and AI colours for team B.
	/// </summary>
	private void setPlayerDetail (int level) {
		// reset player LODs, materials, shaders
		foreach (GameObject player_i in playersA) {
			if (player_i != null) {
				GameObject playerBody = player_i.transform.Find ("Player").gameObject;
				if (playerBody != null) {
					LODSwitcher lodScript = playerBody.GetComponent<LODSwitcher> ();
					lodScript.SetLODLevel (level);
				} // end of if
				playerControl playerControlScript = player_i.GetComponent<playerControl> ();
				playerControlScript.setSharedMaterials (level, userColor1, userColor2);
			} // end of if
		} // end of foreach

		foreach (GameObject player_i in playersB) {
			if (player_i != null) {
				GameObject playerBody = player_i.transform.Find ("Player").gameObject;
				if (playerBody != null) {
					LODSwitcher lodScript = playerBody.GetComponent<LODSwitcher> ();
					lodScript.SetLODLevel (level);

					playerControl playerControlScript = player_i.GetComponent<playerControl> ();
					playerControlScript.setSharedMaterials (level, aiColor1, aiColor2);
				} // end of if
			} // end of if
		} // end of foreach

	} // end of setPlayerDetail


	/// <summary>
	/// Sets the helmet level of detail for every player still wearing one.
	/// </summary>
	private void setHelmetDetail (int level) {
		// reset helmet LODs
		foreach (GameObject player_i in playersA) {
			if (player_i != null) {
				playerControl playerControlScript = player_i.GetComponent<playerControl> ();
				if (!playerControlScript.helmetOff) {
					GameObject helmet = player_i.transform.Find ("mixamorig:HeadTop_End/helmetV1R1").gameObject;
					if (helmet != null) {
						LODSwitcher lodScript = helmet.GetComponent<LODSwitcher> ();
						lodScript.SetLODLevel (level);
					} // end of if
				} // end of helmet
			} // end of if
		} // end of foreach

		foreach (GameObject player_i in playersB) {
			if (player_i != null) {
				playerControl playerControlScript = player_i.GetComponent<playerControl> ();
				if (!playerControlScript.helmetOff) {
					GameObject helmet = player_i.transform.Find ("mixamorig:HeadTop_End/helmetV1R1").gameObject;
					if (helmet != null) {
						LODSwitcher lodScript = helmet.GetComponent<LODSwitcher> ();
						lodScript.SetLODLevel (level);
					} // end of if
				} // end of helmet
			} // end of if
		} // end of foreach

	} // end of setHelmetDetail


	/// <summary>
	/// Level 0 is low detail: player models at level 2, no shadows and fewer storm particles (128
	/// rain, 32 snow, 2 flares). Other levels use player level 1, shadows and 512, 128 and 8
	/// particles.
	/// </summary>
	public void setGameDetail (int lodLevel) {
		bool setShadows = true;
		if (lodLevel == 0) {
			setPlayerDetail (2);
			setHelmetDetail (1);
			setShadows = false;

			if (bowlIndex == 400) {
				GameObject weather_fx = GameObject.FindWithTag ("rainstorm");
				if (weather_fx != null) {
					GameObject rain = weather_fx.transform.Find ("rain").gameObject;
					if (rain != null) {
						ParticleSystem rainParticle = rain.GetComponent<ParticleSystem> ();
						ParticleSystem.MainModule mainmod = rainParticle.main;
						mainmod.maxParticles = 128;
					} // end of if
					GameObject snowstorm = weather_fx.transform.Find ("snow-rain").gameObject;
					if (snowstorm != null) {
						ParticleSystem snowParticle = snowstorm.GetComponent<ParticleSystem> ();
						ParticleSystem.MainModule mainmod = snowParticle.main;
						mainmod.maxParticles = 32;
					}
					GameObject flares = weather_fx.transform.Find ("flares").gameObject;
					if (flares != null) {
						ParticleSystem lightningParticle = flares.GetComponent<ParticleSystem> ();
						ParticleSystem.MainModule mainmod = lightningParticle.main;
						mainmod.maxParticles = 2;
					}
				} // end of if
			} // end of if
		} else {
			setPlayerDetail (1);
			setHelmetDetail (1);
			setShadows = true;

			if (bowlIndex == 400) {
				GameObject weather_fx = GameObject.FindWithTag ("rainstorm");
				if (weather_fx != null) {
					GameObject rain = weather_fx.transform.Find ("rain").gameObject;
					if (rain != null) {
						ParticleSystem rainParticle = rain.GetComponent<ParticleSystem> ();
						ParticleSystem.MainModule mainmod = rainParticle.main;
						mainmod.maxParticles = 512;
					} // end of if
					GameObject snowstorm = weather_fx.transform.Find ("snow-rain").gameObject;
					if (snowstorm != null) {
						ParticleSystem snowParticle = snowstorm.GetComponent<ParticleSystem> ();
						ParticleSystem.MainModule mainmod = snowParticle.main;
						mainmod.maxParticles = 128;
					}
					GameObject flares = weather_fx.transform.Find ("flares").gameObject;
					if (flares != null) {
						ParticleSystem lightningParticle = flares.GetComponent<ParticleSystem> ();
						ParticleSystem.MainModule mainmod = lightningParticle.main;
						mainmod.maxParticles = 8;
					}
				} // end of if
			} // end of if

		} // end of lodLevel if


		foreach (GameObject player_i in playersA) {
			if (player_i != null) {
				FS_ShadowSimple shadow_s = player_i.GetComponent<FS_ShadowSimple> ();
				if (setShadows) {
					shadow_s.enabled = true;
				} else {
					shadow_s.enabled = false;
				} // end of if else
			} // end of if
		} // end of foreach
		foreach (GameObject player_i in playersB) {
			if (player_i != null) {
				FS_ShadowSimple shadow_s = player_i.GetComponent<FS_ShadowSimple> ();
				if (setShadows) {
					shadow_s.enabled = true;
				} else {
					shadow_s.enabled = false;
				} // end of if else
			} // end of if
		} // end of foreach
	} // end of setGameDetail


	/// <summary>
	/// Copies both teams' skill values and the difficulty into every player, then has each one turn
	/// them into its working floats.
	/// </summary>
	private void setPlayerSkills () {
		this.levelOfDiff = PlayerPrefs.GetInt ("levelOfDiff");
		foreach (GameObject player in playersA) {
			if (player != null) {
				playerControl playerControlScript = player.GetComponent<playerControl> ();
				playerControlScript.receiveSkill = receiveSKillA;
				playerControlScript.passAccuracySkill = passAccSkillA;
				playerControlScript.passPowSkill = passPowSkillA;
				playerControlScript.passiqSkill = passIQteamA;
				playerControlScript.passDefenseSkill = passDefenseA;
				playerControlScript.defLineSkill = defLineSkillA;
				playerControlScript.offLineSkill = offLineSkillA;
				playerControlScript.tackleSkill = tackleSkillA;
				playerControlScript.rushingSkill = rushingSkillA;
				playerControlScript.kickingSkill = kickingSkillA;
				playerControlScript.levelOfDiff = this.levelOfDiff;
				playerControlScript.skillsIntToFloat ();
				playerControlScript.getOpenSkills ();
			} // end of if
		} // end of foreach

		foreach (GameObject player in playersB) {
			if (player != null) {
				playerControl playerControlScript = player.GetComponent<playerControl> ();
				playerControlScript.receiveSkill = receiveSKillB;
				playerControlScript.passAccuracySkill = passAccSkillB;
				playerControlScript.passPowSkill = passPowSkillB;
				playerControlScript.passiqSkill = passIQteamB;
				playerControlScript.passDefenseSkill = passDefenseB;
				playerControlScript.defLineSkill = defLineSkillB;
				playerControlScript.offLineSkill = offLineSkillB;
				playerControlScript.tackleSkill = tackleSkillB;
				playerControlScript.rushingSkill = rushingSkillB;
				playerControlScript.kickingSkill = kickingSkillB;
				playerControlScript.levelOfDiff = this.levelOfDiff;
				playerControlScript.skillsIntToFloat ();
				playerControlScript.getOpenSkills ();
			} // end of if
		} // end of foreach
	} // end of setPlayerSkills


	/// <summary>
	/// Chooses the AI's play when the playbook opens and passes it to the menu. On defense it
	/// prefers an unused random defense, then may switch to a situational or best remembered
	/// defense. On offense it handles tries and kicks, then picks pass or run and may use the best
	/// remembered play for the down.
	/// </summary>
	private void getAIplay () {
		bool allowAIflip = true;
		if (isTeamAoffense) {
			bool gotNewPlay = false;

			// Up to ten random draws look for a defense not in recent memory; if all fail, one
			// more random draw is used.
			for (int ii = 0; ii < 10; ++ii) {
				if (!gotNewPlay) {
					currentAIplayIndex = returnRandomDefense ();
					if (!wasDefPlayUsed (currentAIplayIndex)) {
						gotNewPlay = true;
						print ("found a new play " + currentAIplayIndex);
					} // end of if
				} // end of if
			} // end of ii loop

			if (!gotNewPlay) {
				currentAIplayIndex = returnRandomDefense ();
			} // end of if

	
			int best_index_playbook = 0;
			best_index_playbook = bestPlay_def ();

			// then see if you need a specific play
			if (downIndex >= 3) {
				// On third and fourth down a short (under 2 yards) or long (over 9 yards) need
				// uses a matching defense 80% of the time; otherwise the best remembered defense
				// may be used.
				bool needLong = false;
				bool needShort = false;
				if (yardsToGo < 2) {
					needShort = true;
				} else if (yardsToGo > 9) {
					needLong = true;
				} // end of if else

				if (needLong && Random.Range (0f, 1f) > 0.2f) {
					switch (Random.Range (0, 4)) { 
					case 0:
						currentAIplayIndex = 200;
						print ("using cover 3 for 3rd and long");
						break;
					case 1:
						currentAIplayIndex = 202;
						print ("using cover 3 blitz for 3rd and long");
						break;
					case 2:
						currentAIplayIndex = 204;
						print ("using deep thirds for 3rd and long");
						break;
					case 3:
						currentAIplayIndex = 206;
						print ("using all zone for 3rd and long");
						break;
					} // end of switch
				} else if (needShort && Random.Range (0f, 1f) > 0.2f) {
					switch (Random.Range (0, 4)) { 
					case 0:
						currentAIplayIndex = 201;
						print ("using cover 3 short for 3rd and short");
						break;
					case 1:
						currentAIplayIndex = 202;
						print ("using cover 3 blitz for 3rd and short");
						break;
					case 2:
						currentAIplayIndex = 203;
						print ("using outside zones for 3rd and short");
						break;
					case 3:
						currentAIplayIndex = 206;
						print ("using all zone for 3rd and long");
						break;
					} // end of switch
				} else if ((best_index_playbook != 1000) && (Random.Range (0f, 1f) < useBest3rd)) {
					currentAIplayIndex = best_index_playbook;
					print ("using best defense for 3rd down");
				} // end of if else
			} else if (downIndex == 2) {
				// 1000 means no defense has been remembered yet, so the random choice stays.
				if ((best_index_playbook != 1000) && (Random.Range (0f, 1f) < useBest2nd)) {
					currentAIplayIndex = best_index_playbook;
					print ("using best defense for 2nd down");
				} // end of if
			} else if (downIndex == 1) {
				if ((best_index_playbook != 1000) && (Random.Range (0f, 1f) < useBest1st)) {
					currentAIplayIndex = best_index_playbook;
					print ("using best defense for 1st down");
				} // end of if
			} // end of if

			// specials
			if (isKickoff) {
				// Kick coverage takes priority: receiving a kickoff maps to coverage 302 and a
				// punt to 300.
				currentAIplayIndex = defenseToUse (202);
			} else if (isPunt) {
				currentAIplayIndex = defenseToUse (200);
			} else if (isGoalLine || (twoPtConv && Random.Range(0f, 1f) > 0.2f)) {
				if (Random.Range (0f, 1f) > 0.5f) {
					currentAIplayIndex = 205;
				} else {
					currentAIplayIndex = 207;
				} // end of if
				if (twoPtConv) {
					print ("is 2 pt conv.");
				} else if (isGoalLine) {
					print ("is goal line");
				} // end of if else
			} // end of if else

			// Half of the time the AI's play is mirrored once it is set up.
			if (allowAIflip) {
				if (Random.Range (0f, 1f) > 0.5f) {
					need_ai_flip = true;
				} else {
					need_ai_flip = false;
				}
			} // end of if

		} else {
			// The AI chooses its try: 10% of the time it goes for two with a random pass or run,
			// otherwise it kicks with kick play 201. Either setup moves the ball to its spot.
			if (choosingXtraPts) {
				if (Random.Range (0f, 1f) > 0.9f) {
					// 10% chance of going for it
					if (Random.Range (0f, 1f) > 0.5f) {
						currentAIplayIndex = randomPassPlay ();
					} else {
						currentAIplayIndex = randomRunPlay ();
					} // end of if else
					setup_2ptConv ();
				} else {
					// 90% chance for kicking
					currentAIplayIndex = 201;
					setup_xtraKick ();
				} // end of if else
				choosingXtraPts = false;
			} else {
				// Kickoff uses kick play 202; a punt, as after a safety, uses 200.
				if (isKickoff) {
					currentAIplayIndex = 202;
				} else if (isPunt) {
					currentAIplayIndex = 200;
				} else {

					// get the play index
					int best_index_playbook = 0;

					// Hurry-up raises the pass chance: with runToPassFactor 0.33 the draw must
					// beat 0.165 instead of 0.33.
					bool gotPass = false;
					if (hurryUpMode) {
						if (Random.Range (0f, 1f) > 0.5f * runToPassFactor) {
							gotPass = true;
						}
					} else {
						if (Random.Range (0f, 1f) > runToPassFactor) {
							gotPass = true;
						}
					} // end of if else

					// Prefers a pass or run not in recent memory, with up to ten tries before
					// accepting any random one.
					if (gotPass) {
						bool gotNewPlay = false;

						for (int ii = 0; ii < 10; ++ii) {
							if (!gotNewPlay) {
								currentAIplayIndex = randomPassPlay ();
								if (!wasPassUsed (currentAIplayIndex)) {
									gotNewPlay = true;
									print ("found a new play " + currentAIplayIndex);
								} // end of if
							} // end of if
						} // end of ii loop

						if (!gotNewPlay) {
							currentAIplayIndex = randomPassPlay ();
						} // end of if
					} else {
						bool gotNewPlay = false;

						for (int ii = 0; ii < 10; ++ii) {
							if (!gotNewPlay) {
								currentAIplayIndex = randomRunPlay ();
								if (!wasRunUsed (currentAIplayIndex)) {
									gotNewPlay = true;
									print ("found a new play " + currentAIplayIndex);
								} // end of if
							} // end of if
						} // end of ii loop

						if (!gotNewPlay) {
							currentAIplayIndex = randomRunPlay ();
						} // end of if
					} // end of gotPass if/else


					// Best remembered play of the chosen kind, or 1000 when none is known.
					best_index_playbook = bestPlay_off (gotPass);


					// Then try for proper down play
					if (downIndex == 4) {
						// On 4th down the AI kicks a field goal when in range, otherwise it punts,
						// unless it is behind in a 4th-quarter hurry-up and goes for it.
						if (enableFieldGoal) {
							// On fourth down the AI kicks a field goal when in range and punts
							// otherwise.
							currentAIplayIndex = 201;
						} else {
							currentAIplayIndex = 200;
						} // end of if else
						if (hurryUpMode && (teamA_score > teamB_score) && (quarter == 4)) {
							best_index_playbook = bestLongPlay ();
							if (best_index_playbook == 1000) {
								best_index_playbook = randomPassPlay ();
							}
							currentAIplayIndex = best_index_playbook;
							print ("going for it 4th down, best long yards plays only");
						} // end of if
					} else if (downIndex == 3) {
						// On third down, 90% of the time, it uses the best remembered play, or the
						// best long play when yards to go beat a random 5 to 10.
						if ((best_index_playbook != 1000) && (Random.Range (0f, 1f) < useBest3rd)) {
							bool needLong = false;
							if (yardsToGo > Random.Range (5f, 10f)) {
								needLong = true;
								best_index_playbook = bestLongPlay ();

								if (best_index_playbook == 1000) {
									if (needLong) {
										best_index_playbook = randomPassPlay ();
									} else {
										best_index_playbook = randomRunPlay ();
									}
								}
							} // end of if
							currentAIplayIndex = best_index_playbook;
							if (needLong) {
								print ("need long yards for 3rd down");
							} else if (gotPass) {
								print ("using best pass for 3rd down");
							} else {
								print ("using best run for 3rd down");
							} // end of if else
						} // end of if
					} else if (downIndex == 2) {
						// On second down it uses the best play half the time.
						if ((best_index_playbook != 1000) && (Random.Range (0f, 1f) < useBest2nd)) {
							currentAIplayIndex = best_index_playbook;
							if (gotPass) {
								print ("using best pass for 2nd down");
							} else {
								print ("using best run for 2nd down");
							}
						} // end of if
					} else if (downIndex == 1) {
						// On first down it uses the best play one time in five.
						if ((best_index_playbook != 1000) && (Random.Range (0f, 1f) < useBest1st)) {
							currentAIplayIndex = best_index_playbook;
							if (gotPass) {
								print ("using best pass for 1st down");
							} else {
								print ("using best run for 1st down");
							}
						} // end of if
					} // end of if
				} // end of if
				if (allowAIflip) {
					if (Random.Range (0f, 1f) > 0.5f) {
						need_ai_flip = true;
					} else {
						need_ai_flip = false;
					}
				} // end of if
			} // end of is choosePt if
		} // end of if else

		// The menu receives the choice and runs it.
		gameMenuScript.ai_play = currentAIplayIndex;
		gameMenuScript.ai_play_selected ();
	} // end of getAIplay


	public void setAIplay (int index) {
	} // end of setAIplay


	/// <summary>
	/// Builds the text for a call. With yards shown, 7.4 gained adds "gain of 7" and -3 adds "loss
	/// of 3". A pending quarter end adds a label chosen by the already-advanced quarter, so quarter
	/// 2 reads end of 1st quarter, and during live play only the message shows.
	/// </summary>
	public void displayCall (string message, bool comboWhistle, bool displayYds) {
		if (displayYds) {
			float resultYds = Mathf.Round (yardsGained);
			if (resultYds < 0) {
				message = message + "\nloss of " + -resultYds;
			} else if (resultYds > 0) {
				message = message + "\ngain of " + resultYds;
			} // end of if
		} // end of if

		string baseCall = string.Empty;
		if (endOfQuarter && (!pauseClockEvent)) {
			if (quarter == 2) {
				baseCall = "\nEnd Of 1st Quarter";
			} else if (quarter == 3) {
				baseCall = "\nHalf Time";
			} else if (quarter == 4) {
				baseCall = "\nEnd of 3rd Quarter";
			} else if (quarter == 5) {
				baseCall = "\nEnd Of Game";
			} // end of if else
		} // end of if

		if (oneMinWarn && (!pauseClockEvent)) {
			baseCall = "One Minute Warning";
		} // end of if

		if (playPhase == 1) {
			baseCall = message;
		} else {
			baseCall = baseCall + "\n" + message;
		} // end of if

		gameMenuScript.displayCall (baseCall);
	} // end of displayCall


	/// <summary>
	/// Adds the dive bonus to this play's, the game's and the lifetime points, shows it and saves.
	/// </summary>
	public void addJumpMeterPts () {
		newPoints += divePts;
		gameScore += divePts;
		overallScore += divePts;
		gameMenuScript.newPoints = newPoints;
		gameMenuScript.jumpMeterPts ();

		saveFootballGame ();
	} // end of addJumpMeterCount


	/// <summary>
	/// Called when the carrier crosses the line: every offensive teammate blocks for the carrier,
	/// and every defender drops its assignment and chases with a slower speed factor and a lower
	/// run threshold.
	/// </summary>
	public void runnerPastLine () {
		mainCamScript.isPass = false;
		mainCamScript.isRun = true;
		foreach (GameObject player in playersA) {
			if (player != null) {
				playerControl playerControlScript = player.GetComponent<playerControl> ();
				if (isTeamAoffense) {
					// teamA is offense
					if (player != hasBall) {
						playerControlScript.targetPlayer = hasBall;
						playerControlScript.targetPlayerTrans = hasBall.transform;
						playerControlScript.shieldPlayer = hasBall;
						playerControlScript.shieldTransform = hasBall.transform;
						playerControlScript.releaseReceiver ();
						playerControlScript.identifyThreat ();
						playerControlScript.allBlock = true;
						playerControlScript.isBlocker = true;
						playerControlScript.getSlowDownFactor ();
					} // end of if
				} else {
					// teamB is offense
					playerControlScript.isOffense = false;
					playerControlScript.targetPlayer = hasBall;
					playerControlScript.targetPlayerTrans = hasBall.transform;
					playerControlScript.goTackle = true;
					playerControlScript.forceStop = false;
					playerControlScript.slowDownFactor = 0.4f;
					playerControlScript.runThreshold = 0.3f;
					playerControlScript.getSlowDownFactor ();
				} // end of if else
			} // end of if
			audioControlScript.mediumCheerAudio (0.15f, false);
			audioControlScript.fadeCheer2 (2, 0.5f);
		} // end of player foreach
		foreach (GameObject player in playersB) {
			if (player != null) {
				playerControl playerControlScript = player.GetComponent<playerControl> ();
				if (!isTeamAoffense) {
					// teamB is offense
					if (player != hasBall) {
						playerControlScript.targetPlayer = hasBall;
						playerControlScript.targetPlayerTrans = hasBall.transform;
						playerControlScript.shieldPlayer = hasBall;
						playerControlScript.shieldTransform = hasBall.transform;
						playerControlScript.releaseReceiver ();
						playerControlScript.identifyThreat ();
						playerControlScript.allBlock = true;
						playerControlScript.isBlocker = true;
						playerControlScript.getSlowDownFactor ();
					} // end of if
				} else {
					// teamA is offense
					playerControlScript.isOffense = false;
					playerControlScript.targetPlayer = hasBall;
					playerControlScript.targetPlayerTrans = hasBall.transform;
					playerControlScript.goTackle = true;
					playerControlScript.forceStop = false;
					playerControlScript.slowDownFactor = 0.4f;
					playerControlScript.runThreshold = 0.3f;
					playerControlScript.getSlowDownFactor ();
				} // end of if else
			} // end of if
		} // end of player foreach
	} // end of runnerPastLine


	/// <summary>
	/// Called on a handoff with the new carrier and its index. Every player learns the runner,
	/// offensive receivers turn into blockers shielding the carrier, and defensive linemen,
	/// blitzers and middle linebackers on run coverage go after the runner.
	/// </summary>
	public void signalHandoff (GameObject me, int myIndex) {
		mainCamScript.isPass = false;
		mainCamScript.isRun = true;
		foreach (GameObject player in playersA) {
			if (player != null) {
				playerControl playerControlScript = player.GetComponent<playerControl> ();
				playerControlScript.handedOff = true;
				playerControlScript.iHaveBall = false;

				playerControlScript.runner = me;
				playerControlScript.runnerTransform = me.transform;
				if (isTeamAoffense) {
					// teamA is offense
					if (player != hasBall && playerControlScript.isReceiver) {
						playerControlScript.targetPlayer = hasBall;
						playerControlScript.targetPlayerTrans = hasBall.transform;
						playerControlScript.shieldPlayer = hasBall;
						playerControlScript.shieldTransform = hasBall.transform;
						playerControlScript.isBlocker = true;
						playerControlScript.isZonePosition = true;
						playerControlScript.identifyThreat ();
						playerControlScript.getSlowDownFactor ();
					} // end of if
				} else {
					// teamB is offense
					if (playerControlScript.isLineman || playerControlScript.blitzing) {
						playerControlScript.targetPlayerIndex = myIndex;
						playerControlScript.targetPlayer = me;
						playerControlScript.targetPlayerTrans = me.transform;
					} else if (playerControlScript.isMiddleLB) {
						if (playerControlScript.blitzing || playerControlScript.cover_rb) {
							playerControlScript.targetPlayerIndex = myIndex;
							playerControlScript.targetPlayer = me;
							playerControlScript.targetPlayerTrans = me.transform;
							playerControlScript.goTackle = true;
							playerControlScript.forceStop = false;
						} // end of if
					} // end of isLine or isBlitz if
				} // end of if else
			} // end of if
		} // end of foreach
		foreach (GameObject player in playersB) {
			if (player != null) {
				playerControl playerControlScript = player.GetComponent<playerControl> ();
				playerControlScript.handedOff = true;
				playerControlScript.iHaveBall = false;

				playerControlScript.runner = me;
				playerControlScript.runnerTransform = me.transform;

				if (!isTeamAoffense) {
					// teamB is offense
					if (player != hasBall && playerControlScript.isReceiver) {
						playerControlScript.targetPlayer = hasBall;
						playerControlScript.targetPlayerTrans = hasBall.transform;
						playerControlScript.shieldPlayer = hasBall;
						playerControlScript.shieldTransform = hasBall.transform;
						playerControlScript.isBlocker = true;
						playerControlScript.isZonePosition = true;
						playerControlScript.identifyThreat ();
						playerControlScript.getSlowDownFactor ();
					} // end of if
				} else {
					// teamA is offense
					if (playerControlScript.isLineman || playerControlScript.blitzing) {
						playerControlScript.targetPlayerIndex = myIndex;
						playerControlScript.targetPlayer = me;
						playerControlScript.targetPlayerTrans = me.transform;
					} else if (playerControlScript.isMiddleLB) {
						if (playerControlScript.blitzing || playerControlScript.cover_rb) {
							playerControlScript.targetPlayerIndex = myIndex;
							playerControlScript.targetPlayer = me;
							playerControlScript.targetPlayerTrans = me.transform;
							playerControlScript.goTackle = true;
							playerControlScript.forceStop = false;
						} // end of if
					} // end of isLine or isBlitz if
				} // end of if else
			} // end of if
		} // end of foreach
	} // end of signalHandoff


	/// <summary>
	/// Places the field goal range line from the kicker's skill. For team A the range runs 35 to 50
	/// yards, so z = (50 - range) × 0.915: 35 yards gives 13.725 and 50 gives 0. Kicks are allowed
	/// when the line is past it. For team B the range runs 35 to 45 and the sign flips.
	/// </summary>
	private void setFieldGoalLine () {
		if (isTeamAoffense) {
			playerControl ballPlayerScript = playersA [0].GetComponent<playerControl> ();
			float fgDist = Mathf.Lerp (35, 50, ballPlayerScript.kickingSkill_pct);
			fieldGoalTarget.position 
			= new Vector3 (0, 0, (50 - fgDist) * mPerYd);
			if (scrimmageLine.transform.position.z > fieldGoalTarget.position.z) {
				enableFieldGoal = true;
			} else {
				enableFieldGoal = false;
			} // end of if else
		} else {
			playerControl ballPlayerScript = playersB [0].GetComponent<playerControl> ();
			float fgDist = Mathf.Lerp (35, 45, ballPlayerScript.kickingSkill_pct);
			fieldGoalTarget.position 
			= new Vector3 (0, 0, -(50 - fgDist) * mPerYd);
			if (scrimmageLine.transform.position.z < fieldGoalTarget.position.z) {
				enableFieldGoal = true;
			} else {
				enableFieldGoal = false;
			} // end of if else
		} // end of if else

		gameMenuScript.enableFieldGoal = enableFieldGoal;
		fieldGoalLine flgScript = fieldGoalTarget.GetComponent<fieldGoalLine> ();
		flgScript.setFieldGoalLine ();
	} // end of setFieldGoalLine


	public void setFirstDownLine () {
		float fdgl_z = 0f;

		if (isTeamAoffense) {
			fdgl_z 
			= Mathf.Clamp (scrimmageLine.transform.position.z + 10f * mPerYd, -endZoneZ, endZoneZ);
		} else {
			fdgl_z 
			= Mathf.Clamp (scrimmageLine.transform.position.z - 10f * mPerYd, -endZoneZ, endZoneZ);
		} // end of if else

		firstDownGoalLine.position 
		= new Vector3 (0, 0, fdgl_z);

		firstDownLine fdlScript = firstDownGoalLine.GetComponent<firstDownLine> ();
		fdlScript.setFirstDownLine ();
	} // end of setFirstDownLine


	/// <summary>
	/// Moves the scrimmage line with x kept between the hash marks and z kept inside the goal
	/// lines, then lets the line redraw.
	/// </summary>
	public void setScrimmageLine (float setBallPos, float setBallX) {
		scrimmageLine.position 
		= new Vector3 (Mathf.Clamp (setBallX, -hashmarkX, hashmarkX), scrimmageLine.position.y, 
			Mathf.Clamp (setBallPos, -endZoneZ, endZoneZ));

		scrimmageLine tsl_script = scrimmageLine.gameObject.GetComponent<scrimmageLine> ();
		tsl_script.setScrimmageLine ();
	} // end of setScrimmageLine


	/// <summary>
	/// Places the offense formation half a unit behind the line, facing +z for team A and turned
	/// 180 degrees for team B.
	/// </summary>
	private void setPlayPosition_offense () {
		if (isTeamAoffense) {
			selectedPlay_off.transform.localEulerAngles = new Vector3 (0f, 0f, 0f);
			selectedPlay_off.transform.position = new Vector3 (scrimmageLine.position.x, selectedPlay_off.transform.position.y, 
				scrimmageLine.position.z - 0.5f);
		} else {
			selectedPlay_off.transform.localEulerAngles = new Vector3 (0f, 180f, 0f);
			selectedPlay_off.transform.position = new Vector3 (scrimmageLine.position.x, selectedPlay_off.transform.position.y, 
				scrimmageLine.position.z + 0.5f);
		} // end of if else
	} // end of setPlayPosition


	/// <summary>
	/// Places the defense formation on the line, turned 180 degrees when team B is on defense.
	/// </summary>
	private void setPlayPosition_defense () {
		if (isTeamAoffense) {
			selectedPlay_def.transform.localEulerAngles = new Vector3 (0, 0, 0);
			selectedPlay_def.transform.position = new Vector3 (scrimmageLine.position.x, selectedPlay_def.transform.position.y, 
				scrimmageLine.position.z);
		} else {
			selectedPlay_def.transform.localEulerAngles = new Vector3 (0f, 180f, 0);
			selectedPlay_def.transform.position = new Vector3 (scrimmageLine.position.x, selectedPlay_def.transform.position.y, 
				scrimmageLine.position.z);
		} // end of if else
	} // end of setPlayPosition


	/// <summary>
	/// Opening the playbook dims the field and lets the AI choose its play then, unless
	/// preventAIplay blocks it. In training the light also swings to the offense's side at half
	/// strength.
	/// </summary>
	public void playbookOpened () {
		isPlaybook = true;
		fieldFSM.Fsm.Event (darken);

		if (!preventAIplay) {
			getAIplay ();
		}

		mainCamScript.isUserOffense = isTeamAoffense;
		if (isTraining) {
			if (isTeamAoffense) {
				mainLight.transform.localEulerAngles = new Vector3 (60f, 0f, 0f);
			} else {
				mainLight.transform.localEulerAngles = new Vector3 (120f, 0f, 0f);
			}
			Light main_light_comp = mainLight.GetComponent<Light> ();
			main_light_comp.intensity = lightIntensity * 0.5f;
		}
	} // end of playbookOpened


	/// <summary>
	/// Closing the playbook brightens the field and restores training light strength.
	/// </summary>
	public void playbookClosed () {
		isPlaybook = false;
		fieldFSM.Fsm.Event (lighten);

		if (isTraining) {
			Light main_light_comp = mainLight.GetComponent<Light> ();
			main_light_comp.intensity = lightIntensity;
		}
	} // end of playbookClosed


	/// <summary>
	/// Yards from the old line to the new spot in the offense's direction, both clamped to the goal
	/// lines. Team A from 0 to 4.575 gains +5; team B over the same move loses 5.
	/// </summary>
	private void calcYardsGained (float lastPos, float newProgressPos) {
		lastPos = Mathf.Clamp (lastPos, -endZoneZ, endZoneZ);
		newProgressPos = Mathf.Clamp (newProgressPos, -endZoneZ, endZoneZ);

		if (isTeamAoffense) {
			yardsGained = (newProgressPos - lastPos);
		} else {
			yardsGained = (lastPos - newProgressPos);
		} // end of if else

		yardsGained /= mPerYd;
	} // end of calcYardsGained


	/// <summary>
	/// Yards from the line to the first-down line in the offense's direction, both clamped to the
	/// goal lines; 9.15 units gives 10 yards.
	/// </summary>
	private void calcYardsToGo (float scrimmageZ, float firstDownGoalZ) {
		firstDownGoalZ = Mathf.Clamp (firstDownGoalZ, -endZoneZ, endZoneZ);
		scrimmageZ = Mathf.Clamp (scrimmageZ, -endZoneZ, endZoneZ);

		if (isTeamAoffense) {
			yardsToGo = (firstDownGoalZ - scrimmageZ);
		} else {
			yardsToGo = (scrimmageZ - firstDownGoalZ);
		} // end of if else
		yardsToGo /= mPerYd;
	} // end of calcYardsToGo


	/// <summary>
	/// Loads both teams' skills clamped to the saved maximum, applies the difficulty bonus, pushes
	/// them into the players and redoes the field goal range.
	/// </summary>
	public void getSKills() {
		maxSkillLevel = PlayerPrefs.GetInt ("savedMaxSkillLevels");

		receiveSKillA = Mathf.Clamp (PlayerPrefs.GetInt ("receiveSKillA"), 0, maxSkillLevel);
		passAccSkillA = Mathf.Clamp (PlayerPrefs.GetInt ("passAccSkillA"), 0, maxSkillLevel);
		passPowSkillA = Mathf.Clamp (PlayerPrefs.GetInt ("passPowSkillA"), 0, maxSkillLevel);
		passIQteamA = Mathf.Clamp (PlayerPrefs.GetInt ("passIQteamA"), 0, maxSkillLevel);
		passDefenseA = Mathf.Clamp (PlayerPrefs.GetInt ("passDefenseA"), 0, maxSkillLevel);
		defLineSkillA = Mathf.Clamp (PlayerPrefs.GetInt ("defLineSkillA"), 0, maxSkillLevel);
		offLineSkillA = Mathf.Clamp (PlayerPrefs.GetInt ("offLineSkillA"), 0, maxSkillLevel);
		tackleSkillA = Mathf.Clamp (PlayerPrefs.GetInt ("tackleSkillA"), 0, maxSkillLevel);
		rushingSkillA = Mathf.Clamp (PlayerPrefs.GetInt ("rushingSkillA"), 0, maxSkillLevel);
		kickingSkillA = Mathf.Clamp (PlayerPrefs.GetInt ("kickingSkillA"), 0, maxSkillLevel);

		receiveSKillB = Mathf.Clamp (PlayerPrefs.GetInt ("receiveSKillB"), 0, maxSkillLevel);
		passAccSkillB = Mathf.Clamp (PlayerPrefs.GetInt ("passAccSkillB"), 0, maxSkillLevel);
		passPowSkillB = Mathf.Clamp (PlayerPrefs.GetInt ("passPowSkillB"), 0, maxSkillLevel);
		passIQteamB = Mathf.Clamp (PlayerPrefs.GetInt ("passIQteamB"), 0, maxSkillLevel);
		passDefenseB = Mathf.Clamp (PlayerPrefs.GetInt ("passDefenseB"), 0, maxSkillLevel);
		defLineSkillB = Mathf.Clamp (PlayerPrefs.GetInt ("defLineSkillB"), 0, maxSkillLevel);
		offLineSkillB = Mathf.Clamp (PlayerPrefs.GetInt ("offLineSkillB"), 0, maxSkillLevel);
		tackleSkillB = Mathf.Clamp (PlayerPrefs.GetInt ("tackleSkillB"), 0, maxSkillLevel);
		rushingSkillB = Mathf.Clamp (PlayerPrefs.GetInt ("rushingSkillB"), 0, maxSkillLevel);
		kickingSkillB = Mathf.Clamp (PlayerPrefs.GetInt ("kickingSkillB"), 0, maxSkillLevel);

		this.levelOfDiff = PlayerPrefs.GetInt ("levelOfDiff");

		adjustSkills ();

		setPlayerSkills ();
		setFieldGoalLine ();
	} // end of getSKills


	/// <summary>
	/// Difficulty tuning. Medium and hard re-read the AI's stored skills, add 1 or 2 and clamp to
	/// the maximum, so the bonus is never applied twice. They also set the play clock to 20 or 15
	/// and boost length to 1.6 or 1.4; easy leaves skills and uses 25 and 1.8.
	/// </summary>
	private void adjustSkills () {
		switch (this.levelOfDiff) {
		case 0:
			print ("Easy: Did Not adjust ai skills");
			playclock_init = 25;
            boostLength = 1.8f;
			break;
		case 1:
			receiveSKillB = Mathf.Clamp (PlayerPrefs.GetInt ("receiveSKillB") + 1, 0, maxSkillLevel);
			passAccSkillB = Mathf.Clamp (PlayerPrefs.GetInt ("passAccSkillB") + 1, 0, maxSkillLevel);
			passPowSkillB = Mathf.Clamp (PlayerPrefs.GetInt ("passPowSkillB") + 1, 0, maxSkillLevel);
			passIQteamB = Mathf.Clamp (PlayerPrefs.GetInt ("passIQteamB") + 1, 0, maxSkillLevel);
			passDefenseB = Mathf.Clamp (PlayerPrefs.GetInt ("passDefenseB") + 1, 0, maxSkillLevel);
			defLineSkillB = Mathf.Clamp (PlayerPrefs.GetInt ("defLineSkillB") + 1, 0, maxSkillLevel);
			offLineSkillB = Mathf.Clamp (PlayerPrefs.GetInt ("offLineSkillB") + 1, 0, maxSkillLevel);
			tackleSkillB = Mathf.Clamp (PlayerPrefs.GetInt ("tackleSkillB") + 1, 0, maxSkillLevel);
			rushingSkillB = Mathf.Clamp (PlayerPrefs.GetInt ("rushingSkillB") + 1, 0, maxSkillLevel);
			kickingSkillB = Mathf.Clamp (PlayerPrefs.GetInt ("kickingSkillB") + 1, 0, maxSkillLevel);
			print ("Medium: Adjusted all ai skills +1");
			playclock_init = 20;
            boostLength = 1.6f;
            break;
		case 2:
			receiveSKillB = Mathf.Clamp (PlayerPrefs.GetInt ("receiveSKillB") + 2, 0, maxSkillLevel);
			passAccSkillB = Mathf.Clamp (PlayerPrefs.GetInt ("passAccSkillB") + 2, 0, maxSkillLevel);
			passPowSkillB = Mathf.Clamp (PlayerPrefs.GetInt ("passPowSkillB") + 2, 0, maxSkillLevel);
			passIQteamB = Mathf.Clamp (PlayerPrefs.GetInt ("passIQteamB") + 2, 0, maxSkillLevel);
			passDefenseB = Mathf.Clamp (PlayerPrefs.GetInt ("passDefenseB") + 2, 0, maxSkillLevel);
			defLineSkillB = Mathf.Clamp (PlayerPrefs.GetInt ("defLineSkillB") + 2, 0, maxSkillLevel);
			offLineSkillB = Mathf.Clamp (PlayerPrefs.GetInt ("offLineSkillB") + 2, 0, maxSkillLevel);
			tackleSkillB = Mathf.Clamp (PlayerPrefs.GetInt ("tackleSkillB") + 2, 0, maxSkillLevel);
			rushingSkillB = Mathf.Clamp (PlayerPrefs.GetInt ("rushingSkillB") + 2, 0, maxSkillLevel);
			kickingSkillB = Mathf.Clamp (PlayerPrefs.GetInt ("kickingSkillB") + 2, 0, maxSkillLevel);
			print ("Hard: Adjusted all ai skills +2");
			playclock_init = 15;
            boostLength = 1.4f;
            break;
		} // end of switch
	} // end of adjustSkills


	/// <summary>
	/// Writes both team names to the scoreboard.
	/// </summary>
	public void aiTeamDetail () {
		scoreboardScript.setTeamNameLabels (userTeamName, aiTeamName);
	} // end of aiTeamDetail


	/// <summary>
	/// Writes the team names and then loads skills, so team data must be set before calling.
	/// </summary>
	public void userTeamDetail () {
		scoreboardScript.setTeamNameLabels (userTeamName, aiTeamName);
		getSKills ();
	} // end of userTeamDetail


	public void toggleOffense(bool isOffense) {
		// is being called from playmaker fsm
	} // end of toggleOffense


	/// <summary>
	/// Shows run-button images on the controls.
	/// </summary>
	public void rushButtonImages() {
		if (joystick != null) {
			joystickFSM.Fsm.Event (rushingImages);
		} // end of null if
	} // end of rushButtonImages


	/// <summary>
	/// Shows the net behind whichever team is on defense: aiNet while the user has the ball,
	/// userNet otherwise.
	/// </summary>
	private void disableNet () {
		if (isTeamAoffense) {
			if (userNet != null) {
				userNet.SetActive (false);
			} // end of null if
			if (aiNet != null) {
				aiNet.SetActive (true);
			} // end of null if
		} else {
			if (userNet != null) {
				userNet.SetActive (true);
			} // end of null if
			if (aiNet != null) {
				aiNet.SetActive (false);
			} // end of null if
		} // end of if else
	} // end of netDisable


	public void snapDone () {
		mainCamScript.snapDone ();
	} // end of snapDone

	/// <summary>
	/// Turns camera z-following on or off and marks the ball as kicked for the camera.
	/// </summary>
	public void set_zFollow(bool enables) {
		if (enables) {
			mainCamScript.followZ_enabled = true;
		} else {
			mainCamScript.followZ_enabled = false;
		} // end of if else
		mainCamScript.kicked = true;
	} // end of set_zFollow


	/// <summary>
	/// Freezes every player of both teams.
	/// </summary>
	public void forceAllIdle () {
		foreach (GameObject player in playersA) {
			if (player != null) {
				playerControl playerControlScript = player.GetComponent<playerControl> ();
				playerControlScript.forceStop = true;
			} // end of if
		} // end of foreach
		foreach (GameObject player in playersB) {
			if (player != null) {
				playerControl playerControlScript = player.GetComponent<playerControl> ();
				playerControlScript.forceStop = true;
			} // end of if
		} // end of foreach
	} // end of forceAllIdle


	/// <summary>
	/// Restores the ball collider that kickoff setup turned off.
	/// </summary>
	private void ballColliderOn () {
		CapsuleCollider ballCollider = football.GetComponent<CapsuleCollider> ();
		ballCollider.enabled = true;		
	} // end of ballColliderOn


	private void ballColliderOff () {
		CapsuleCollider ballCollider = football.GetComponent<CapsuleCollider> ();
		ballCollider.enabled = false;		
	} // end of ballColliderOff


	/// <summary>
	/// Half the time the user wins the toss and the menu decides who receives. Otherwise the AI
	/// wins and who receives is random.
	/// </summary>
	void coinToss () {
		// When the user wins, possession is left as it is and the menu decides; when the AI wins,
		// which team is on offense is a coin flip.
		bool userWinsToss = false;
		if (Random.Range (0f, 1f) > 0.5f) {
			userWinsToss = true;
		}
		if (!userWinsToss) {
			if (Random.Range (0f, 1f) > 0.5f) {
				isTeamAoffense = true;
			} else {
				isTeamAoffense = false;
			} // end of if else
		} // end of if else

		gameMenuScript.coinToss (userWinsToss, userTeamName, aiTeamName);
		disablePlayClocks ();
	} // end of coinToss


	/// <summary>
	/// Puts the ball 15 yards from midfield on the kicking team's side (-13.725 for team A, +13.725
	/// for team B), centred, then optionally opens the playbook.
	/// </summary>
	public void doKickoff(bool openPlayBook) {
		float setBall_z = -15f * mPerYd;
		if (!isTeamAoffense) {
			setBall_z = -setBall_z;
		} // end of if
		setScrimmageLine (setBall_z, 0f);
		setBall ();
		gameMenuScript.isUserOffense = isTeamAoffense;
		gameMenuScript.isKickoff = isKickoff;
		fcScript.isKickoff = isKickoff;

		if (openPlayBook) {
			openPlaybook ();
		}
	} // end of doKickoff


	/// <summary>
	/// Opens the playbook as if the user pressed its button.
	/// </summary>
	public void openPlaybook () {
		gameMenuScript.playbookButtonPress ();
	} // end of openPlaybook


	/// <summary>
	/// Releases every player at the kick so kickoff coverage and returns start moving.
	/// </summary>
	public void signalKickoff () {
		foreach (GameObject player in playersA) {
			if (player != null) {
				playerControl playerControlScript = player.GetComponent<playerControl> ();
				playerControlScript.getSlowDownFactor ();
				playerControlScript.forceStop = false;
			} // end of if
		} // end of foreach
		foreach (GameObject player in playersB) {
			if (player != null) {
				playerControl playerControlScript = player.GetComponent<playerControl> ();
				playerControlScript.getSlowDownFactor ();
				playerControlScript.forceStop = false;
			} // end of if
		} // end of foreach
	} // end of signalKickoff


	/// <summary>
	/// Maps kick offense codes 200, 201 and 202 to coverage codes 300, 301 and 302; any other code
	/// gives 0, which activatePlay reads as keep the AI's own defense.
	/// </summary>
	public int defenseToUse (int offensePlay) {
		int defensePlay = 0;
		switch (offensePlay) {
		case 200:
			defensePlay = 300;
			break;
		case 201:
			defensePlay = 301;
			break;
		case 202:
			defensePlay = 302;
			break;
		} // end of switch
		return defensePlay;
	} // end of defenseToUse


	/// <summary>
	/// Handles a change of possession during play. Two-point tries and training drills after index
	/// 1 just end the play. Otherwise players switch sides, returners are flagged after punts and
	/// kickoffs, statistics and return spots are recorded, the user gets a new player and controls,
	/// and the down resets to first.
	/// </summary>
	public void turnover (bool teamA_ball) {
		if (twoPtConv) {
			pauseClockEvent = false;
			if (debugOn) {
				whistle ("debug: Turnover, no 2 point conversion", false, false, 0, 0, false,
					false, false, false, false, false);
			} else {
				whistle ("Missed 2 pt conversion", false, false, 0, 0, false,
					false, false, false, false, false);
			}
		} else if (isTraining && trainingIndex > 1) {
			pauseClockEvent = false;
			if (debugOn) {
				whistle ("debug: Training Turnover, play ends", false, false, 0, 0, false,
					false, false, false, false, false);
			} else {
				whistle ("Play Ends", false, false, 0, 0, false,
					false, false, false, false, false);
			}
		} else {
			// The new offense stops tackling; after any kick but a field goal its players also
			// become kick returners.
			isTeamAoffense = teamA_ball;

			foreach (GameObject player in playersA) {
				if (player != null) {
					playerControl playerControlScript = player.GetComponent<playerControl> ();
					playerControlScript.isOffense = isTeamAoffense;
					if (isTeamAoffense) {
						// you are kicker
						playerControlScript.tackling = false;
						playerControlScript.goTackle = false;
						if (isKick && kickIndex != 2) {
							playerControlScript.isKickReturn = true;
							kickReturnPos = football.transform.position;
						} // end of kick index if
					} // end of if
					playerControlScript.isKick = false;
					playerControlScript.kickIndex = 0;
					playerControlScript.useWaypoints = false;
				} // end of if
			} // end of foreach
			foreach (GameObject player in playersB) {
				if (player != null) {
					playerControl playerControlScript = player.GetComponent<playerControl> ();
					playerControlScript.isOffense = !isTeamAoffense;
					if (!isTeamAoffense) {
						// you are kicker
						playerControlScript.tackling = false;
						playerControlScript.goTackle = false;
						if (isKick && kickIndex != 2) {
							playerControlScript.isKickReturn = true;
							kickReturnPos = football.transform.position;
						} // end of kick index if
					} // end of if
					playerControlScript.isKick = false;
					playerControlScript.kickIndex = 0;
					playerControlScript.useWaypoints = false;
				} // end of if
			} // end of foreach

			// On offense the user steers player 1. On defense it starts at 9, or after a kick the
			// defender nearest the ball carrier.
			if (isTeamAoffense) {
				currentUserPlayer = 1;
				mainCamScript.isUserOffense = true;
			} else {
				currentUserPlayer = 9;
				if (isKick) {
					nearestPlayer (hasBall.transform.position);
				}
				mainCamScript.isUserOffense = false;
			} // end of if else

			mainCamScript.zoomIn (true);

			// Kick statistics: punt returns and punt distance from the scrimmage spot to the
			// catch, or kickoff returns, with the catch spot saved for return yards.
			if (isKick) {
				switch (kickIndex) {
				case 1:
					print ("punt caught, " + isTeamAoffense);
					if (isTeamAoffense) {
						punt_returns_A += 1;
					} else {
						punt_returns_B += 1;
					} // end of if else
					kickReturnPos = football.transform.position;
					calcPuntYds = false;
					// The punt distance in yards, from the line of scrimmage to the return spot.
					int punt_y = Mathf.RoundToInt (Vector3.Distance (kickReturnPos, kickScrimPos) / mPerYd);
					if (isTeamAoffense) {
						punt_yds_B += punt_y;
					} else {
						punt_yds_A += punt_y;
					} // end of if
					break;
				// A caught or fumbled field goal is logged but counted nowhere.
				case 2:
					// fumbled or caught field goal
					print("field goal blocked and caught");
					break;
				case 3:
					print ("kickoff caught");
					// fumbled or caught kickoff
					if (isTeamAoffense) {
						ko_returns_A += 1;
					} else {
						ko_returns_B += 1;
					} // end of if else
					kickReturnPos = football.transform.position;
					break;
				} // end of switch
			} else {
				print ("turnover");
			} // end of if else

			// Controls come back at once for the return, with images for the user's new side.
			if (joystick != null) {
				joystick.SetActive (true);
				boostObject.SetActive (true);
				joystickScript.ResetJoystick ();

				if (isTeamAoffense) {
					joystickFSM.Fsm.Event (enableButt3);
					joystickFSM.Fsm.Event (rushingImages);
				} else {
					joystickFSM.Fsm.Event (disableButt3);
					joystickFSM.Fsm.Event(defenseImages);
				} // end of if else
			} // end of null if

			disableNet ();

			// After a kick, learning is skipped for this play. After other turnovers the tracking
			// marks the AI's play with the turnover.
			if (isKick) {
				// After a kick the next whistle skips learning; other turnovers are recorded
				// against the AI's play.
				ignoreTracking = true;
				isKick = false;
				kickIndex = 0;
			} else {
				wasTurnover = true;
			}// end of isKick

			resetBoost ();
			downIndex = 1;
			forceFirstDown = true;
		} // end of if else
	} // end of turnover


	/// <summary>
	/// Ends the play as a touchback: players drop kick roles, the user's default player is set for
	/// the possession, and whistle moves the ball to the 25-yard spot with a first down.
	/// </summary>
	public void touchback(bool switchOffense) {
		foreach (GameObject player in playersA) {
			if (player != null) {
				playerControl playerControlScript = player.GetComponent<playerControl> ();
				playerControlScript.isOffense = isTeamAoffense;
				if (isTeamAoffense) {
					playerControlScript.tackling = false;
					playerControlScript.goTackle = false;
				} // end of if
				playerControlScript.isKick = false;
				playerControlScript.kickIndex = 0;
				playerControlScript.useWaypoints = false;
			} // end of if
		} // end of foreach
		foreach (GameObject player in playersB) {
			if (player != null) {
				playerControl playerControlScript = player.GetComponent<playerControl> ();
				playerControlScript.isOffense = !isTeamAoffense;
				if (!isTeamAoffense) {
					playerControlScript.tackling = false;
					playerControlScript.goTackle = false;
				} // end of if
				playerControlScript.isKick = false;
				playerControlScript.kickIndex = 0;
				playerControlScript.useWaypoints = false;
			} // end of if
		} // end of foreach

		if (isTeamAoffense) {
			currentUserPlayer = 1;
		} else {
			currentUserPlayer = 9;
		} // end of if else

		print ("touchback");
		isTouchback = true;
		if (debugOn) {
			whistle ("debug: Loose Ball Touchback", false, false, 0, 0, false, 
				false, false, false, false, switchOffense);
		} else {
			whistle ("Touchback", false, false, 0, 0, false, 
				false, false, false, false, switchOffense);
		}
	} // end of touchback


	/// <summary>
	/// Ends the play as a safety; whistle awards 2 points to the other team and sets up the free
	/// kick.
	/// </summary>
	public void safety () {
		isSafety = true;
		print ("safety");
		if (debugOn) {
			whistle ("debug: Safety", false, false, 0, 0, false, 
				false, false, false, false, false);
		} else {
			whistle ("Safety", false, false, 0, 0, false, 
				false, false, false, false, false);
		}
	} // end of safety


	/// <summary>
	/// The user's forced whistle ends the play at the ball's spot as a normal down and releases any
	/// quarter change held for a conversion.
	/// </summary>
	public void forcedWhistle () {
		pauseClockEvent = false;
		if (debugOn) {
			whistle ("debug: User forced whistle", false, false, football.transform.position.z, 0, false, 
				false, false, false, false, false);
		} else {
			whistle ("Forced Whistle", false, false, football.transform.position.z, 0, false, 
				false, false, false, false, false);
		}
	} // end of forceWhistle


	/// <summary>
	/// A user timeout uses one of team A's timeouts and repeats the down without moving the ball.
	/// </summary>
	public void timeout () {
		scoreboardScript.useTimeout_teamA ();
		isTimeout = true;
		if (debugOn) {
			whistle ("debug: Timeout " + userTeamName, false, false, football.transform.position.z, 0, false,
				true, false, false, false, false);
		} else {
			whistle ("Timeout " + userTeamName, false, false, football.transform.position.z, 0, false,
				true, false, false, false, false);
		}
	} // end of timeout


	/// <summary>
	/// The AI timeout uses one of team B's and works the same way.
	/// </summary>
	public void timeout_ai () {
		scoreboardScript.useTimeout_teamB ();
		isTimeout = true;
		if (debugOn) {
			whistle ("debug: Timeout " + aiTeamName, false, false, football.transform.position.z, 0, false,
				true, false, false, false, false);
		} else {
			whistle ("Timeout " + aiTeamName, false, false, football.transform.position.z, 0, false,
				true, false, false, false, false);
		}
	} // end of timeout_ai


	/// <summary>
	/// Turns the field 180 degrees each quarter. Quarters 2 and 4 may show an ad; quarter 3 also
	/// resets timeouts, ends hurry-up and sets up the second-half kickoff. Unless the stored
	/// interstitialAd value equals 12345, the ad is shown.
	/// </summary>
	public void quarter_setup () {
		gameMenuScript.disableScoreText ();

		field.transform.localEulerAngles = new Vector3 (0, field.transform.localEulerAngles.y + 180f, 0);

		if (quarter == 2 || quarter == 4) {
			if (PlayerPrefs.GetInt ("interstitialAd") != 12345) {
				gameMenuScript.showDefaultAd ();
			} // end of ad if
		} else if (quarter == 3) {
			scoreboardScript.resetTimeouts ();

			hurryUpMode = false;
			scoreboardScript.hurryUpMode = false;
			isKickoff = true;
			disablePlayClocks ();

			// The team that kicked first receives now: 0 makes team A the kicking side (offense on
			// kickoffs), 1 makes team B.
			if (teamA_kicked_1st == 0) {
				isTeamAoffense = true;
			} else if (teamA_kicked_1st == 1) {
				isTeamAoffense = false;
			} // end of if else

			doKickoff (false);

			if (PlayerPrefs.GetInt ("interstitialAd") != 12345) {
				gameMenuScript.showDefaultAd ();
			} // end of ad if
		} // end of if else

		gameEventFSM.Fsm.Event ("quarterIsSetup");
	} // end of quarter_setup


	/// <summary>
	/// Shows the end summary; training also stops its background audio.
	/// </summary>
	public void activateSummary () {
		gameMenuScript.disableScoreText ();
		gameMenuScript.activateSummary ();
		gameMenuScript.clearCall ();

		if (isTraining) {
			audioControlScript.disableAmbient ();
		}
	} // end of activateSummary


	/// <summary>
	/// A new game or training index 1 starts with kickoff, coin toss and ball placement. A resumed
	/// game opens the playbook, and other drills start the training state machine.
	/// </summary>
	public void beginGame () {
		bool beginGame = false;
		if (!isTraining) {
			if (isNewgame) {
				beginGame = true;
			} else {
				gameMenuScript.playbookButtonPress ();
			} // end of if based on isNewgame
		} else {
			if (trainingIndex == 1) {
				beginGame = true;
			} else {
				disablePlayClocks ();
				trainingManagerScript.enableTraining_fsm ();
			} // end of index if
		} // end of isTraining if

		if (beginGame) {
			isKickoff = true;
			gameMenuScript.disablePauseButt ();

			coinToss ();
			setBall ();
		} // end of if
	} // end of beginGame


	/// <summary>
	/// On a kickoff the kicking team is the offense, so team A kicked first exactly when it is the
	/// offense here; the value is saved for a resumed second half.
	/// </summary>
	public void kickAfterToss () {
		if (isTeamAoffense) {
			teamA_kicked_1st = 1;
		} else {
			teamA_kicked_1st = 0;
		} // end of if else

		PlayerPrefs.SetInt ("A_kickedFirst", teamA_kicked_1st);
		doKickoff (true);
	} // end of kickAfterToss


	/// <summary>
	/// Fills the ring buffers with sentinels: play 1000 matches no real code, offensive yards of
	/// -100 rank below any real result and defensive yards of 100 rank above any.
	/// </summary>
	private void initializeTracking () {
		for (int ii = 0; ii < aiPassTracker.Length; ++ii) {
			aiPassTracker [ii] = 1000;
		} // end of ii loop
		for (int ii = 0; ii < aiPassYards.Length; ++ii) {
			aiPassYards [ii] = -100f;
		} // end of ii loop

		for (int ii = 0; ii < aiRunTracker.Length; ++ii) {
			aiRunTracker [ii] = 1000;
		} // end of ii loop
		for (int ii = 0; ii < aiRunYards.Length; ++ii) {
			aiRunYards [ii] = -100f;
		} // end of ii loop

		for (int ii = 0; ii < aiDefenseTracker.Length; ++ii) {
			aiDefenseTracker [ii] = 1000;
		} // end of ii loop
		for (int ii = 0; ii < aiDefenseYards.Length; ++ii) {
			aiDefenseYards [ii] = 100f;
		} // end of ii loop
	} // end of initializeTracking


	/// <summary>
	/// Records the finished play in fixed-size ring buffers that the AI's play choice learns from.
	/// The index wraps at learnCount_off or learnCount_def, so the arrays must be at least that
	/// long. A turnover is stored as -20 yards: the worst mark for an offensive play, the best
	/// for a defensive one.
	/// </summary>
	private void playTracking (bool was_offense) {
		if (wasTurnover) {
			// A turnover credits the other side's buffer: an AI pass picked off by the user is
			// stored as the defense-side row flipped, and vice versa.
			was_offense = !was_offense;
		}

		if (was_offense) {
			if (isPassPlay) {
				// Clamping keeps the stored code inside its category, 100 to 199 for passes and 0
				// to 99 for runs.
				aiPassTracker [trackPass_off] = Mathf.Clamp (currentAIplayIndex, 100, 199);
				if (wasTurnover) {
					aiPassYards [trackPass_off] = -20f;
				} else {
					aiPassYards [trackPass_off] = yardsGained;
				}
				trackPass_off += 1;
				if (trackPass_off >= learnCount_off) {
					trackPass_off = 0;
				} // end of if
			} else {
				aiRunTracker [trackRun_off] = Mathf.Clamp (currentAIplayIndex, 0, 99);
				if (wasTurnover) {
					aiRunYards [trackRun_off] = -20f;
				} else {
					aiRunYards [trackRun_off] = yardsGained;
				}
				trackRun_off += 1;
				if (trackRun_off >= learnCount_off) {
					trackRun_off = 0;
				} // end of if
			} // end of if
		} else {
			// Goal-line stands are not recorded, so short fields do not make a defense look better
			// than it is.
			if (!isGoalLine) {
				aiDefenseTracker [trackIndex_def] = Mathf.Clamp (currentAIplayIndex, 200, 299);
				if (wasTurnover) {
					aiDefenseYards [trackIndex_def] = -20f;
				} else {
					aiDefenseYards [trackIndex_def] = yardsGained;
				}
				trackIndex_def += 1;
				if (trackIndex_def >= learnCount_def) {
					trackIndex_def = 0;
				} // end of if
			} // end of is goal if
		} // end of if else
	} // end of playTracking


	// remember this is for offense
	private int bestPlay_off (bool needPass) {
		// Returns one of the two best distinct plays by recorded yards, at even odds. With nothing
		// recorded the sentinel 1000 wins the first pass and every slot matches it, so both are
		// 1000. With one real play, the second is a sentinel at -100 and the coin flip may return
		// 1000, which callers treat as none.
		int returnPlay = 0;
		int play_one = 1000;
		int play_two = 1000;
		float yards_one = -1000;
		float yards_two = -1000;

		if (needPass) {
			for (int ii = 0; ii < learnCount_off; ++ii) {
				int playHolder = aiPassTracker [ii];
				float yardsHolder = aiPassYards [ii];
				if (yardsHolder > yards_one) {
					play_one = playHolder;
					yards_one = yardsHolder;
				} // end of if
			} // end of ii loop
			// get dif play than one
			for (int ii = 0; ii < learnCount_off; ++ii) {
				int playHolder = aiPassTracker [ii];
				float yardsHolder = aiPassYards [ii];
				if (yardsHolder > yards_two) {
					if (playHolder != play_one) {
						play_two = playHolder;
						yards_two = yardsHolder;
					} // end of if
				} // end of if dif play than one
			} // end of ii loop
		} else {
			for (int ii = 0; ii < learnCount_off; ++ii) {
				int playHolder = aiRunTracker [ii];
				float yardsHolder = aiRunYards [ii];
				if (yardsHolder > yards_one) {
					play_one = playHolder;
					yards_one = yardsHolder;
				} // end of if
			} // end of ii loop
			// get dif play than one
			for (int ii = 0; ii < learnCount_off; ++ii) {
				int playHolder = aiRunTracker [ii];
				float yardsHolder = aiRunYards [ii];
				if (yardsHolder > yards_two) {
					if (playHolder != play_one) {
						play_two = playHolder;
						yards_two = yardsHolder;
					} // end of if
				} // end of if dif play than one
			} // end of ii loop
		} // end of needPass if/else

		if (Random.Range (0f, 1f) > 0.5f) {
			returnPlay = play_one;
		} else {
			returnPlay = play_two;
		}

		print ("best plays are " + play_one + " and " + play_two);

		return returnPlay;
	} // end of bestPlay_off


	/// <summary>
	/// Takes the best pass and the best run from memory. When both beat yardsToGo it picks one at
	/// random, otherwise it takes the run if it beats it and the pass if not. Unfilled memory
	/// returns 1000.
	/// </summary>
	private int bestLongPlay () {
		int returnPlay = 0;
		int play_one = 1000;
		int play_two = 1000;
		float yards_one = -1000;
		float yards_two = -1000;

		for (int ii = 0; ii < learnCount_off; ++ii) {
			int playHolder = aiPassTracker [ii];
			float yardsHolder = aiPassYards [ii];
			if (yardsHolder > yards_one) {
				play_one = playHolder;
				yards_one = yardsHolder;
			} // end of if
		} // end of ii loop
		for (int ii = 0; ii < learnCount_off; ++ii) {
			int playHolder = aiRunTracker [ii];
			float yardsHolder = aiRunYards [ii];
			if (yardsHolder > yards_two) {
				play_two = playHolder;
				yards_two = yardsHolder;
			} // end of if
		} // end of ii loop

		if (yards_one > yardsToGo && yards_two > yardsToGo) {
			if (Random.Range (0f, 1f) > 0.5f) {
				returnPlay = play_one;
			} else {
				returnPlay = play_two;
			}
		} else if (yards_two > yardsToGo) {
			returnPlay = play_two;
		} else {
			returnPlay = play_one;
		} // end of if

		print ("best plays are " + play_one + " and " + play_two);

		return returnPlay;
	} // end of bestLongPlay


	// remember this is for defense
	private int bestPlay_def () {
		// Returns the defense with the fewest recorded yards against it, or 1000 when only
		// sentinels (100 yards) are stored.
		int returnPlay = 0;
		int play_one = 1000;
		float yards_one = 1000;

		for (int ii = 0; ii < learnCount_def; ++ii) {
			int playHolder = aiDefenseTracker [ii];
			float yardsHolder = aiDefenseYards [ii];
			if (yardsHolder < yards_one) {
				play_one = playHolder;
				yards_one = yardsHolder;
			} // end of if
		} // end of ii loop
		returnPlay = play_one;
		print ("best def play is " + play_one);
		return returnPlay;
	} // end of bestPlay_def


	/// <summary>
	/// Random.Range with integers excludes the top, so this gives pass codes 100 to 106.
	/// </summary>
	private int randomPassPlay () {
		return Random.Range (100, 107);
	} // end of randomPassPlay


	/// <summary>
	/// Run codes 0 to 5, which includes the keeper play 4.
	/// </summary>
	private int randomRunPlay () {
		return Random.Range (0, 6);
	} // end of randomRunPlay


	/// <summary>
	/// Hurry-up is on when the AI is tied or behind with under a minute left in the second or
	/// fourth quarter.
	/// </summary>
	public void checkHurryUp () {
		if (teamB_score <= teamA_score && scoreboardScript.minutesLeft < 1 && (quarter == 2 || quarter == 4)) {
			hurryUpMode = true;
			scoreboardScript.hurryUpMode = true;
		} else {
			hurryUpMode = false;
			scoreboardScript.hurryUpMode = false;
		} // end of if/else
	} // end of checkHurryUp


	/// <summary>
	/// True when the code appears anywhere in the remembered defenses.
	/// </summary>
	private bool wasDefPlayUsed (int playToCheck) {
		bool answer = false;
		for (int ii = 0; ii < learnCount_def; ++ii) {
			if ((playToCheck == aiDefenseTracker [ii])) {
				answer = true;
			}
		} // end of ii loop
		return answer;
	} // end of wasPlayUsed


	/// <summary>
	/// Pass and run lookups scan only the first learnCount_off slots.
	/// </summary>
	private bool wasPassUsed (int playToCheck) {
		bool answer = false;
		for (int ii = 0; ii < learnCount_off; ++ii) {
			if ((playToCheck == aiPassTracker [ii])) {
				answer = true;
			}
		} // end of ii loop
		return answer;
	} // end of wasPlayUsed


	private bool wasRunUsed (int playToCheck) {
		bool answer = false;
		for (int ii = 0; ii < learnCount_off; ++ii) {
			if ((playToCheck == aiRunTracker [ii])) {
				answer = true;
			}
		} // end of ii loop
		return answer;
	} // end of wasPlayUsed


	/// <summary>
	/// Clears the play's points and combo before a new play or a dead-ball event.
	/// </summary>
	private void resetPoints () {
		newPoints = 0;
		comboMult = 0;
	} // end of resetPoints


	/// <summary>
	/// Debug finish: sets random points and scores, then the next whistle ends the game through the
	/// usual payout and summary.
	/// </summary>
	public void forceWin () {
		newPoints = Random.Range (50000, 100000);
		teamA_score = Random.Range (21, 42);
		teamB_score = Random.Range (0, 20);
		forceGameEnd = true;
		print ("forcing a user win next whistle");
	} // end of forceWin


	public void forceLoss () {
		newPoints = Random.Range (50000, 100000);
		teamB_score = Random.Range (21, 42);
		teamA_score = Random.Range (0, 20);
		forceGameEnd = true;
		print ("forcing a user loss next whistle");
	} // end of forceLoss


	/// <summary>
	/// Debug halftime: the next whistle jumps to quarter 3.
	/// </summary>
	public void forceHalf () {
		forceHalftime = true;
		print ("force half time next whistle");
	} // end of forceHalf


	public void forceTie () {
		newPoints = Random.Range (50000, 100000);
		int sameScore = Random.Range (21, 42);
		teamA_score = sameScore;
		teamB_score = sameScore;
		forceGameEnd = true;
		print ("forcing a user tie next whistle");
	} // end of forceTie


	/// <summary>
	/// Sets the stadium look for the chosen bowl or training: textures, field colours for the
	/// darken and lighten events, light angle, colour and strength, and background colour. Bowls
	/// 500 and above change nothing. It yields one frame so it can run as a coroutine.
	/// </summary>
	public IEnumerator loadStadium () {
		bowlIndex = PlayerPrefs.GetInt ("currentBowlIndex");

		Renderer fieldRend = field.GetComponent<Renderer> ();
		Renderer stadRend = stadium.GetComponent<Renderer> ();
		mainLight = GameObject.FindWithTag ("mainLight");
		Light lightComponent = mainLight.GetComponent<Light> ();
		GameObject crowd = GameObject.FindWithTag ("crowds");
		crowdLeft = crowd.transform.Find ("left").gameObject;
		crowdRight = crowd.transform.Find ("right").gameObject;
		crowdFront = crowd.transform.Find ("front").gameObject;
		crowdBack = crowd.transform.Find ("back").gameObject;
		Color maxFieldColor = Color.white;
		Camera mainCam = GameObject.FindWithTag ("MainCamera").GetComponent<Camera> ();

		if (isTraining) {
			RenderSettings.ambientLight = new Color (0.85f, 0.85f, 0.85f);
			fieldRend.material.mainTexture = Resources.Load ("trainingFieldTex") as Texture;
			maxFieldColor = new Color (1f, 1f, 1f);
			fieldRend.material.color = maxFieldColor;
			fieldFSM.FsmVariables.GetFsmColor ("lightColor").Value = maxFieldColor;
			fieldFSM.FsmVariables.GetFsmColor ("darkColor").Value = new Color (155f / 255f, 155f / 255f, 155f / 255f);

			stadRend.material.mainTexture = Resources.Load ("trainStadiumTex") as Texture;
			mainLight.transform.localEulerAngles = new Vector3 (60f, 0f, 0f);
			lightComponent.color = new Color (0.88f, 240f / 255f, 1f);
			lightIntensity = 2.5f;
			lightComponent.intensity = lightIntensity;

			mainCam.backgroundColor = new Color (0.864f, 253f / 255f, 1f);

			crowd.SetActive (false);
		} else {
			switch (bowlIndex) {
			case 100:
				// sunrise
				RenderSettings.ambientLight = new Color (0.92f, 1f, 1f);
				fieldRend.material.mainTexture = Resources.Load ("sunriseBowlTex") as Texture;
				maxFieldColor = new Color (170f / 255f, 170f / 255f, 170f / 255f);
				fieldRend.material.color = maxFieldColor;
				fieldFSM.FsmVariables.GetFsmColor ("lightColor").Value = maxFieldColor;
				fieldFSM.FsmVariables.GetFsmColor ("darkColor").Value = new Color (70f / 255f, 70f / 255f, 70f / 255f);

				stadRend.material.mainTexture = Resources.Load ("sunriseStadiumTex") as Texture;
				mainLight.transform.localEulerAngles = new Vector3 (44f, -69.4f, -78.3f);
				lightComponent.color = new Color (1f, 1f, 169f / 255f);
				lightIntensity = 2.7f;
				lightComponent.intensity = lightIntensity;

				mainCam.backgroundColor = new Color (0.864f, 253f / 255f, 1f);
				break;
			case 200:
				// sunset
				RenderSettings.ambientLight = new Color (1f, 0.95f, 0.92f);
				fieldRend.material.mainTexture = Resources.Load ("sunsetBowlTex") as Texture;
				maxFieldColor = new Color (170f / 255f, 170f / 255f, 170f / 255f);
				fieldRend.material.color = maxFieldColor;
				fieldFSM.FsmVariables.GetFsmColor ("lightColor").Value = maxFieldColor;
				fieldFSM.FsmVariables.GetFsmColor ("darkColor").Value = new Color (70f / 255f, 70f / 255f, 70f / 255f);	

				stadRend.material.mainTexture = Resources.Load ("sunsetStadiumTex") as Texture;
				mainLight.transform.localEulerAngles = new Vector3 (24.3f, -218.8f, -86.2f);
				lightComponent.color = new Color (1f, 217f / 255f, 186f / 255f);
				lightIntensity = 3.2f;
				lightComponent.intensity = lightIntensity;

				mainCam.backgroundColor = new Color (0.756f, 165f / 255f, 123f / 255f);
				break;
			case 300:
				// chilly
				RenderSettings.ambientIntensity = 2.8f;
				fieldRend.material.mainTexture = Resources.Load ("chillyBowlTex") as Texture;
				maxFieldColor = new Color (1f, 1f, 1f);
				fieldRend.material.color = maxFieldColor;
				fieldFSM.FsmVariables.GetFsmColor ("lightColor").Value = maxFieldColor;
				fieldFSM.FsmVariables.GetFsmColor ("darkColor").Value = new Color (155f / 255f, 155f / 255f, 155f / 255f);

				stadRend.material.mainTexture = Resources.Load ("chillyStadiumTex") as Texture;
				mainLight.transform.localEulerAngles = new Vector3 (44f, -69.4f, -78.3f);
				lightComponent.color = new Color (181f / 255f, 238f / 255f, 1f);
				lightIntensity = 2.7f;
				lightComponent.intensity = lightIntensity;	

				mainCam.backgroundColor = new Color (0.872f, 239f / 255f, 1f);
				break;
			case 400:
				// storm
				RenderSettings.ambientIntensity = 2.8f;
				fieldRend.material.mainTexture = Resources.Load ("stormyBowlTex") as Texture;
				maxFieldColor = new Color (170f / 255f, 170f / 255f, 170f / 255f);
				fieldRend.material.color = maxFieldColor;
				fieldFSM.FsmVariables.GetFsmColor ("lightColor").Value = maxFieldColor;
				fieldFSM.FsmVariables.GetFsmColor ("darkColor").Value = new Color (155f / 255f, 155f / 255f, 155f / 255f);

				stadRend.material.mainTexture = Resources.Load ("stormyStadiumTex") as Texture;
				mainLight.transform.localEulerAngles = new Vector3 (90f, 0, 0);
				lightComponent.color = new Color (180f / 255f, 180f / 255f, 180f / 255f);
				lightIntensity = 1.2f;
				lightComponent.intensity = lightIntensity;	

				mainCam.backgroundColor = new Color (0.668f, 175f / 255f, 182f / 255f);

				// The storm bowl adds a rain effect loaded from Resources and switches the ambient
				// clip.
				GameObject storm_clone = Instantiate (Resources.Load ("rainstorm_less"), new Vector3 (0, 0, 0),
					                          Quaternion.Euler (0, 0, 0)) as GameObject;

				audioControlScript.setStormClip ();
				break;
			case 500:
				// unknown
				break;
			case 600:
				// desert
				break;
			case 700:
				// hall
				break;
			case 800:
				// tires
				break;
			case 900:
				// sewer
				break;
			case 1000:
				// The End
				break;
			} // end of bowlIndex switch
		} // end of if else
		print ("stadium loaded");
		yield return null;
	} // end of loadStadium


	/// <summary>
	/// Saves points and cash, and outside training the full game: scores, timeouts, statistics,
	/// clock and field position. During live play the spot is where the ball is now; otherwise it
	/// is the current lines.
	/// </summary>
	public void saveFootballGame () {
		PlayerPrefs.SetInt ("overallScore", overallScore);
		PlayerPrefs.SetInt ("inGameCash", inGameCash);
		if (!isTraining) {
			PlayerPrefs.SetInt ("gameScore", gameScore);

			PlayerPrefs.SetInt ("teamA_score", teamA_score);
			PlayerPrefs.SetInt ("teamB_score", teamB_score);
			PlayerPrefs.SetInt ("teamA_timeouts", scoreboardScript.teamA_TOsLeft);
			PlayerPrefs.SetInt ("teamB_timeouts", scoreboardScript.teamB_TOsLeft);
			PlayerPrefs.SetInt ("A_kickedFirst", teamA_kicked_1st);

			PlayerPrefs.SetInt ("pass_att_A", pass_att_A);
			PlayerPrefs.SetInt ("pass_comp_A", pass_comp_A);
			PlayerPrefs.SetInt ("pass_yds_A", pass_yds_A);
			PlayerPrefs.SetInt ("pass_td_A", pass_td_A);
			PlayerPrefs.SetInt ("pass_intercept_A", pass_intercept_A);
			PlayerPrefs.SetInt ("qb_sacked_A", qb_sacked_A);
			PlayerPrefs.SetInt ("rush_att_A", rush_att_A);
			PlayerPrefs.SetInt ("rush_yds_A", rush_yds_A);
			PlayerPrefs.SetInt ("rush_td_A", rush_td_A);
			PlayerPrefs.SetInt ("fumbles_A", fumbles_A);
			PlayerPrefs.SetInt ("down3_att_A", down3_att_A);
			PlayerPrefs.SetInt ("down3_conv_A", down3_conv_A);
			PlayerPrefs.SetInt ("2pt_att_A", two_pt_att_A);
			PlayerPrefs.SetInt ("2pt_made_A", two_pt_made_A);
			PlayerPrefs.SetInt ("tackles_A", tackles_A);
			PlayerPrefs.SetInt ("sacks_A", sacks_A);
			PlayerPrefs.SetInt ("intercepts_A", intercepts_A);
			PlayerPrefs.SetInt ("forced_fumb_A", forced_fumb_A);
			PlayerPrefs.SetInt ("ko_returns_A", ko_returns_A);
			PlayerPrefs.SetInt ("ko_ret_yds_A", ko_ret_yds_A);
			PlayerPrefs.SetInt ("punt_returns_A", punt_returns_A);
			PlayerPrefs.SetInt ("punt_ret_yds_A", punt_ret_yds_A);
			PlayerPrefs.SetInt ("fg_att_A", fg_att_A);
			PlayerPrefs.SetInt ("fg_made_A", fg_made_A);
			PlayerPrefs.SetInt ("xtra_att_A", xtra_att_A);
			PlayerPrefs.SetInt ("xtra_made_A", xtra_made_A);
			PlayerPrefs.SetInt ("punts_A", punts_A);
			PlayerPrefs.SetInt ("punt_yds_A", punt_yds_A);

			PlayerPrefs.SetInt ("pass_att_B", pass_att_B);
			PlayerPrefs.SetInt ("pass_comp_B", pass_comp_B);
			PlayerPrefs.SetInt ("pass_yds_B", pass_yds_B);
			PlayerPrefs.SetInt ("pass_td_B", pass_td_B);
			PlayerPrefs.SetInt ("pass_intercept_B", pass_intercept_B);
			PlayerPrefs.SetInt ("qb_sacked_B", qb_sacked_B);
			PlayerPrefs.SetInt ("rush_att_B", rush_att_B);
			PlayerPrefs.SetInt ("rush_yds_B", rush_yds_B);
			PlayerPrefs.SetInt ("rush_td_B", rush_td_B);
			PlayerPrefs.SetInt ("fumbles_B", fumbles_B);
			PlayerPrefs.SetInt ("down3_att_B", down3_att_B);
			PlayerPrefs.SetInt ("down3_conv_B", down3_conv_B);
			PlayerPrefs.SetInt ("2pt_att_B", two_pt_att_B);
			PlayerPrefs.SetInt ("2pt_made_B", two_pt_made_B);
			PlayerPrefs.SetInt ("tackles_B", tackles_B);
			PlayerPrefs.SetInt ("sacks_B", sacks_B);
			PlayerPrefs.SetInt ("intercepts_B", intercepts_B);
			PlayerPrefs.SetInt ("forced_fumb_B", forced_fumb_B);
			PlayerPrefs.SetInt ("ko_returns_B", ko_returns_B);
			PlayerPrefs.SetInt ("ko_ret_yds_B", ko_ret_yds_B);
			PlayerPrefs.SetInt ("punt_returns_B", punt_returns_B);
			PlayerPrefs.SetInt ("punt_ret_yds_B", punt_ret_yds_B);
			PlayerPrefs.SetInt ("fg_att_B", fg_att_B);
			PlayerPrefs.SetInt ("fg_made_B", fg_made_B);
			PlayerPrefs.SetInt ("xtra_att_B", xtra_att_B);
			PlayerPrefs.SetInt ("xtra_made_B", xtra_made_B);
			PlayerPrefs.SetInt ("punts_B", punts_B);
			PlayerPrefs.SetInt ("punt_yds_B", punt_yds_B);

			PlayerPrefs.SetString ("playingAgainst", aiTeamName);
			PlayerPrefs.SetInt ("quarter", quarter);
			PlayerPrefs.SetInt ("minutesLeft", scoreboardScript.minutesLeft);
			PlayerPrefs.SetInt ("secondsLeft", scoreboardScript.secondsLeft);
			if (playPhase == 1) {
				if (hasBall != null) {
					// When a player holds the ball, its z becomes the saved line and the
					// first-down line goes 10 yards beyond in the offense's direction, clamped to
					// the goal line.
					PlayerPrefs.SetFloat ("scrimmagePos", 
						Mathf.Clamp (football.transform.position.z, -endZoneZ, endZoneZ));
					float fdPos = 0f;
					if (isTeamAoffense) {
						fdPos 
						= Mathf.Clamp (football.transform.position.z + 10f * mPerYd, -endZoneZ, endZoneZ);
					} else {
						fdPos 
						= Mathf.Clamp (football.transform.position.z - 10f * mPerYd, -endZoneZ, endZoneZ);
					}
					PlayerPrefs.SetFloat ("firstDownPos", fdPos);
				} else {
					PlayerPrefs.SetFloat ("scrimmagePos", scrimmageLine.position.z);
					PlayerPrefs.SetFloat ("firstDownPos", firstDownGoalLine.position.z);
				} // end of if else
				// With the AI on offense mid-play the save always records first and 10.
				if (!isTeamAoffense) {
					PlayerPrefs.SetFloat ("ydsToGo", 10f);
					PlayerPrefs.SetInt ("downIndex", 1);
				} else {
					PlayerPrefs.SetFloat ("ydsToGo", yardsToGo);
					PlayerPrefs.SetInt ("downIndex", downIndex);
				} // end of if else
			} else {
				PlayerPrefs.SetFloat ("scrimmagePos", scrimmageLine.position.z);
				PlayerPrefs.SetFloat ("firstDownPos", firstDownGoalLine.position.z);
				PlayerPrefs.SetFloat ("ydsToGo", yardsToGo);
				PlayerPrefs.SetInt ("downIndex", downIndex);
			} // end of if else
			if (playPhase == 1 && fumbledBall) {
				PlayerPrefs.SetInt ("isTeamAoffense", 0);
			} else {
				if (isTeamAoffense) {
					PlayerPrefs.SetInt ("isTeamAoffense", 1);
				} else {
					PlayerPrefs.SetInt ("isTeamAoffense", 0);
				} // end of if
			} // end of if else
		} // end of if !isTraining

		print ("saved game status");
	} // end of saveGameStatus


	/// <summary>
	/// New game save: scores and statistics cleared, quarter 1 with 4:00 on the clock, ball at
	/// midfield and team A on offense. Outside training the scoreboard is also reset.
	/// </summary>
	private void resetFootballGame () {
		if (!isTraining) {
			PlayerPrefs.SetInt ("teamA_score", 0);
			PlayerPrefs.SetInt ("teamB_score", 0);
			PlayerPrefs.SetInt ("teamA_timeouts", 0);
			PlayerPrefs.SetInt ("teamB_timeouts", 0);
			PlayerPrefs.SetInt ("A_kickedFirst", 0);

			PlayerPrefs.SetInt ("pass_att_A", 0);
			PlayerPrefs.SetInt ("pass_comp_A", 0);
			PlayerPrefs.SetInt ("pass_yds_A", 0);
			PlayerPrefs.SetInt ("pass_td_A", 0);
			PlayerPrefs.SetInt ("pass_intercept_A", 0);
			PlayerPrefs.SetInt ("qb_sacked_A", 0);
			PlayerPrefs.SetInt ("rush_att_A", 0);
			PlayerPrefs.SetInt ("rush_yds_A", 0);
			PlayerPrefs.SetInt ("rush_td_A", 0);
			PlayerPrefs.SetInt ("fumbles_A", 0);
			PlayerPrefs.SetInt ("down3_att_A", 0);
			PlayerPrefs.SetInt ("down3_conv_A", 0);
			PlayerPrefs.SetInt ("2pt_att_A", 0);
			PlayerPrefs.SetInt ("2pt_made_A", 0);
			PlayerPrefs.SetInt ("tackles_A", 0);
			PlayerPrefs.SetInt ("sacks_A", 0);
			PlayerPrefs.SetInt ("intercepts_A", 0);
			PlayerPrefs.SetInt ("forced_fumb_A", 0);
			PlayerPrefs.SetInt ("ko_returns_A", 0);
			PlayerPrefs.SetInt ("ko_ret_yds_A", 0);
			PlayerPrefs.SetInt ("punt_returns_A", 0);
			PlayerPrefs.SetInt ("punt_ret_yds_A", 0);
			PlayerPrefs.SetInt ("fg_att_A", 0);
			PlayerPrefs.SetInt ("fg_made_A", 0);
			PlayerPrefs.SetInt ("xtra_att_A", 0);
			PlayerPrefs.SetInt ("xtra_made_A", 0);
			PlayerPrefs.SetInt ("punts_A", 0);
			PlayerPrefs.SetInt ("punt_yds_A", 0);

			PlayerPrefs.SetInt ("pass_att_B", 0);
			PlayerPrefs.SetInt ("pass_comp_B", 0);
			PlayerPrefs.SetInt ("pass_yds_B", 0);
			PlayerPrefs.SetInt ("pass_td_B", 0);
			PlayerPrefs.SetInt ("pass_intercept_B", 0);
			PlayerPrefs.SetInt ("qb_sacked_B", 0);
			PlayerPrefs.SetInt ("rush_att_B", 0);
			PlayerPrefs.SetInt ("rush_yds_B", 0);
			PlayerPrefs.SetInt ("rush_td_B", 0);
			PlayerPrefs.SetInt ("fumbles_B", 0);
			PlayerPrefs.SetInt ("down3_att_B", 0);
			PlayerPrefs.SetInt ("down3_conv_B", 0);
			PlayerPrefs.SetInt ("2pt_att_B", 0);
			PlayerPrefs.SetInt ("2pt_made_B", 0);
			PlayerPrefs.SetInt ("tackles_B", 0);
			PlayerPrefs.SetInt ("sacks_B", 0);
			PlayerPrefs.SetInt ("intercepts_B", 0);
			PlayerPrefs.SetInt ("forced_fumb_B", 0);
			PlayerPrefs.SetInt ("ko_returns_B", 0);
			PlayerPrefs.SetInt ("ko_ret_yds_B", 0);
			PlayerPrefs.SetInt ("punt_returns_B", 0);
			PlayerPrefs.SetInt ("punt_ret_yds_B", 0);
			PlayerPrefs.SetInt ("fg_att_B", 0);
			PlayerPrefs.SetInt ("fg_made_B", 0);
			PlayerPrefs.SetInt ("xtra_att_B", 0);
			PlayerPrefs.SetInt ("xtra_made_B", 0);
			PlayerPrefs.SetInt ("punts_B", 0);
			PlayerPrefs.SetInt ("punt_yds_B", 0);

			PlayerPrefs.SetInt ("gameScore", 0);
			PlayerPrefs.SetInt ("quarter", 1);
			PlayerPrefs.SetInt ("minutesLeft", 4);
			PlayerPrefs.SetInt ("secondsLeft", 0);
			PlayerPrefs.SetFloat ("scrimmagePos", 0f);
			PlayerPrefs.SetFloat ("firstDownPos", 10f);
			PlayerPrefs.SetFloat ("ydsToGo", 10f);
			PlayerPrefs.SetInt ("downIndex", 10);
			PlayerPrefs.SetInt ("isTeamAoffense", 1);
			PlayerPrefs.SetInt ("forceKickoff", 0);
		} // end of if !isTraining

		scoreboardScript.resetScoreboard ();
		print ("Reset all for new game.");
	} // end of resetFootballGame


	/// <summary>
	/// Restores a saved game. A kickoff marker restarts with a kickoff; otherwise both lines, yards
	/// to go and the down come from the save and are clamped before the down label is drawn.
	/// </summary>
	private void loadFootballGame () {
		bool forceKickoff = false;
		if (PlayerPrefs.GetInt ("forceKickoff") == 12345) {
			forceKickoff = true;
		} // end of if

		if (PlayerPrefs.GetInt ("isTeamAoffense") == 1) {
			isTeamAoffense = true;
		} else {
			isTeamAoffense = false;
		} // end of if else

		teamA_score = PlayerPrefs.GetInt ("teamA_score");
		teamB_score = PlayerPrefs.GetInt ("teamB_score");
		scoreboardScript.setScore (teamA_score, teamB_score);

		scoreboardScript.teamA_TOsLeft = PlayerPrefs.GetInt ("teamA_timeouts");
		scoreboardScript.teamB_TOsLeft = PlayerPrefs.GetInt ("teamB_timeouts");
		scoreboardScript.loadTimeouts ();

		teamA_kicked_1st = PlayerPrefs.GetInt ("A_kickedFirst");

		pass_att_A = PlayerPrefs.GetInt ("pass_att_A");
		pass_comp_A = PlayerPrefs.GetInt ("pass_comp_A");
		pass_yds_A = PlayerPrefs.GetInt ("pass_yds_A");
		pass_td_A = PlayerPrefs.GetInt ("pass_td_A");
		pass_intercept_A = PlayerPrefs.GetInt ("pass_intercept_A");
		qb_sacked_A = PlayerPrefs.GetInt ("qb_sacked_A");
		rush_att_A = PlayerPrefs.GetInt ("rush_att_A");
		rush_yds_A = PlayerPrefs.GetInt ("rush_yds_A");
		rush_td_A = PlayerPrefs.GetInt ("rush_td_A");
		fumbles_A = PlayerPrefs.GetInt ("fumbles_A");
		down3_att_A = PlayerPrefs.GetInt ("down3_att_A");
		down3_conv_A = PlayerPrefs.GetInt ("down3_conv_A");
		two_pt_att_A = PlayerPrefs.GetInt ("2pt_att_A");
		two_pt_made_A = PlayerPrefs.GetInt ("2pt_made_A");
		tackles_A = PlayerPrefs.GetInt ("tackles_A");
		sacks_A = PlayerPrefs.GetInt ("sacks_A");
		intercepts_A = PlayerPrefs.GetInt ("intercepts_A");
		forced_fumb_A = PlayerPrefs.GetInt ("forced_fumb_A");
		ko_returns_A = PlayerPrefs.GetInt ("ko_returns_A");
		ko_ret_yds_A = PlayerPrefs.GetInt ("ko_ret_yds_A");
		punt_returns_A = PlayerPrefs.GetInt ("punt_returns_A");
		punt_ret_yds_A = PlayerPrefs.GetInt ("punt_ret_yds_A");
		fg_att_A = PlayerPrefs.GetInt ("fg_att_A");
		fg_made_A = PlayerPrefs.GetInt ("fg_made_A");
		xtra_att_A = PlayerPrefs.GetInt ("xtra_att_A");
		xtra_made_A = PlayerPrefs.GetInt ("xtra_made_A");
		punts_A = PlayerPrefs.GetInt ("punts_A");
		punt_yds_A = PlayerPrefs.GetInt ("punt_yds_A");

		pass_att_B = PlayerPrefs.GetInt ("pass_att_B");
		pass_comp_B = PlayerPrefs.GetInt ("pass_comp_B");
		pass_yds_B = PlayerPrefs.GetInt ("pass_yds_B");
		pass_td_B = PlayerPrefs.GetInt ("pass_td_B");
		pass_intercept_B = PlayerPrefs.GetInt ("pass_intercept_B");
		qb_sacked_B = PlayerPrefs.GetInt ("qb_sacked_B");
		rush_att_B = PlayerPrefs.GetInt ("rush_att_B");
		rush_yds_B = PlayerPrefs.GetInt ("rush_yds_B");
		rush_td_B = PlayerPrefs.GetInt ("rush_td_B");
		fumbles_B = PlayerPrefs.GetInt ("fumbles_B");
		down3_att_B = PlayerPrefs.GetInt ("down3_att_B");
		down3_conv_B = PlayerPrefs.GetInt ("down3_conv_B");
		two_pt_att_B = PlayerPrefs.GetInt ("2pt_att_B");
		two_pt_made_B = PlayerPrefs.GetInt ("2pt_made_B");
		tackles_B = PlayerPrefs.GetInt ("tackles_B");
		sacks_B = PlayerPrefs.GetInt ("sacks_B");
		intercepts_B = PlayerPrefs.GetInt ("intercepts_B");
		forced_fumb_B = PlayerPrefs.GetInt ("forced_fumb_B");
		ko_returns_B = PlayerPrefs.GetInt ("ko_returns_B");
		ko_ret_yds_B = PlayerPrefs.GetInt ("ko_ret_yds_B");
		punt_returns_B = PlayerPrefs.GetInt ("punt_returns_B");
		punt_ret_yds_B = PlayerPrefs.GetInt ("punt_ret_yds_B");
		fg_att_B = PlayerPrefs.GetInt ("fg_att_B");
		fg_made_B = PlayerPrefs.GetInt ("fg_made_B");
		xtra_att_B = PlayerPrefs.GetInt ("xtra_att_B");
		xtra_made_B = PlayerPrefs.GetInt ("xtra_made_B");
		punts_B = PlayerPrefs.GetInt ("punts_B");
		punt_yds_B = PlayerPrefs.GetInt ("punt_yds_B");

		gameScore = PlayerPrefs.GetInt ("gameScore");

		quarter = PlayerPrefs.GetInt ("quarter");
		scoreboardScript.quarter = quarter;

		scoreboardScript.minutesLeft = PlayerPrefs.GetInt ("minutesLeft");
		// At least one second stays on the clock, so a saved 0:00 does not load as an expired
		// quarter.
		scoreboardScript.secondsLeft = Mathf.Clamp (PlayerPrefs.GetInt ("secondsLeft"), 1, 1000);
		scoreboardScript.updateClockLabel ();

		if (forceKickoff) {
			isKickoff = true;
			downIndex = 1;
			yardsToGo = 10f;
			doKickoff (true);
		} else {
			scrimmageLine.position = new Vector3 (0f, 0.1f, PlayerPrefs.GetFloat ("scrimmagePos"));
			firstDownGoalLine.position = new Vector3 (0f, 0.1f, PlayerPrefs.GetFloat ("firstDownPos"));
			yardsToGo = PlayerPrefs.GetFloat ("ydsToGo");
			downIndex = PlayerPrefs.GetInt ("downIndex");
			scrimmageLine tssscript = scrimmageLine.gameObject.GetComponent<scrimmageLine> ();
			tssscript.setScrimmageLine ();
			firstDownLine fdlscript = firstDownGoalLine.GetComponent<firstDownLine> ();
			fdlscript.setFirstDownLine ();
		} // end of if else

		yardsToGo = Mathf.Clamp (yardsToGo, 0f, 1000f);
		downIndex = Mathf.Clamp (downIndex, 1, 4);

		if ((endZoneZ - Mathf.Abs (firstDownGoalLine.position.z)) <= 0.25f) {
			scoreboardScript.setDownYardsLabel (downIndex, Mathf.RoundToInt (yardsToGo), true);
		} else {
			scoreboardScript.setDownYardsLabel (downIndex, Mathf.RoundToInt (yardsToGo), false);
		} // end of if else

		print ("Loaded existing game.");
	} // end of loadFootballGame


	/// <summary>
	/// Saves when the app is sent to the background.
	/// </summary>
	void OnApplicationPause (bool pause) {
		if (pause) {
			saveFootballGame ();
			print ("application is paused, saved game");
		} // end of if
	} // end of OnApplicationPause


	/// <summary>
	/// Training game result: a tie goes to whichever team gained more total yards, and the message
	/// with the final score goes to PlayerPrefs for the title screen.
	/// </summary>
	private void scrimmageEnd () {
		string endMessage = string.Empty;

		bool winner = false;
		bool tiebreaker = false;

		if (teamA_score == teamB_score) {
			tiebreaker = true;
			if ((pass_yds_A + rush_yds_A) > (pass_yds_B + rush_yds_B)) {
				winner = true;
			}
		} else if (teamA_score > teamB_score) {
			winner = true;
		} // end of if else

		if (winner) {
			endMessage += "Nice win!\n";
		} 

		if (tiebreaker) {
			if (winner) { 
				endMessage = endMessage + userTeamName + " won based on yards.";
			} else {
				endMessage = endMessage + aiTeamName + " won based on yards.\n";
			} // end of if
		} // end of if

		endMessage = endMessage + aiTeamName + " " + teamB_score + " " + userTeamName + " " + teamA_score ;

		PlayerPrefs.SetString ("summary", endMessage);
		PlayerPrefs.SetString ("targetScene", "Title");
	} // end of scrimmageEnd


	/// <summary>
	/// Game result for bowl progress. A win adds one to this bowl's progress; reaching the bowl's
	/// maximum moves to the next bowl code (plus 100) and the bowl select screen. A tie is decided
	/// by total yards, the summary and advice are stored, and the game is marked as no longer in
	/// progress.
	/// </summary>
	private void saveOverallProgress () {
		PlayerPrefs.SetString ("targetScene", "BowlInfo");
		string endMessage = string.Empty;
		string progressMessage = string.Empty;

		bool winner = false;
		bool loser = false;
		bool tiebreaker = false;

		if (teamA_score == teamB_score) {
			tiebreaker = true;
			if ((pass_yds_A + rush_yds_A) > (pass_yds_B + rush_yds_B)) {
				winner = true;
			} else {
				loser = true;
			} // end of if else
		} else if (teamA_score > teamB_score) {
			winner = true;
		} else {
			loser = true;
		} // end of if else

		if (winner) {
			endMessage += "Nice win!\n";
			progressMessage += "Nice win!\n";
			GameObject bowlDataHolder = GameObject.FindWithTag ("bowlData");
			bowlData bowlDataScript = bowlDataHolder.GetComponent<bowlData> ();
			int thisBowlIndex = PlayerPrefs.GetInt ("currentBowlIndex");
			int maxUsableIndex = PlayerPrefs.GetInt ("maxBowlContent");
			int currentBowlProgress = bowlDataScript.getBowlProgress (thisBowlIndex);
			if (currentBowlProgress >= bowlDataScript.returnMaxProgress (thisBowlIndex)) {
				endMessage = "You've won the " + bowlDataScript.returnBowlName (thisBowlIndex) + "!\n";
				int newBowlIndex = thisBowlIndex + 100;
				PlayerPrefs.SetInt ("currentBowlIndex", newBowlIndex);
				PlayerPrefs.SetInt ("maxBowlEarned", newBowlIndex);

				PlayerPrefs.SetInt ("isNewBowl", 12345);
				if (newBowlIndex >= maxUsableIndex) {
					progressMessage = "\nCheck back soon for the " + 
					bowlDataScript.returnBowlName (maxUsableIndex + 100) + " update.\n";
				} // end of if
				bowlDataScript.saveBowlProgress (thisBowlIndex, 1);
				PlayerPrefs.SetString ("targetScene", "BowlSelect");
			} else {
				bowlDataScript.saveBowlProgress (thisBowlIndex, currentBowlProgress + 1);
			} // end of bowl progress if
		} // end of if

		if (tiebreaker) {
			if (winner) { 
				endMessage = endMessage + userTeamName + " won based on yards.";
			} else {
				endMessage = endMessage + aiTeamName + " won based on yards.\n";
			} // end of if
		} // end of if

		if (loser || (tiebreaker && loser)) {
			endMessage = endMessage + aiTeamName + " " + teamB_score + " " + userTeamName + " " + teamA_score ;
			if (levelOfDiff >= 0) {
				progressMessage += "If needed, try a lower Difficulty or train up your team.\n";
			} // end of if
		} // end of if

		PlayerPrefs.SetString ("summary", endMessage);
		PlayerPrefs.SetString ("bowlInfoText", progressMessage);
		PlayerPrefs.SetInt ("currentlyInGame", 0);
	} // end of saveOverallProgress


	/// <summary>
	/// Applies the saved positions of the joystick and four buttons.
	/// </summary>
	public void updateJoystick () {
		joystickScript.customSpacing_X = PlayerPrefs.GetFloat ("joystick_xpos");
		joystickScript.customSpacing_Y = PlayerPrefs.GetFloat ("joystick_ypos");
		joystickScript.UpdatePositioning ();
		button1Script.customSpacing_X = PlayerPrefs.GetFloat ("button1_xpos");
		button1Script.customSpacing_Y = PlayerPrefs.GetFloat ("button1_ypos");
		button1Script.UpdatePositioning ();
		button2Script.customSpacing_X = PlayerPrefs.GetFloat ("button2_xpos");
		button2Script.customSpacing_Y = PlayerPrefs.GetFloat ("button2_ypos");
		button2Script.UpdatePositioning ();
		button3Script.customSpacing_X = PlayerPrefs.GetFloat ("button3_xpos");
		button3Script.customSpacing_Y = PlayerPrefs.GetFloat ("button3_ypos");
		button3Script.UpdatePositioning ();
		button4Script.customSpacing_X = PlayerPrefs.GetFloat ("button4_xpos");
		button4Script.customSpacing_Y = PlayerPrefs.GetFloat ("button4_ypos");
		button4Script.UpdatePositioning ();
	} // end of updateJoystick


	/// <summary>
	/// Turns timeouts off now and keeps whistle from turning them back on.
	/// </summary>
	public void disableTimeouts() {
		scoreboardScript.allowTimeout = false;
		preventTimeouts = true;
	} // end of stopTimeouts


	/// <summary>
	/// Stops both the game clock and the play clock for the rest of the session.
	/// </summary>
	public void preventAllClocks () {
		scoreboardScript.preventClocks = true;
		preventClocks = true;
	} // end of preventAllClocks


	/// <summary>
	/// Shows only the end crowd behind the team on defense: the front crowd when team A has the
	/// ball, the back crowd otherwise.
	/// </summary>
	public void endCrowdControl () {
		crowdFront.SetActive (false);
		crowdBack.SetActive (false);
		if (isTeamAoffense) {
			crowdFront.SetActive (true);
		} else {
			crowdBack.SetActive (true);
		}
	}


	private void sideCrowdControl () {
		if (crowdLeft != null && crowdRight != null) {
			crowdLeft.SetActive (false);
			crowdRight.SetActive (false);
			if (football.transform.position.x > (sidelineX - 20)) {
				crowdRight.SetActive (true);
			} else if (football.transform.position.x < (sidelineX + 20)) {
				crowdLeft.SetActive (true);
			} // end of if else
		} // end of if
	} // end of sideCrowdControl
	

	/// <summary>
	/// Random normal defense from 200 to 204 or 206; goal-line defenses 205 and 207 are picked only
	/// by getAIplay.
	/// </summary>
	private int returnRandomDefense () {
		int defensePlay = 200;
		switch (Random.Range (0, 6)) {
		case 0:
			defensePlay = 200;
			break;
		case 1:
			defensePlay = 201;
			break;
		case 2:
			defensePlay = 202;
			break;
		case 3:
			defensePlay = 203;
			break;
		case 4:
			defensePlay = 204;
			break;
		case 5:
			defensePlay = 206;
			break;
		} // end of switch
		return defensePlay;
	} // end of returnRandomDefense


	/// <summary>
	/// Has the camera apply its saved view preference.
	/// </summary>
	public void setCameraPref () {
		mainCamScript.loadCameraPref ();
	} // end of setCameraPref


	public void OnDestroy () {
		Debug.Log ("PlayerManager=GameEnd");
	} // end of ondestroy


} // end of class
