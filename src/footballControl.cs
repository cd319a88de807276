/*
 * Watches the football's rigidbody and collisions and turns them into play results reported to the
 * playManager found at Start. Update latches sidelineCrossed and crossedZpos the first time the
 * ball passes a sideline between the end zones, and hands reads that latch to refuse catches of
 * kicks. The first contact after resetDrag adds drag and, in the manager's phase 1, hands the ball
 * to ballUpForGrabs. Later contacts with the field or nets end the play as out of bounds, out of
 * the end zone, a touchback or a kickoff penalty. Field goals are decided by net or field contact
 * and the goal triggers, and the kick flags and playPhase are public and set from outside.
 */
using UnityEngine;

public class footballControl : MonoBehaviour {
	public  bool needDrag;
	private Rigidbody myRB;
	private playManager pmScript;

	private GameObject field;
	private GameObject net1;
	private GameObject net2;
	private GameObject fg_trigger1;
	private GameObject fg_trigger2;
	private float sidelineX;
	private float endZoneZ;
	private float farEndZoneZ;

	public int playPhase; //1=start, 2=play snap, 3=play complete
	public bool isApass = false;

	private bool debugOn = false;

	public bool sidelineCrossed = false;
	public float crossedZpos = 0.0f;

	public bool isKickoff = false;
	public bool isFieldGoal = false;
	public bool isPunt = false;

	void Awake() {
		myRB = GetComponent<Rigidbody>();
		// Raises the energy level below which the physics engine puts the ball to sleep well above
		// Unity's small default, so a rolling ball comes to rest sooner.
		myRB.sleepThreshold = 1.0f;
	}
	
	// Use this for initialization
	void Start() {
		resetDrag();
		// Needs an object tagged playManager; the field bounds below are copied once here, so
		// later changes to the manager's values are not seen by this ball.
		pmScript = GameObject.FindWithTag("playManager").GetComponent<playManager>();

		field = pmScript.field;
		net1 = GameObject.FindWithTag("net1");
		net2 = GameObject.FindWithTag("net2");
		fg_trigger1 = GameObject.FindWithTag("fg_trig1");
		fg_trigger2 = GameObject.FindWithTag("fg_trig2");
		sidelineX = pmScript.sidelineX;
		endZoneZ = pmScript.endZoneZ;
		farEndZoneZ = pmScript.farendzoneZ;

		// Only this exact stored value switches every whistle below to its debug wording; the
		// flags passed with each whistle are the same either way.
		if (PlayerPrefs.GetInt("debuggingIndex") == 12345) {
			debugOn = true;
		}
	}
	
	// Update is called once per frame
	void Update() {
		// Once latched, this class never clears sidelineCrossed, so crossedZpos keeps the first
		// qualifying crossing. Example with sidelineX 25 and endZoneZ 50: the ball at x -26, z 10
		// records 10 and latches; at x 26, z 60 it records 60 but does not latch, so a later frame
		// can overwrite it.
		if (!sidelineCrossed) {
			if (Mathf.Abs(transform.position.x) > sidelineX) {
				crossedZpos = transform.position.z;
				if (Mathf.Abs(crossedZpos) < endZoneZ) {
					sidelineCrossed = true;
				}
				else {
					sidelineCrossed = false;
				}
			}
		}
	}

	/// <summary>
	/// Must run before each play: zero linear drag gives free flight, and needDrag rearms the
	/// first-contact handling in OnCollisionEnter.
	/// </summary>
	public void resetDrag() {
		myRB.drag = 0.0f;
		myRB.angularDrag = 0.05f;
		needDrag = true;
		isApass = false;
	}

