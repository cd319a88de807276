/*
 * Sets up a football player object in Unity: it holds the player's animation, movement, AI, ball,
 * tackling, kicking and weather state, and caches the scene objects that state reads. Awake runs
 * first and looks up the football, the field lines, the player's own skeleton bones and attached
 * props by tag or child path, and reads the saved max skill level. Start then fetches the
 * Animator, CharacterController, play manager, asset manager and audio. It copies field sizes from
 * the play manager and works out a yard scale, a ground height, a point-reduction factor and cold
 * or wet weather from saved preferences. Start uses the bones, breath particle and moveTarget that
 * Awake stored.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class playerControl : MonoBehaviour
{
	/// <summary>
	/// Breath particle state: Awake finds the particle system and Start stops it and turns it off.
	/// Only a cold game arms the timer and flags below.
	/// </summary>
	private ParticleSystem coldBreathPS;
	private float coldBreathTimer;
	private bool allowColdBreath;
	private bool breathOn;
	private bool isCold;
	private bool isWet;
	/// <summary>
	/// Default of one second for the soft stop. It is not changed in the code here.
	/// </summary>
	private float softStopTime = 1f;
	public bool softStopBreath;
	/// <summary>
	/// Awake fills the football object, its transform and its Rigidbody from the one object tagged
	/// "football".
	/// </summary>
	private GameObject football;
	private Transform footballTransform;
	private Rigidbody footballRbody;
	/// <summary>
	/// Bone and helper transforms found under this player by exact child name or path in Awake.
	/// </summary>
	private Transform rightHandTransform;
	private Transform leftHandTransform;
	private Transform hipsTransform;
	private Transform headTransform;
	private Transform ikHaulIn;
	private Transform rSide;
	private Transform lSide;
	private Transform moveTarget;
	/// <summary>
	/// Public, but Awake overwrites it with the helmet found under the head bone, so a value set in
	/// the Inspector does not last.
	/// </summary>
	public Transform helmetTransform;
	public GameObject helmet;
	/// <summary>
	/// Awake fills this only for the user team. For other players it keeps whatever the Inspector
	/// gave it.
	/// </summary>
	public GameObject boostTrail;
	/// <summary>
	/// Waypoint list, count and current index. Start calls getWaypoints to fill them.
	/// </summary>
	public Transform[] waypoints;
	public GameObject targetPlayer;
	public Transform targetPlayerTrans;
	private GameObject field;
	/// <summary>
	/// Start points this at entry 1 of the play manager's playersA array, so that array needs at
	/// least two entries.
	/// </summary>
	public GameObject receiver;
	private Transform scrimmageLine;
	private Transform firstDownGoalLine;
	public GameObject myFocusParticle;
	public RectTransform myLabel;
	public TMPro.TextMeshPro myLabelScript;
	private CharacterController myCharControl;
	private audioControl audioControlScript;
	public Material[] mobileShared;
	public Material[] standardShared;
	/// <summary>
	/// The base layer's current transition info, kept next to the transition hashes below.
	/// </summary>
	private AnimatorTransitionInfo baseLayerCurrentTransition;
	/// <summary>
	/// Animator.StringToHash turns each name into an int once, when the object is created. Setting
	/// or comparing by int then skips the string lookup. Each string must match an Animator
	/// controller parameter or transition name exactly, character for character, or the hash will
	/// match nothing.
	/// </summary>
	int speedParameter = Animator.StringToHash("speed");
	int directionParameter = Animator.StringToHash("direction");
	int xVelParameter = Animator.StringToHash("xVel");
	int zVelParameter = Animator.StringToHash("zVel");
	int stopParameter = Animator.StringToHash("stop");
	int tackleParameter = Animator.StringToHash("tackle");
	/// <summary>
	/// Transition hashes use the "Source -&gt; Destination" form that Unity gives transition names,
	/// and "AnyState" marks a transition that can start from any state.
	/// </summary>
	int tackleTransition = Animator.StringToHash("AnyState -> tackle");
	int spinOutTransition = Animator.StringToHash("AnyState -> spinOut");
	int tackleExitTransition = Animator.StringToHash("tackle -> getUp");
	int tackleExitTransition2 = Animator.StringToHash("tackle -> idles");
	int runBackParameter = Animator.StringToHash("runBack");
	int hitXdirection = Animator.StringToHash("hitXdirection");
	int hitYdirection = Animator.StringToHash("hitYdirection");
	int facingParameter = Animator.StringToHash("facing");
	int passNormalParameter = Animator.StringToHash("passNormal");
	int puntNormalParameter = Animator.StringToHash("puntNormal");
	int koNormalParameter = Animator.StringToHash("koNormal");
	int fgNormalParameter = Animator.StringToHash("fgNormal");
	int placeholdParameter = Animator.StringToHash("placehold");
	int knockedDownParameter = Animator.StringToHash("knockedDown");
	int knockedBackParameter = Animator.StringToHash("knockedBack");
	int pass1CurveParameter = Animator.StringToHash("pass1Curve");
	int punt1CurveParameter = Animator.StringToHash("punt1curve");
	int kickoffCurveParameter = Animator.StringToHash("kickoffCurve");
	int FG_curveParameter = Animator.StringToHash("FG_curve");
	int knockedDownTransition = Animator.StringToHash("AnyState -> knockedDown");
	int knockedDownEndTransition = Animator.StringToHash("knockedDown -> getUp");
	int knockedDownEndTransition2 = Animator.StringToHash("knockedDown -> getUp2");
	int almostTackledEndTransition1 = Animator.StringToHash("almostTackled -> idles");
	int almostTackledEndTransition2 = Animator.StringToHash("almostTackled -> locomotionLeft");
	int almostTackledEndTransition3 = Animator.StringToHash("almostTackled -> locomotionRight");
	int knockedBackTransition = Animator.StringToHash("AnyState -> knocked");
	int knockedBackEndTransition = Animator.StringToHash("knocked -> idles");
	int jumpParameter = Animator.StringToHash("jump");
	int jumpIndexParameter = Animator.StringToHash("jumpIndex");
	int afterSnapParameter = Animator.StringToHash("afterSnapQB");
	int runJumpTransition = Animator.StringToHash("AnyState -> runJump");
	int diveTransition = Animator.StringToHash("AnyState -> sprints");
	int jumpUpTransition = Animator.StringToHash("AnyState -> jumpCatch");
	int runJumpExitTrans = Animator.StringToHash("runJump -> idles");
	int diveExitTrans = Animator.StringToHash("dive -> idles");
	int jumpUpExitTrans = Animator.StringToHash("jumpCatch -> idles");
	int afterSnapTransition = Animator.StringToHash("idles -> afterSnap");
	int passAngleParameter = Animator.StringToHash("passAngle");
	int speedBoostParameter = Animator.StringToHash("speedBoost");
	int idleBlendParameter = Animator.StringToHash("idleBlend");
	int getOpenParameter = Animator.StringToHash("getOpen");
	int openMoveParameter = Animator.StringToHash("openMove");
	int openBoostParameter = Animator.StringToHash("openBoost");
	int forceIdleParameter = Animator.StringToHash("forceIdle");
	int blockParameter = Animator.StringToHash("block");
	int blockTransition = Animator.StringToHash("AnyState -> blockHits");
	int blockEndTransition = Animator.StringToHash("blockHits -> idles");
	int stiffDirParam = Animator.StringToHash("stiffDir");
	int intensityParam = Animator.StringToHash("intensity");
	int defLineParam = Animator.StringToHash("defLine");
	int offLineParam = Animator.StringToHash("offLine");
	int reactionParam = Animator.StringToHash("reaction");
	int reactIndexParam = Animator.StringToHash("reactIndex");
	/// <summary>
	/// Nine different transitions all lead into sprint2stop or jogNturn. Code that checks for a
	/// reaction transition must test each of these hashes to catch every way in.
	/// </summary>
	int reactionTransition = Animator.StringToHash("AnyState -> sprint2stop");
	int reactionTransition2 = Animator.StringToHash("getUp -> sprint2stop");
	int reactionTransition3 = Animator.StringToHash("idles -> sprint2stop");
	int reactionTransition4 = Animator.StringToHash("AnyState -> jogNturn");
	int reactionTransition5 = Animator.StringToHash("dive -> sprint2stop");
	int reactionTransition6 = Animator.StringToHash("getUp2 -> sprint2stop");
	int reactionTransition7 = Animator.StringToHash("diveRoll -> sprint2stop");
	int reactionTransition8 = Animator.StringToHash("spinLeft -> sprint2stop");
	int reactionTransition9 = Animator.StringToHash("spinRight -> sprint2stop");
	int idleTransition = Animator.StringToHash("AnyState -> idles");
	int randomParameter = Animator.StringToHash("random");
	int reactDirParam = Animator.StringToHash("reactDir");
	int jogBackLength = Animator.StringToHash("jogBackLength");
	int specialParameter = Animator.StringToHash("special");
	int prehikeTransition = Animator.StringToHash("idles -> specialPreHike");
	int posthikeTransition = Animator.StringToHash("afterSnap -> stepBackRight");
	int posthikeTransition2 = Animator.StringToHash("afterSnap -> backLeft");
	int tackleBlend = Animator.StringToHash("tackleBlend");
	int tackledBlend = Animator.StringToHash("tackledBlend");
	int almostParam = Animator.StringToHash("almostTackled");
	int almostTackledTransition= Animator.StringToHash("AnyState -> almostTackled");
	int spinParameter = Animator.StringToHash("spinMove");
	int spinSpdParameter = Animator.StringToHash("spinSpeed");
	/// <summary>
	/// Six hashes for going into a spin and six for coming out. They cover both locomotion sides
	/// and runBack, so each possible start and end state has its own hash.
	/// </summary>
	int spinMoveTransition = Animator.StringToHash("locomotionRight -> spinRight");
	int spinMoveTransition2 = Animator.StringToHash("locomotionLeft -> spinRight");
	int spinMoveTransition3 = Animator.StringToHash("locomotionRight -> spinLeft");
	int spinMoveTransition4 = Animator.StringToHash("locomotionLeft -> spinLeft");
	int spinMoveTransition5 = Animator.StringToHash("runBack -> spinLeft");
	int spinMoveTransition6 = Animator.StringToHash("runBack -> spinRight");
	int spinEndTransition = Animator.StringToHash("spinRight -> locomotionRight");
	int spinEndTransition2 = Animator.StringToHash("spinRight -> locomotionLeft");
	int spinEndTransition3 = Animator.StringToHash("spinLeft -> locomotionRight");
	int spinEndTransition4 = Animator.StringToHash("spinLeft -> locomotionLeft");
	int spinEndTransition5 = Animator.StringToHash("spinLeft -> runBack");
	int spinEndTransition6 = Animator.StringToHash("spinRight -> runBack");
	int diveRollParam = Animator.StringToHash("diveRoll");
	int diveRollTransition = Animator.StringToHash("locomotionRight -> diveRoll");
	int diveRollTransition2 = Animator.StringToHash("locomotionLeft -> diveRoll");
	int diveRollTransition3 = Animator.StringToHash("runBack -> diveRoll");
	int diveRollEnd = Animator.StringToHash("diveRoll -> locomotionRight");
	int diveRollEnd2 = Animator.StringToHash("diveRoll -> locomotionLeft");
	int diveRollEnd3 = Animator.StringToHash("diveRoll -> runBack");
	int released_param = Animator.StringToHash("released");
	private Animator anim;
    AnimatorStateInfo baseLayerState;
	public bool isJoystickControl;
	/// <summary>
	/// Joystick input, starting at zero until input arrives.
	/// </summary>
	Vector2 inputVector = Vector2.zero;
	public bool joystickEnabled;
	float playerSpeed;
	float playerDirection;
	float aiSpeed;
	public float aiDirection;
	float lastSpeed;
	float speedLockTimer;
	/// <summary>
	/// Tuning constants for speed locking, tackle distance and the run-back cutoff. The run-back
	/// values are negative, at -0.9.
	/// </summary>
	float speedLockThresh = 0.15f;
	float tackleThreshold = 0.75f;
	/// <summary>
	/// Public, so the Inspector can override this run threshold and the speed boost for each
	/// player. Start sends speedBoost to the Animator's speedBoost parameter once.
	/// </summary>
	public float runThreshold = 0.3f;
	public float speedBoost = 1f;
	float maxSpeed = 9.6f;
	float runBackThresh = -0.9f;
	float runBackJoystick = -0.9f;
	public bool metTarget;
	float rotationToMaintain;
	public float distanceToTarget;
	float angleToRunTarget;
	public int currentWaypoint;
	public int numWaypoints;
	public bool useWaypoints;
	float idleBlend;
	private float openMoveTimer;
	public float openMoveInterval = 0.5f;
	public bool holdPosition;
	public bool forceStop;
	private bool getNewCoverage;
	Vector3 coverageOffset = Vector3.zero;
	public float slowDownFactor = 1f;
	public bool isBallTarget;
	float distanceToBall = 1000f;
	bool startTackle;
	public bool tackling;
	bool sentHit;
	public int targetPlayerIndex;
	public bool goTackle;
	public bool almostTackle;
	public bool startAlmostTackled;
	public float tackBlend;
	public bool diveTackle;
	bool startKnockdown;
	bool knockedDown;
	public bool startKnockback;
	public bool knockedBack;
	bool passNormal;
	bool ballReleased;
	float ballTimeInAirGoal;
	public bool ballAway;
	bool pullBackQB;
	Vector3 ballCatchPosition;
	/// <summary>
	/// IK blend timer and its end time of 0.3 seconds.
	/// </summary>
	float ikBlendTimer;
	float ikBlendEnd = 0.3f;
	public bool needIKblend;
	public bool canReachBall;
	public bool checkReachBall;
	public bool getOpen;
	float getOpenBoundary = 3f;
	public bool preventGetOpen;
	float armWaveTimer;
	bool armWave;
	float armWeight;
	public bool isReceiver;
	public bool throwingTo;
	Vector3 routeVel;
	float timeUntilCatch;
	public bool isApass;
	bool canFumble;
	bool justCaught;
	public bool imTheRec;
	bool imTheRusher;
	float jumpTimer;
	/// <summary>
	/// Jump timing in seconds, and the jump height range of 2 to 3.2 units.
	/// </summary>
	float jumpTime = 0.1f;
	float jumpUpTime = 0.3f;
	float diveTime = 0.3f;
	bool startJump;
	public bool jumping;
	public bool iHaveBall;
	int jumpIndex;
	bool forceDive;
	float jumpHeightMin = 2f;
	float jumpHeightMax = 3.2f;
	float slowDownTimer;
	float slowDownInterval = 10f;
	public bool looseBall;
	bool specialIdle;
	bool startSpecial;
	bool bounceOut;
	float bounceOutTimer;
	float bounceOutInterval = 2f;
	float bounceOutOffset;
	Transform zoneTarget1;
	Transform zoneTarget2;
	float zoneZbuffer = 5f;
	float coverInterval = 1f;
	float coverTimer;
	public GameObject runner;
	public Transform runnerTransform;
	float runnerXthresh = 30f;
	public float zoneSize = 5f;
	/// <summary>
	/// Fixed strings for sound names and for the input control names below.
	/// </summary>
	string grunt = "grunt";
	string kickSound = "kickSound";
	string hitSound = "hitSound";
	public float initBall_xPos;
	public bool canMoveLine;
	public lineRouterDefense my_lrd;
	public bool manToMan;
	public bool blitzing;
	public bool zone;
	public bool isCorner;
	public bool isLineman;
	public bool isSafety;
	public bool isMiddleLB;
	string ultimateJoystick = "ultimateJoystick";
    string ultimateButton1 = "ultimateButton1";
    string ultimateButton2 = "ultimateButton2";
    string ultimateButton3 = "ultimateButton3";
    string ultimateButton4 = "ultimateButton4";
	float handoffDist = 0.9f;
	public bool canBounce_ifBlocked;
	public bool cover_qb;
	public float cov_qb_weight;
	public bool cover_rb;
	private PlayMakerFSM myFSM;
	public bool startSpin;
	public bool spinMove;
	public bool startDiveRoll;
	public bool diveRoll;
	public Transform avoidMe;
	private float avoidTimer;
	private float avoidInterval = 0.1f;
	private float stuckTimer;
	private float stuckThresh = 0.5f;
	private bool ai_useStiffArm;
	private float ai_useStiffTimer;
	private bool steppedInBounds;
	public float checkLoco_tmr;
	private float checkLoco_int = 4f;
	public bool animsReleased;
	private float qbScanTimer;
	private float qbScanInterval = 1f;
	private Transform qb_avoid1;
	private Transform qb_avoid2;
	private bool got_qb_avoids;
	private float qbDropTimer;
	private float qbDropThresh = 0.5f;
	private bool qbDropping;
	float backstop = 8f;
	float outside = 7f;
	float flightTime = 100f;
	public int playerIndex;
	public bool isOffense;
	public bool isUserTeam;
	public bool allBlock;
	bool isRunningBack;
	public bool ballUpForGrabs;
	Vector3 lastFootballPosition;
	public int playPhase;
	float recOpenThresh = 1f;
	public float reactionTimer;
	public float reactionTime = 0.2f;
	public int offPlayIndex;
	bool stiffArm;
	float stiffArmTimer;
	bool stiffArmCooldown;
	float stArmCoolTimer;
	float sa_cool_thresh = 1f;
	float sa_angle_zone = 38f;
	public bool crouch;
	float sidelineX;
	float endZoneZ;
	float farendzoneZ;
	public bool hadContact;
	bool pastLineSignal;
	public bool helmetOff;
	bool key1pressed;
	bool key2pressed;
	bool key3pressed;
	bool key4pressed;
	bool button4pressed;
	public bool needHandoff;
	public bool handoffToMe;
	public bool handedOff;
	bool needHandoffIK;
	public bool isBlocker;
	public int playerToShield;
	public GameObject shieldPlayer;
	public Transform shieldTransform;
	public bool isPassPlay;
	public bool isRunLeft;
	public bool createRunGaps;
	public bool isKick;
	public int kickIndex;
	public bool isPitch;
	float idThreatInterval = 1f;
	float idThreatTimer;
	bool startBlock;
	bool blocking;
	public bool dropBack;
	private float dropBackTimer;
	float dropBackThresh = 0.6f;
	/// <summary>
	/// Start replaces this default of 1 with endZoneZ / 50.
	/// </summary>
	float mPerYd = 1f;
	/// <summary>
	/// Start replaces this default ground height with one worked out from the field's transform.
	/// </summary>
	float setYpos = 0.04f;
	public bool isZonePosition;
	public bool useSpecial;
	public bool isKeeper;
	Vector3 pitchStartPos = Vector3.zero;
	Vector3 kickTargetPos = Vector3.zero;
	float forwardProgressPos;
	public bool requireFinal_wp;
	Vector3 snapStartPos = Vector3.zero;
	int cheerIndex;
	bool intercepted;
	bool pitchNormal;
	bool pitching;
	float pitchTimer;
	float pitchTimeCovered;
	public kickMeter kickScript;
	bool longSnap;
	bool puntNormal;
	float longSnapTimer;
	float longSnapInterval = 0.5f;
	float angToKick;
	bool gotBallInfo;
	public bool teamA_touched;
	public bool teamB_touched;
	Vector3 transferPos_init = Vector3.zero;
	Vector3 specialOffset = Vector3.zero;
	int comboMult;
	float comboTimer;
	float comboThresh = 2f;

	public Vector3 kickRetPos = Vector3.zero;
	/// <summary>
	/// Stays at 1 unless Start's bowl check lowers it. It is never set above 1 or below 0.1.
	/// </summary>
	float ptReduce = 1f;
	bool preventReaction;
	bool koNormal;
	bool kickoffSignal;
	public bool isKickoff;
	bool fgNormal;
	Transform holderHand;
	bool needSpiral;
	bool reacting;
	bool checkIdle;
	int reactionIndex;

	private string scoreCanvasPrefab = "scoreCanvasPrefab";
	private string moveNfade = "moveNfade";
	private string textToShow = "textToShow";
	/// <summary>
	/// Begins with a newline, so text added after it starts on a new line.
	/// </summary>
	private string comboX = "\ncombo ";
	private string jumpMeterParent = "jumpMeterParent";

	/// <summary>
	/// Each skill is stored three ways: as a public int rating, as a float copy (_fl) and as a
	/// percent value (_pct).
	/// </summary>
	public int passAccuracySkill;
	public int passPowSkill;
	public int passiqSkill;
	public int receiveSkill;
	public int passDefenseSkill;
	public int defLineSkill;
	public int offLineSkill;
	public int tackleSkill;
	public int rushingSkill;
	public int kickingSkill;

	float passAccuracySkill_fl;
	float passPowSkill_fl;
	float passiqSkill_fl;
	float receiveSkill_fl;
	float passDefenseSkill_fl;
	float defLineSkill_fl;
	float offLineSkill_fl;
	float tackleSkill_fl;
	float rushingSkill_fl;
	float kickingSkill_fl;

	float passAccuracySkill_pct;
	float passPowSkill_pct;
	float passiqSkill_pct;
	float receiveSkill_pct;
	float passDefenseSkill_pct;
	float defLineSkill_pct;
	float offLineSkill_pct;
	public float tackleSkill_pct;
	float rushingSkill_pct;
	public float kickingSkill_pct;

	/// <summary>
	/// Awake reads this from PlayerPrefs. GetInt returns 0 when the key was never saved.
	/// </summary>
	int maxSkillLevel;
	float maxSkillLevel_fl;
	public int levelOfDiff;

	private playManager playManagerScript;
	private assetManager assetManagerScript;
	private Vector3 normalDir;
	private bool enableSpin_pts = false;
	private bool enableDive_pts = false;
	private bool avoidedTackle;
	private jumpMeter jmScript;
	private bool jumpMeterOn;
	private int scoreQuadrant;
	private bool diveLeft;
	public bool isKickReturn;
	public bool isTraining;
	private int trainingIndex;
	private Vector3 targetPosition;
	public bool useDebugText;
	private bool debugOn;
	public int tookHitCount;
	public bool showZone;

	/// <summary>
	/// Caches references that Start and later code need. Transform.Find with a plain name looks
	/// only at direct children, and with a slash it follows that exact path. So the bone names used
	/// here must sit at exactly those places in the hierarchy. isUserTeam comes from the serialized
	/// Inspector value, because Awake runs after that value has been loaded.
	/// </summary>
	void Awake()
	{
        football = GameObject.FindWithTag("football");
		footballRbody = football.GetComponent<Rigidbody>();
		footballTransform = football.transform;
		rightHandTransform = this.transform.Find("mixamorig:RightHand");
		leftHandTransform = this.transform.Find("mixamorig:LeftHand");
		hipsTransform = this.transform.Find("mixamorig:Hips");
		headTransform = this.transform.Find("mixamorig:HeadTop_End");
		// The helmet and the breath particle are looked up under the head bone, so they depend on
		// headTransform having been found.
		helmetTransform = headTransform.Find("helmetV1R1");
		helmet = helmetTransform.gameObject;
		coldBreathPS = headTransform.Find("BreathParticle").gameObject.GetComponent<ParticleSystem>();
		if(isUserTeam) boostTrail = transform.Find("Player/boostTrail").gameObject;
		moveTarget = this.transform.Find("moveTarget");
		ikHaulIn = this.transform.Find("mixamorig:Spine/ikHaulInPos");
		rSide = this.transform.Find("mixamorig:Hips/Rside");
		lSide = this.transform.Find("mixamorig:Hips/Lside");
		field = GameObject.FindWithTag("field");
		scrimmageLine = GameObject.FindWithTag("scrimmageLine").transform;
		firstDownGoalLine = GameObject.FindWithTag("firstDownLine").transform;
		myFocusParticle = transform.Find("focusParticle").gameObject;
		// The float copy is made straight away, so later code can use it in float maths without
		// casting.
		maxSkillLevel = PlayerPrefs.GetInt("savedMaxSkillLevels");
		maxSkillLevel_fl = maxSkillLevel;

	}

	/// <summary>
	/// Runs after every Awake in the scene, so the play manager, asset manager and audio objects
	/// found here have already set up their own references. Start also relies on this player's
	/// Awake having filled rSide, lSide, field, moveTarget and coldBreathPS.
	/// </summary>
	void Start()
	{
		// User-team players keep a heading of 0 degrees and the other team 180, so the two teams
		// face opposite ways down the field.
		if(isUserTeam)
		{ 
			rotationToMaintain = 0f;
		}
		else 
		{ 
			rotationToMaintain = 180f;
		}

		anim = GetComponent<Animator>();
		myCharControl = GetComponent<CharacterController>();
		anim.SetFloat(speedBoostParameter, speedBoost);
		myFSM = GetComponent<PlayMakerFSM>();
		playManagerScript = GameObject.FindWithTag("playManager").GetComponent<playManager>();
		assetManagerScript = GameObject.FindWithTag("assetManager").GetComponent<assetManager>();
		// Start reads two things from the play manager: the receiver here, and the field
		// dimensions below.
		receiver = playManagerScript.playersA[1];
		myLabel = transform.Find("playerLabel").gameObject.GetComponent<RectTransform>();
		myLabelScript = myLabel.gameObject.GetComponent<TMPro.TextMeshPro>();
		myLabelScript.color = Color.white;
		// The label starts as empty white text.
		myLabelScript.SetText(string.Empty);
		audioControlScript = GameObject.FindWithTag("audio").GetComponent<audioControl>();
		getWaypoints();
		// Each player gets its own arm-wave start delay, somewhere between 0.4 and 1.4 seconds.
		armWaveTimer = Random.Range(0.4f, 1.4f);
		getOpenSkills();
		// This replaces the 0.2 second default with the value from getReactTime.
		reactionTime = getReactTime();
		sidelineX = playManagerScript.sidelineX;
		endZoneZ = playManagerScript.endZoneZ;
		farendzoneZ = playManagerScript.farendzoneZ;
		// Treats endZoneZ as spanning 50 yards. For example, endZoneZ = 50 gives 1 metre per yard,
		// and endZoneZ = 45 gives 0.9.
		mPerYd = endZoneZ / 50f;
		// Puts the right and left side markers half a unit out to each side of the hips and half a
		// unit forward.
		rSide.localPosition = new Vector3(0.5f, 0f, 0.5f);
		lSide.localPosition = new Vector3(-0.5f, 0f, 0.5f);
		// Start overwrites the tagged field object from Awake with the play manager's field, and
		// the ground height uses that one.
		field = playManagerScript.field;
		float floorY = field.transform.position.y;
		float fieldHeight = field.transform.localScale.y;
		// The ground height is the field's position plus half its Y scale, plus the
		// CharacterController skin width. For example, a field at y = 0 with Y scale 0.1 and skin
		// width 0.08 gives 0 + 0.05 + 0.08 = 0.13.
		setYpos = floorY + fieldHeight/2 + myCharControl.skinWidth;
		if(moveTarget != null) moveTarget.gameObject.SetActive(false);
		int debugIndex = PlayerPrefs.GetInt("debuggingIndex");
		// Debug output is switched on only when the saved debugging index equals this exact value.
		if(debugIndex == 12345) debugOn = true;
		trainingIndex = PlayerPrefs.GetInt("trainingIndex");

		// PlayerPrefs ints are read into floats, so the maths below is done in float.
		float maxBowl = PlayerPrefs.GetInt("maxBowlEarned");
		float chosenBowl = PlayerPrefs.GetInt("currentBowlIndex");
		float bowlContent = PlayerPrefs.GetInt("maxBowlContent");
		// In training, the chosen bowl comes from the training index instead: index 2 gives 200.
		if(trainingIndex != 0) chosenBowl = trainingIndex * 100;

		// The penalty applies only when a higher bowl has been earned and the chosen bowl is not
		// the one saved as maxBowlContent.
		if(maxBowl > chosenBowl && chosenBowl != bowlContent)
		{
			// The factor is (10 − 2 × (maxBowl − chosenBowl) / 100) / 10. For example, maxBowl 500
			// and chosen 300 give 2 × 2 = 4 and then (10 − 4) / 10 = 0.6. A gap of 500 or more
			// gives 0 or less, which the clamp raises to 0.1.
			ptReduce = maxBowl - chosenBowl;
			ptReduce /= 100f;
			ptReduce *= 2f;
			ptReduce = (10f - ptReduce)/10f;
			ptReduce = Mathf.Clamp(ptReduce, 0.1f, 1f);
		}

		// The breath effect always starts stopped and turned off, whatever the weather.
		coldBreathPS.Stop();
		coldBreathPS.gameObject.SetActive(false);
		// Weather only applies outside training. Bowl 300 makes the game cold and bowl 400 makes
		// it wet, and any other bowl leaves both flags false.
		if(trainingIndex == 0)
		{
			if(chosenBowl == 300)
			{ 
				isCold = true;
				// The cold-breath timer starts at a random value between 0 and 5, so players do
				// not all start at the same point.
				coldBreathTimer = Random.Range(0f, 5f);
				breathOn = false;
			}
			else if(chosenBowl == 400)
			{
				isWet = true;
			}
		}

	}
}