	void OnCollisionEnter(Collision collision) {
		if (collision.gameObject == field || collision.gameObject == net1 || collision.gameObject == net2) {
			// For field goals, any field or net contact while this class's playPhase is 1 reports
			// a miss; only OnTriggerEnter reports a make.
			if (isFieldGoal) {
				bool xtraKick = pmScript.xtraKick;
				if (playPhase == 1) {
					if (xtraKick) {
						pmScript.pauseClockEvent = false;
						if (debugOn) {
							pmScript.whistle("debug: Missed Extra Point Attempt", false, false, crossedZpos, transform.position.x, false, false, false, false, false, false);
						}
						else {
							pmScript.whistle("Missed Extra Point", false, false, crossedZpos, transform.position.x, false, false, false, false, false, false);
						}
					}
					else {
						if (debugOn) {
							pmScript.whistle("debug: Missed Field Goal Attempt", false, false, crossedZpos, transform.position.x, false, false, false, false, false, true);
						}
						else {
							pmScript.whistle("Missed Field Goal", false, false, crossedZpos, transform.position.x, false, false, false, false, false, true);
						}
						// Field goal misses pass true as the last whistle flag and also set
						// missed_fg, unlike extra point misses.
						pmScript.missed_fg = true;
					}

					if (collision.gameObject == net1 || collision.gameObject == net2) {
						myRB.velocity = new Vector3(0.0f, 0.0f, 0.0f);
					}
				}
			}
			else {
				// The first contact of a loose ball only slows it and puts it up for grabs; it
				// never ends the play, even outside the bounds, so out-of-bounds calls wait for
				// the next contact.
				if (needDrag) {
					myRB.drag = 0.35f;
					myRB.angularDrag = 0.9f;
					needDrag = false;

					if (pmScript.playPhase == 1) {
						pmScript.ballUpForGrabs(transform.position, transform.position, 10.0f, false, true, true, true);
					}
					isApass = false;
				}
				else {
					bool twoPtConv = pmScript.twoPtConv;
					if (playPhase == 1) {
						bool crossingOK = true;
						// Later contacts check the back of the end zone first and the sideline
						// second; a ball inside both bounds gets no call.
						if (Mathf.Abs(transform.position.z) > farEndZoneZ) {
							//made past the back of endzone, determine if ball touched EZ first
							if (isKickoff && sidelineCrossed) {
								//if team A is offense, check teamB touch
								if (pmScript.isTeamAoffense == true) {
									// Example: team A kicks off, the ball latched a crossing at z
									// 20, team B never touched it and no_ko_penalty is false, so
									// crossingOK turns false and the kickoff penalty is whistled
									// at z 20.
									if (pmScript.teamB_touched == false && pmScript.no_ko_penalty == false) {
										crossingOK = false;
									}
								}
								else {
									//if team B is offense, check teamA touch
									if (pmScript.teamA_touched == false && pmScript.no_ko_penalty == false) {
										crossingOK = false;
									}
								}
							}

							if (crossingOK) {
								//normal function here, out of EZ
								if (isKickoff || isPunt) {
									// Kickoffs and punts out the back of the end zone become a
									// touchback instead of a whistle.
									pmScript.touchback(true);
								}
								else {
									//determine if conversion attempt

									bool switchOffense = false;
									// isPunt is already handled above, so here switchOffense stays
									// false.
									if (isPunt) {
										switchOffense = true;
									}
									if (twoPtConv) {
										pmScript.pauseClockEvent = false;
										if (debugOn) {
											pmScript.whistle("debug: Loose Ball, Out of EndZone, miss 2 pt", false, false, crossedZpos, transform.position.x, false, false, false, false, false, switchOffense);
										}
										else {
											pmScript.whistle("Missed 2 pt Conversion", false, false, crossedZpos, transform.position.x, false, false, false, false, false, switchOffense);
										}
									}
									else {
										if (debugOn) {
											pmScript.whistle("debug: Loose Ball, Out of EndZone", false, false, crossedZpos, transform.position.x, false, false, false, false, false, switchOffense);
										}
										else {
											pmScript.whistle("Out of EndZone", false, false, crossedZpos, transform.position.x, false, false, false, false, false, switchOffense);
										}
									}
								}
							}
							else {
								// Penalty calls set the ninth whistle flag and clear the last one.
								if (debugOn) {
									pmScript.whistle("debug: penalty kickoff crossed sideline before going out of EZ", false, false, crossedZpos, transform.position.x, false, false, false, true, false, false);
								}
								else {
									pmScript.whistle("Kickoff Penalty", false, false, crossedZpos, transform.position.x, false, false, false, true, false, false);
								}
							}
						}
						else if (Mathf.Abs(transform.position.x) > sidelineX) {

							//add check to see if it hits one team before the sideline
							if (isKickoff && sidelineCrossed) {
								//if team A is offense, check teamB touch
								if (pmScript.isTeamAoffense == true) {
									if (pmScript.teamB_touched == false && pmScript.no_ko_penalty == false) {
										crossingOK = false;
									}
								}
								else {
									//if team B is offense, check teamA touch
									if (pmScript.teamA_touched == false && pmScript.no_ko_penalty == false) {
										crossingOK = false;
									}
								}
							}

							if (crossingOK) {
								//normal out of bounds
								bool switchOffense = false;
								// The last whistle flag is switchOffense; it is set only for
								// punts.
								if (isPunt) {
									switchOffense = true;
								}
								if (twoPtConv) {
									pmScript.pauseClockEvent = false;
									if (debugOn) {
										pmScript.whistle("debug: Loose Ball, Out of Bounds, missed 2pt", false, false, crossedZpos, transform.position.x, false, false, false, false, false, switchOffense);
									}
									else {
										pmScript.whistle("Missed 2 pt Conversion", false, false, crossedZpos, transform.position.x, false, false, false, false, false, switchOffense);
									}
								}
								else {
									if (debugOn) {
										pmScript.whistle("debug: Loose Ball, Out of Bounds", false, false, crossedZpos, transform.position.x, false, false, false, false, false, switchOffense);
									}
									else {
										pmScript.whistle("Out of Bounds", false, false, crossedZpos, transform.position.x, false, false, false, false, false, switchOffense);
									}
								}

							}
							else {
								if (debugOn) {
									pmScript.whistle("debug: penalty kickoff crossed sideline", false, false, crossedZpos, transform.position.x, false, false, false, true, false, false);
								}
								else {
									pmScript.whistle("Kickoff Penalty", false, false, crossedZpos, transform.position.x, false, false, false, true, false, false);
								}
							}
						}
					}
				}
			}
		}
		else {
			if (needDrag) {
				myRB.drag = 0.35f;
				myRB.angularDrag = 0.9f;
				needDrag = false;

				if (pmScript.playPhase == 1) {
					// Contacts with anything but the field or nets only get first-contact
					// handling; this ballUpForGrabs call differs from the field case only in its
					// fifth argument.
					pmScript.ballUpForGrabs(transform.position, transform.position, 10.0f, false, false, true, true);
				}
				isApass = false;
			}
		}
	}

	void OnTriggerEnter(Collider trigCollider) {
		// A good kick is reported on entering either goal trigger, with no playPhase check; both
		// kinds pass true as the tenth whistle flag, and only the extra point clears
		// pauseClockEvent.
		if (isFieldGoal) {
			if (trigCollider.gameObject == fg_trigger1 || trigCollider.gameObject == fg_trigger2) {
				bool xtraKick = pmScript.xtraKick;
				if (xtraKick) {
					pmScript.pauseClockEvent = false;
					if (debugOn) {
						pmScript.whistle("debug: Extra Point is good", false, false, crossedZpos, transform.position.x, false, false, false, false, true, false);
					}
					else {
						pmScript.whistle("Extra Point is Good", false, false, crossedZpos, transform.position.x, false, false, false, false, true, false);
					}
				}
				else {
					if (debugOn) {
						pmScript.whistle("debug: field goal is good", false, false, crossedZpos, transform.position.x, false, false, false, false, true, false);
					}
					else {
						pmScript.whistle("Field Goal!", false, false, crossedZpos, transform.position.x, false, false, false, false, true, false);
					}
				}
			}
		}
	}
}
