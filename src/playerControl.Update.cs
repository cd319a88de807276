/*
 * Runs one football player's behaviour each frame, for both the user-steered player and
 * computer-steered ones. It keeps the player upright at a fixed height and copies its position
 * into the play manager's shared arrays. It then either turns joystick and button input into
 * animator speed, direction and moves, or picks a target point and steers toward it. After that it
 * advances paired state flags (a start flag that leads to a began check, then an active flag that
 * leads to an ended check) for tackles, knockdowns, jumps, stiff arms, spins and dive rolls, and
 * times kicks and passes off animator curve values. kickBall turns a meter value and target into a
 * ballistic launch, get_ai_kick_pow supplies that value for computer kickers, and startColdBreath
 * restarts the breath cycle that the top of Update runs.
 */
using UnityEngine;

public partial class playerControl : MonoBehaviour {
	/// <summary>
	/// The order matters: the steps that write animator parameters from input or targeting come
	/// first, then the start/end state checks, then the kick and pass timing, and the handoff and
	/// pitch steps run last, so every later step sees the flags set earlier in the same frame.
	/// </summary>
	void Update () {
		// The breath cycles while the player mills about: it shows for 3 s, stays off for 5 s, and
		// the timer is reset on each toggle. While the player carries the ball and breath is
		// showing, nothing here stops it. With softStopBreath set, the next pass through stops it
		// at once and then shuts it off for good.
		if(isCold && allowColdBreath){
			coldBreathTimer = coldBreathTimer + Time.deltaTime;
			if(breathOn){
				if(!iHaveBall){//if running / playing, breath stops on a random interval (via softStopBreath and softStopTime)
					if(softStopBreath){//shortly after cyber-huddle
						coldBreathPS.Stop ();
						breathOn = false;
						coldBreathTimer = 0;
						// softStopBreath is still true on the next frames, so the off branch at 27
						// compares against this random 0 to 1 s delay and then disables the breath
						// object.
						softStopTime = Random.Range(0f, 1f);
					}
					else{//milling about
						if(coldBreathTimer > 3){
							coldBreathPS.Stop();
							breathOn = false;
							coldBreathTimer = 0;
						}
					}
				}
			}
			else{
				if(softStopBreath){//cyber-huddle
					if(coldBreathTimer > softStopTime){//cold breath is switched off after huddled for a stretch
						breathOn = false;
						coldBreathPS.gameObject.SetActive(false);
						// Clearing allowColdBreath skips this whole block from now on;
						// startColdBreath is what opens it again.
						allowColdBreath = false;
					}
				}
				else{//milling about
					if(coldBreathTimer > 5){//just huffing and puffing and chillin
						coldBreathPS.Play ();
						breathOn = true;
						coldBreathTimer = 0;
					}
				}
			}
		}
		// Only the yaw is forced to rotationToMaintain each frame; whatever x and z rotation the
		// transform has is kept.
		transform.localEulerAngles = new Vector3 (transform.localEulerAngles.x, rotationToMaintain, transform.localEulerAngles.z);
		// The position goes into the team's array at playerIndex. Other steps read opponents from
		// these arrays, for example positionsB at 196 and 1125.
		if (isUserTeam) {
			playManagerScript.positionsA [playerIndex] = transform.position;
		} else {
			playManagerScript.positionsB [playerIndex] = transform.position;
		}
		// Any height outside the 0 to 0.15 band snaps back to setYpos; small heights inside the
		// band are left alone.
		if (transform.position.y < 0 || transform.position.y > 0.15f) {
			transform.position = new Vector3 (transform.position.x, setYpos, transform.position.z);
		}
		if (isJoystickControl) {
			if (joystickEnabled) {
				// inputVector is only refreshed while the joystick is enabled; otherwise the last
				// value stays in use for the steps below.
				inputVector = new Vector2 (UltimateJoystick.GetPosition (ultimateJoystick).x, UltimateJoystick.GetPosition (ultimateJoystick).y);
			}
			// maxYpos caps forward stick speed at 121. It stays 1 unless the pre-snap defensive
			// limit below lowers it near the line.
			float maxYpos = 1;
			if (playPhase == 0) { //pre-snap
				// Pre-snap aiming for the kicking user: the stick's x moves the kick target
				// sideways, and the signed angle drives the pointer.
				if (isOffense && playerIndex == 1) { //user on offense and this instance of playerControl is the user
					if (isKick) {
						float maxDist = 0;
						Vector3 rawChange = Vector3.zero;
						Vector3 targetPos = Vector3.zero;
						switch (kickIndex) {
						case 1: //punt
							// The kick range grows with skill: punts reach 55 to 70 yards, field
							// goals 65 to 80, and kickoffs a fixed 73, all converted with mPerYd.
							// At skill 0.5 a punt reaches 62.5 yards.
							maxDist = Mathf.Lerp (55 * mPerYd, 70 * mPerYd, kickingSkill_pct);
							rawChange = maxDist * new Vector3 (inputVector.x, 0, inputVector.y);
							// The sideways offset is stick x times 1.25 times sidelineX. Stick y
							// has no effect on the target, which always sits maxDist further along
							// z.
							targetPos = new Vector3 (transform.position.x + (((inputVector.x * 1.25f)) * sidelineX), 0, transform.position.z + maxDist);
							break;
						case 2: //fg
							maxDist = Mathf.Lerp (65 * mPerYd, 80 * mPerYd, kickingSkill_pct);
							rawChange = maxDist * new Vector3 (inputVector.x, 0, inputVector.y);
							targetPos = new Vector3 (transform.position.x + (((inputVector.x * 1.13f)) * sidelineX), 0, transform.position.z + maxDist);
							break;
						case 3: //ko
							maxDist = 73 * mPerYd;
							rawChange = maxDist * new Vector3 (inputVector.x, 0, inputVector.y);
							targetPos = new Vector3 (transform.position.x + ((inputVector.x * 1.18f) * sidelineX), 0, transform.position.z + maxDist);
							break;
						}
						// A centred stick, within 0.05 on both axes, aims straight down the field.
						if(Mathf.Abs(inputVector.x) < 0.05f && Mathf.Abs(inputVector.y) < 0.05f){
							targetPos = transform.position + new Vector3(0, 0, maxDist);
						}
						// Vector3.Angle returns an unsigned 0 to 180 degrees, so the side is
						// restored from the stick's x sign on the next line.
						angToKick = Vector3.Angle (transform.forward, targetPos - transform.position + new Vector3 (0, 0, 3.36f));
						if (inputVector.x < 0) {
							angToKick = -angToKick;
						}
						kickScript.updatePointer (angToKick);
						// kickTargetPos is read later, when the animation curve reaches the kick
						// window, and passed to kickBall.
						kickTargetPos = targetPos;
					}
				} else { //user on defense
					// This branch covers every joystick player who is not offensive index 1. Such
					// a player may not pass maxY behind the scrimmage line, and speed is capped
					// linearly over the 2 units before it. Example: maxY at line minus 3.3 and z =
					// maxY minus 1 gives t 0.5, so maxYpos is 0.5.
					float yToReapproach = 2;
					float maxY = scrimmageLine.position.z - 3.3f;
					float minY = maxY - yToReapproach;
					if (isLineman) {
						maxY = scrimmageLine.position.z - 0.75f;
						minY = maxY - yToReapproach;
					}
					if (isKickoff) {
						maxY = scrimmageLine.position.z - (15 * mPerYd);
						minY = maxY - yToReapproach;
					}
					if (transform.position.z > minY) {
						// Mathf.Lerp clamps t, so once past maxY the cap is 0, and the position
						// itself is then pulled back to maxY.
						maxYpos = Mathf.Lerp (0, 1, (maxY - transform.position.z) / yToReapproach);
						if (transform.position.z > maxY) {
							transform.position = new Vector3 (transform.position.x, transform.position.y, maxY);
						}
					}
					if (canMoveLine) {
						if (my_lrd != null) {
							// my_lrd is only updated while canMoveLine is set, and it gets the
							// player's ground position at a fixed height of 0.1.
							my_lrd.updateLine (new Vector3 (transform.position.x, 0.1f, transform.position.z));
						}
					}
				}
			}
			// Defensive joystick players already move pre-snap, through this same mapping.
			if (playPhase == 1 || (!isOffense && playPhase == 0)) { //post-snap or defensive player but this was just snapped
				if (!isOffense) { //invert direction if on defense
					inputVector = -inputVector;
				}
				float magn = 0;
				// Speed comes from stick magnitude times 1.25, clamped to 0..maxYpos when pushing
				// forward and to -1..0 when pulling back. Example: stick (0.3, 0.6) has magnitude
				// 0.67, giving speed 0.84.
				magn = new Vector2 (inputVector.x, inputVector.y).magnitude;
				if (inputVector.y >= 0) {
					playerSpeed = Mathf.Clamp ((1.25f * magn), 0, maxYpos);
				} else {
					playerSpeed = Mathf.Clamp ((1.25f * -magn), -1, 0);
				}
				// The angle from straight up is folded into 0..90 degrees and divided by 90, and
				// the sign is taken from stick x. So (1, 0) gives 1, (0.5, -0.5) gives 0.5 and
				// (-1, 0) gives -1; a backward diagonal turns as much as a forward one.
				angleToRunTarget = Vector3.Angle (new Vector3 (0, 1, 0), new Vector3 (inputVector.x, inputVector.y, 0));
				if (inputVector.x >= 0) {
					if (angleToRunTarget <= 90) {
						playerDirection = angleToRunTarget / 90;
					} else {
						playerDirection = (180 - angleToRunTarget) / 90;
					}
					if (inputVector.x == 0) {
						// A pure vertical stick would give 0 here; it is set to 0.01 instead,
						// which the 0.05 dead zone below zeroes again.
						playerDirection = 0.01f;
					}
				} else {
					if (angleToRunTarget <= 90) {
						playerDirection = -(angleToRunTarget / 90);
					} else {
						playerDirection = -((180 - angleToRunTarget) / 90);
					}
					if (inputVector.x == 0) {
						playerDirection = -0.01f;
					}
				}
			}
			// While needHandoff is set, the stick does not drive the animator at all.
			if(!needHandoff){
				if (inputVector == Vector2.zero || forceStop) { //player may be intentionally putting on brakes
					anim.SetBool (stopParameter, true);
				} else {
					anim.SetBool (stopParameter, false);
				}
				anim.SetFloat (speedParameter, playerSpeed);
				if (Mathf.Abs (playerDirection) < 0.05f) {
					playerDirection = 0;
				}
				anim.SetFloat (directionParameter, playerDirection);
				// Running back is chosen when speed is below runBackJoystick and the stick is
				// mostly vertical, that is with |x| under 0.51.
				if (playerSpeed < runBackJoystick && Mathf.Abs (inputVector.x) < 0.51f) {
					anim.SetBool (runBackParameter, true);
				} else {
					anim.SetBool (runBackParameter, false);
				}
			}
			if (joystickEnabled) {
				// Every button is ignored while a pass or kick animation is running. Button 1
				// hikes pre-snap and starts the kick on kick plays; in a live play the QB throws
				// to intended receiver 0 and a ball carrier stiff-arms, and on defense it starts a
				// dive tackle.
				if (UltimateButton.GetButtonDown (ultimateButton1) || key1pressed) { //A - pass, stiff arm or tackle
					if (!passNormal && !puntNormal && !koNormal && !fgNormal) {
						if (isOffense) {
							if (playPhase == 0) {
								playManagerScript.hikeBall ();
								if (isKick) {
									switch (kickIndex) {
									case 1:
										startPunt ();
										break;
									case 2:
										startFieldGoal ();
										break;
									case 3:
										startKickoff ();
										break;
									}
								}
							}
							else if (playPhase == 1) {
								if (playerIndex == 1 && !ballReleased && !knockedDown && !knockedBack && !pastLineSignal
									&& !needHandoff && !isKeeper && !isKick) { //user hit A with QB - pass
									startPass (playManagerScript.intendedReceivers [0]);
								}
								else if (iHaveBall && !stiffArm && !spinMove) { //must have ball to do Stiff Arm
									stiffArm = true;
									stiffArmTimer = 0;
									int nearest = 0;
									// The arm goes to the side nearer the opponent: doStiffArm
									// gets false when the opponent is closer to rSide, and true
									// otherwise.
									nearest = nearestOpponent (transform.position, false, 0, false);
									Vector3 nearPos = Vector3.zero;
									nearPos = playManagerScript.positionsB [nearest];
									float right = Vector3.Distance (nearPos, rSide.position);
									float left = Vector3.Distance (nearPos, lSide.position);
									if (left > right) {
										doStiffArm (false);
									} else {
										doStiffArm (true);
									}
									// Animator layer 2 is turned off during the stiff arm and set
									// back to 1 at 968 when it finishes.
									anim.SetLayerWeight (2, 0);
								}
							}
						}
						else {
							// When someone holds the ball, the aim point is the carrier's position
							// plus 0.15 s of its velocity. Example: a carrier at z 10 moving +6 on
							// z gives an aim z of 10.9. tackleHasBall decides whether that aim or
							// the raw stick direction is used.
							if (playPhase == 1 && !tackling && !startTackle && !jumping) {
								bool simple = false;
								Vector3 raw_vel = Vector3.zero;
								if (playManagerScript.hasBall != null) {
									Vector3 ballPos = playManagerScript.hasBall.transform.position;
									simple = tackleHasBall (ballPos);
									Vector3 ballVel = Vector3.zero;
									playerControl pc = playManagerScript.hasBall.GetComponent<playerControl> ();
									ballVel = pc.myCharControl.velocity;
									targetPosition = ballPos + (0.15f * ballVel);
								}
								if (simple) {
									// A unit vector from the player toward the aim point, which
									// the tackle animation reads as its x and z velocity.
									raw_vel = -Vector3.Normalize (transform.position - targetPosition);
								}
								else {
									raw_vel = new Vector3 (inputVector.x, 0, inputVector.y);
								}
								anim.SetFloat (xVelParameter, raw_vel.x);
								anim.SetFloat (zVelParameter, raw_vel.z);
								anim.SetBool (tackleParameter, true);
								// Joystick dives always use blend 0; AI tackles take theirs from
								// getTackleBlend at 592.
								tackBlend = 0;
								diveTackle = true;
								startTackle = true;
							}
						}
					}
				} else if (UltimateButton.GetButtonDown (ultimateButton2) || key2pressed) {
					if (!passNormal && !puntNormal && !koNormal && !fgNormal) {
                    if (isOffense) {
                        if (playPhase == 0)
                        {
                            playManagerScript.hikeBall();
                            if (isKick)
                            {
                                switch (kickIndex)
                                {
                                    case 1:
                                        startPunt();
                                        break;
                                    case 2:
                                        startFieldGoal();
                                        break;
                                    case 3:
                                        startKickoff();
                                        break;
                                }
                            }
                        }
                        else if (playPhase == 1)
                        {
                            if (playerIndex == 1 && !ballReleased && !knockedDown && !knockedBack && !pastLineSignal
                                 && !needHandoff && !isKeeper && !isKick)
                            {
                                startPass(playManagerScript.intendedReceivers[1]);
                            }
                            else if (iHaveBall && !startSpin && !spinMove)
                            { //must have ball to do spin move
                                spinMove = true;
                                // The unsigned angle is turned into 0..360 degrees clockwise from
                                // up: stick right gives 90 and stick left gives 270.
                                // randomParameter is 1 for rightward spins and 0 for leftward
                                // ones.
                                float angled = Vector2.Angle(inputVector, Vector2.up);
                                if (inputVector.x < 0)
                                {
                                    angled = 360 - angled;
                                }
                                if (inputVector.x >= 0)
                                {
                                    anim.SetFloat(randomParameter, 1);
                                    anim.SetFloat(facingParameter, angled);
                                    anim.SetBool(spinParameter, true);
                                    startSpin = true;
                                }
                                else
                                {
                                    anim.SetFloat(randomParameter, 0);
                                    anim.SetFloat(facingParameter, angled);
                                    anim.SetBool(spinParameter, true);
                                    startSpin = true;
                                }
                            }
                        }
                    }
                    else
                    {
                        if (playPhase == 0)
                        {
                            playManagerScript.cyclePlayers();
                        }
                        else if (playPhase == 1)
                        {
                            if (ballUpForGrabs)
                            {
                                playManagerScript.nearestPlayer(playManagerScript.ballLandPos);
                            }
                            else
                            {
                                playManagerScript.nearestPlayer(playManagerScript.hasBall.transform.position);
                            }
                        }
                    }
					}
				}
            else if (UltimateButton.GetButtonDown(ultimateButton3) || key3pressed)
            { //Y - mnvr
                // Button 3 only hikes pre-snap and does not start a kick. In a live play the QB
                // throws to intended receiver 2 and a carrier dive rolls.
                if (!passNormal && !puntNormal && !koNormal && !fgNormal)
                {
                    if (isOffense)
                    {
                        if (playPhase == 0)
                        {
                            playManagerScript.hikeBall();
                        }
                        else if (playPhase == 1)
                        {
                            if (playerIndex == 1 && !ballReleased && !knockedDown && !knockedBack && !pastLineSignal
                                 && !needHandoff && !isKeeper && !isKick)
                            {
                                startPass(playManagerScript.intendedReceivers[2]);
                            }
                            else if (iHaveBall && !startDiveRoll && !diveRoll)
                            { //must have ball to do dive roll
                                diveRoll = true;
                                // The facing uses the same 0..360 conversion as the spin, and
                                // diveLeft records which way the stick pointed.
                                float turnGoal = Vector2.Angle(inputVector, Vector2.up);
                                if (inputVector.x < 0)
                                {
                                    turnGoal = 360 - turnGoal;
                                    diveLeft = true;
                                }
                                else
                                {
                                    diveLeft = false;
                                }
                                anim.SetFloat(facingParameter, turnGoal);
                                anim.SetBool(diveRollParam, true);
                                startDiveRoll = true;
                            }
                        }
                    }
                }
            }
				// The held state of button 4 is tracked from its down and up edges and mirrored to
				// the play manager. The keyboard alternative, key4pressed, is read directly at
				// 358.
				if (playPhase <= 1){
					if (UltimateButton.GetButtonDown(ultimateButton4)) { //D - sprint / swap in switch
						button4pressed = true;
						playManagerScript.but4pressed = true;
					}
					else if(UltimateButton.GetButtonUp(ultimateButton4)){
						button4pressed = false;
						playManagerScript.but4pressed = false;
					}
				}
				if (playPhase == 1) { //boost
					if (button4pressed || key4pressed) {
						if (!passNormal && !puntNormal && !koNormal && !fgNormal) {
							playManagerScript.boosting = true;
							// Boost only speeds the player up while the manager's boostTimer is
							// below boostLength; this code reads that timer but never advances it.
							// Example: speedBoost 1 on level 2 gives 1.2. Past the limit, boosting
							// stays true but the speed returns to base and the trail turns off.
							if (playManagerScript.boostTimer < playManagerScript.boostLength) {
								float tmpSpeedBoost = 1.13f;
								switch(levelOfDiff){
								case 0:
									tmpSpeedBoost = 1.15f;
									break;
								case 1:
									tmpSpeedBoost = 1.13f;
									break;
								case 2:
									tmpSpeedBoost = 1.2f;
									break;
								}
								anim.SetFloat (speedBoostParameter, speedBoost * tmpSpeedBoost);
								if (boostTrail != null) {
									boostTrail.SetActive (true);
								}
							} else {
								if (boostTrail != null) {
									boostTrail.SetActive (false);
								}
								anim.SetFloat (speedBoostParameter, speedBoost);
							}
						}
					}
					// Releasing both the button and the key clears the boost state and resets the
					// animator speed every frame.
					if (!key4pressed && !button4pressed) {
						if (boostTrail != null) {
							boostTrail.SetActive (false);
						}
						playManagerScript.boosting = false;
						anim.SetFloat (speedBoostParameter, speedBoost);
					}
				}
			}
		}
		else{ //automate movement
			// With forceStop set, no new target is chosen, but the code below still measures
			// against the last target and then sets the stop flag at 564.
			if (!forceStop) {
				if (!useWaypoints) {
					// Free players and the ball carrier recompute their target; holders, droppers
					// and players waiting on a loose ball keep theirs.
					if ((!holdPosition && !ballUpForGrabs && !dropBack) || iHaveBall) {
						calcTargetPosition ();
					}
					if (isReceiver && !goTackle) { //Adjust target position when nearby an incoming or in-flight ball
						// Receivers heading for a throw aim one routeVel ahead. getOpen is checked
						// afterwards, so it wins and makes the receiver stand in place.
						if (throwingTo) {
							targetPosition = transform.position + routeVel;
						}
						if (getOpen) {
							targetPosition = transform.position;
						}
						if(isKick){
							// On punts and kickoffs, receivers on the kick play head for waypoint
							// 1 until the ball leaves the foot.
							if(kickIndex == 1 || kickIndex == 3){
								if(!ballReleased){
									targetPosition = waypoints [1].position;
								}
							}
						}

					}
				}
				else{
					// On waypoint plays, currentWaypoint is used as set and is not advanced here;
					// only waypoint 0 is checked for null.
					if(waypoints[0] != null){
						targetPosition = waypoints[currentWaypoint].position;
					}
				}
				// A player who can reach a loose kicked ball heads for the landing spot, with
				// receivers offset by specialOffset. Once the other team has touched the ball,
				// kicking-team players chase the ball itself. Loose balls that are not punts or
				// kickoffs use dynamicCatchPosition.
				if (ballUpForGrabs && playPhase == 1) {
					if (canReachBall) {
						if(isKick){
							if(kickIndex == 1 || kickIndex == 3){
								if(isOffense){
									if(isUserTeam){
										if (!teamB_touched) {
											if (isReceiver) {
												targetPosition = playManagerScript.ballLandPos + specialOffset;
											} else {
												targetPosition = playManagerScript.ballLandPos;
											}
										} else {
											targetPosition = footballTransform.position;
										}
									}
									else{
										if (!teamA_touched) {
											if (isReceiver) {
												targetPosition = playManagerScript.ballLandPos + specialOffset;
											} else {
												targetPosition = playManagerScript.ballLandPos;
											}
										} else {
											targetPosition = footballTransform.position;
										}
									}
								}
								else{
									targetPosition = playManagerScript.ballLandPos;
								}
							}
							else{
								targetPosition = dynamicCatchPosition ();
							}
						}
						else{
							targetPosition = dynamicCatchPosition ();
						}
					}
					else{
						// This acts only once the reaction delay at 1360 has ended. Kickoff
						// coverage follows its waypoints until the other team touches the ball,
						// then chases it. Every other case in this branch, not only punts, heads
						// for the landing spot.
						if(!checkReachBall){
							if(isKick && kickIndex == 3){//ko
								if(isOffense){
									if (isUserTeam) {
										if (!teamB_touched) {
											targetPosition = waypoints [currentWaypoint].position;
										} else {
											targetPosition = footballTransform.position;
										}
									} else {
										if (!teamA_touched) {
											targetPosition = waypoints [currentWaypoint].position;
										} else {
											targetPosition = footballTransform.position;
										}
									}
								}
							}
							else{//punt
								targetPosition = playManagerScript.ballLandPos;
							}
						}
					}
					// isBallTarget overrides every choice above with the ball's live position.
					if(isBallTarget){
						targetPosition = footballTransform.position;
					}
				}
			}

			// The target is dropped to the ground so that a ball in the air does not add height to
			// the distance below.
			targetPosition = new Vector3 (targetPosition.x, 0, targetPosition.z);

			distanceToTarget = Vector3.Distance (transform.position, targetPosition);
			// Below runThreshold the player stops and metTarget is set (the else branch at 569).
			if (distanceToTarget >= runThreshold) {
				// The stop flag is left alone only for index 1 on a run play who still needs a
				// handoff and has not received it.
				if(playerIndex != 1 || isPassPlay || !needHandoff || handedOff){
					anim.SetBool (stopParameter, false);
				}
				// Speed is distance over slowDownFactor times 1.5, clamped to 0.3..1. Example:
				// slowDownFactor 0.4 gives a divisor of 0.6, so 0.3 units away gives 0.5, and 0.6
				// or more gives 1.
				aiSpeed = distanceToTarget / (slowDownFactor * 1.5f);
				aiSpeed = Mathf.Clamp (aiSpeed, 0.3f, 1);
				Vector3 vTargDist = (targetPosition - transform.position);
				// As with the stick, the angle is folded into 0..90 degrees. A target behind (over
				// 90 degrees) makes the player backpedal: speed turns negative and the direction
				// is mirrored. A target at a smaller x gives a negative direction.
				angleToRunTarget = Vector3.Angle (transform.forward, vTargDist);
				if (targetPosition.x <= transform.position.x) { //Running Right
					if (angleToRunTarget <= 90) {
						aiDirection = -angleToRunTarget / 90;
					} else {
						aiDirection = -((180 - angleToRunTarget) / 90);
						aiSpeed = aiSpeed * -1;
					}
				} else { //Running Left
					if (angleToRunTarget <= 90) {
						aiDirection = angleToRunTarget / 90;
					} else {
						aiDirection = (180 - angleToRunTarget) / 90;
						aiSpeed = -aiSpeed;
					}
				}
				// The non-user team faces the other way, so its direction sign is flipped.
				if (!isUserTeam) { //reverse these angles if we're on Defense (for automated motion)
					aiDirection = -aiDirection;
				}
				if (aiSpeed < runBackThresh && Mathf.Abs (aiDirection) < 0.51f) {
					anim.SetBool (runBackParameter, true);
				} else {
					anim.SetBool (runBackParameter, false);
				}
				// When a blocker runs at near full speed and the speed swings by more than 1.9 in
				// one frame, such as from 1 to -1, the previous speed is kept until flips have
				// added up to speedLockThresh seconds, and then the new sign is accepted.
				if (isBlocker) {//sometimes player will run blocker in wrong direction for some reason
					if (Mathf.Abs (aiSpeed) > 0.98f) {
						if (Mathf.Abs (lastSpeed - aiSpeed) > 1.9f) { //sign flip, lock previous
							speedLockTimer = speedLockTimer + Time.deltaTime;
							if (speedLockTimer < speedLockThresh) {
								aiSpeed = lastSpeed;
							} else {
								speedLockTimer = 0;
							}
						}
						lastSpeed = aiSpeed;
					} else {
						speedLockTimer = 0;
					}
				}
				// Speed and direction reach the animator only outside tackle, knock and drop-back
				// states. A drop-back instead uses a fixed -0.2 speed, with ±0.2 direction on
				// offPlayIndex 1 to 3.
				if (!tackling && !forceStop && !dropBack && !startTackle && !startKnockback
					&& !startKnockdown && !knockedBack) {
					anim.SetFloat (speedParameter, aiSpeed);
					if (Mathf.Abs (aiDirection) < 0.05f) {
						aiDirection = 0;
					}
					anim.SetFloat (directionParameter, aiDirection);
				}
				else{
					if(dropBack){
						anim.SetFloat (speedParameter, -0.2f);
						if(offPlayIndex == 1 || offPlayIndex == 2 || offPlayIndex == 3){ //pass plays
							if(isRunLeft){
								anim.SetFloat (directionParameter, -0.2f);
							}
							else{
								anim.SetFloat (directionParameter, 0.2f);
							}
						}
					}
				}
				if(forceStop){
					anim.SetBool (stopParameter, true);
				}
			}
			else {
				anim.SetBool (stopParameter, true);
				metTarget = true;
			}
		}
		// Live-play defensive tackling: AI defenders start a tackle once inside tackleThreshold of
		// the carrier, then the start/active flags move through checkTackleBegan and
		// checkTackleEnded. Outside the live phase, tackles are cleared every frame.
		if (!isOffense) { //Defensive Player
			if(playPhase == 1){
				if(!tackling){
					if (!isJoystickControl) { //AI Controlled Tackle - start tackle
						// Example: runThreshold 0.5 gives 0.65, which the clamp raises to 0.75;
						// the range runs from 0.75 to 1.25.
						tackleThreshold = Mathf.Clamp (runThreshold + 0.15f, 0.75f, 1.25f);
						bool validTarget = false;
						// Only the player who currently holds the ball counts as a valid target.
						if (targetPlayer != null && targetPlayer == playManagerScript.hasBall) {
							validTarget = true;
						}
						if (validTarget && !startTackle) {
							distanceToTarget = Vector3.Distance (transform.position, targetPlayerTrans.position);
							if (distanceToTarget <= tackleThreshold) {
								// A unit vector from targetPosition to this player, flipped for
								// the user team, gives the tackle animation its x and z velocity.
								Vector3 tackleVel = Vector3.Normalize (transform.position - targetPosition);
								if (isUserTeam) {
									tackleVel = -tackleVel;
								}
								anim.SetFloat (xVelParameter, tackleVel.x);
								anim.SetFloat (zVelParameter, tackleVel.z);
								anim.SetBool (tackleParameter, true);
								tackBlend = getTackleBlend ();
								startTackle = true;
							}
						}
					}
					if (startTackle) {
						checkTackleBegan();
					}
				}
				else{
					checkTackleEnded();
				}
			}
			else{
				tackling = false;
				anim.SetBool (tackleParameter, false);
			}
		}
		if (!knockedDown) { //Knockdown - set arguments
			if (startKnockdown) {
				// When a knockdown begins, offensive index 1 cancels whichever pass or kick
				// animation is active; only the first set flag in the chain is cleared.
				checkKnockDownBegan ();
				if (isOffense) {
					if (playerIndex == 1) {
						if (passNormal) {
							anim.SetBool (passNormalParameter, false);
							passNormal = false;
						} else if (puntNormal) {
							anim.SetBool (puntNormalParameter, false);
							puntNormal = false;
						} else if (koNormal) {
							anim.SetBool (koNormalParameter, false);
							koNormal = false;
						} else if (fgNormal) {
							anim.SetBool (fgNormalParameter, false);
							fgNormal = false;
						}
					}
				}
			}
		} else {
			checkKnockDownEnded ();
		}
		if (!almostTackle) { //Almost Tackled - animate reaction
			if (startAlmostTackled) {
				checkAlmostTackledBegan ();
			}
		} else {
			checkAlmostTackledEnded ();
		}
		if (!knockedBack) { //Knockback - set arguments
			if (startKnockback) {
				// Knockback cancels index 1's pass or kick the same way, but without the offense
				// check.
				checkKnockBackBegan ();
				if (playerIndex == 1) {
					if (passNormal) {
						anim.SetBool (passNormalParameter, false);
						passNormal = false;
					} else if (puntNormal) {
						anim.SetBool (puntNormalParameter, false);
						puntNormal = false;
					} else if (koNormal) {
						anim.SetBool (koNormalParameter, false);
						koNormal = false;
					} else if (fgNormal) {
						anim.SetBool (fgNormalParameter, false);
						fgNormal = false;
					}
				}
			}
		} else {
			checkKnockBackEnded ();
		}
		//Punt
		if (puntNormal) {
			// The long snap carries the ball from snapStartPos to the left hand over
			// longSnapInterval while spinning it through 540 degrees. Example: with a 0.5 s
			// interval, at 0.25 s the ball is halfway there and turned 270 degrees.
			if (longSnap) {
				longSnapTimer = longSnapTimer + Time.deltaTime;
				float pctLerp = longSnapTimer / longSnapInterval;
				footballTransform.position = Vector3.Lerp (snapStartPos, leftHandTransform.position, (pctLerp));
				footballTransform.localEulerAngles = new Vector3 (0, 0, Mathf.Lerp (0, 540, pctLerp));
				// After the snap, the ball is fixed to the hand and this player becomes hasBall,
				// at playerIndex minus 1 in the team array, before snapDone is called.
				if (longSnapTimer > longSnapInterval) {
					longSnap = false;
					footballRbody.isKinematic = true;
					football.transform.parent = leftHandTransform;
					football.transform.localPosition = new Vector3 (-0.041f, 0.092f, 0.123f);
					football.transform.localEulerAngles = new Vector3 (-55, 41, -180);
					if (isUserTeam) {
						playManagerScript.hasBall = playManagerScript.playersA [playerIndex - 1];
					} else {
						playManagerScript.hasBall = playManagerScript.playersB [playerIndex - 1];
					}
					whoTouchedIt ();
					iHaveBall = true;
					playManagerScript.snapDone ();
				}
			}
			// The punt curve drives the drop: between 0.2 and 0.8 the ball moves from where it
			// started under the hips to catchingHands, the kick fires once between 0.8 and 0.9,
			// and above 0.9 the punt state ends.
			float curveVal = anim.GetFloat (punt1CurveParameter);
			float ballThreshold = 0.2f;
			float footballThreshold = 0.8f;
			Vector3 catchingHands = new Vector3 (0.093f, -0.403f, 0.638f);
			if (curveVal > ballThreshold && curveVal < footballThreshold && !ballReleased) {
				footballTransform.parent = hipsTransform;
				// The starting local position is captured once, so the interpolation always runs
				// from the same point.
				if (!gotBallInfo) {
					transferPos_init = footballTransform.localPosition;
					gotBallInfo = true;
				}
				float tLerp = (curveVal - ballThreshold) / (footballThreshold - ballThreshold);
				footballTransform.localPosition = Vector3.Lerp (transferPos_init, catchingHands, tLerp);
				// localPosition is set fresh every frame first, so this added lift does not
				// accumulate. It rises to 0.5 at the midpoint and falls back: a tLerp of 0.25 adds
				// 0.25 and 0.75 adds 0.25.
				if (tLerp < 0.5f) {
					footballTransform.position = new Vector3 (footballTransform.position.x, footballTransform.position.y + tLerp, footballTransform.position.z);
				} else {
					footballTransform.position = new Vector3 (footballTransform.position.x, footballTransform.position.y + 0.5f - (tLerp - 0.5f), footballTransform.position.z);
				}
				canFumble = true;
			} else if (curveVal > 0.8f && curveVal < 0.9f) { //kick punt
				if (!ballReleased) {
					if (isUserTeam) {
						kickBall (kickScript.meterAmount, kickTargetPos, true);//true = punt
					} else {
						kickBall (get_ai_kick_pow(), kickTargetPos, true);//true = punt
					}
					canFumble = false;
					ballReleased = true;
					anim.SetBool (puntNormalParameter, false);
					// After the kick, the kicker leaves joystick control and moves under the AI
					// branch.
					isJoystickControl = false;
					forceStop = false;
					if (isUserTeam) {
						playManagerScript.punts_A++;
					} else {
						playManagerScript.punts_B++;
					}
				}
				float footballDist = Vector3.Distance (footballTransform.position, transform.position);
				// The ball's collider is turned on only once the ball is 1.5 units from the
				// kicker, or when the curve passes 0.9.
				if (footballDist > 1.5f) { //off the holder's hand, back to normal
					puntNormal = false;
					ballColliderOn ();
				}
			} else if (curveVal > 0.9f) {
				puntNormal = false;
				ballColliderOn ();
			}
		}
		//Field Goal
		if (fgNormal) {
			// The field goal snap works like the punt's, but it lands in holderHand and does not
			// call snapDone.
			if (longSnap) {
				longSnapTimer = longSnapTimer + Time.deltaTime;
				float pctLerp = longSnapTimer / longSnapInterval;
				footballTransform.position = Vector3.Lerp (snapStartPos, holderHand.position, (pctLerp));
				footballTransform.localEulerAngles = new Vector3 (0, 0, Mathf.Lerp (0, 540, pctLerp));
				if (longSnapTimer > longSnapInterval) {
					longSnap = false;
					footballRbody.isKinematic = true;
					football.transform.parent = holderHand;
					football.transform.localPosition = new Vector3 (-0.083f, 0.147f, 0.212f);
					football.transform.localEulerAngles = new Vector3 (-170, -221, 94.5f);
					if (isUserTeam) {
						playManagerScript.hasBall = playManagerScript.playersA [playerIndex - 1];
					} else {
						playManagerScript.hasBall = playManagerScript.playersB [playerIndex - 1];
					}
					whoTouchedIt ();
					iHaveBall = true;
				}
			}
			// Fumbles stay possible through the field goal until the kick releases the ball.
			canFumble = !ballReleased;
			float curveVal = anim.GetFloat (FG_curveParameter);
			// The field goal kick fires once between 0.4 and 0.7 on the curve, and only this kick
			// calls set_zFollow.
			if (curveVal > 0.4f && curveVal < 0.7f) { //kick ball
				if (!ballReleased) {
					if (isUserTeam) {
						kickBall (kickScript.meterAmount, kickTargetPos, false);//false = fg
					} else {
						kickBall (get_ai_kick_pow(), kickTargetPos, false);//false = fg
					}
					canFumble = false;
					ballReleased = true;
					anim.SetBool (fgNormalParameter, false);
					isJoystickControl = false;
					forceStop = false;
					playManagerScript.set_zFollow (true);
				}
				float footballDist = Vector3.Distance (footballTransform.position, transform.position);
				if (footballDist > 1.5f) { //off the holder's hand, back to normal
					ballColliderOn ();
					playManagerScript.forceAllIdle ();
				}
			} else if (curveVal > 0.7f && curveVal < 0.9f) { //ball should be in the air
				// needSpiral runs once in the 0.7 to 0.9 window: it adds backspin torque and calls
				// endPlacehold on the player stored at index 4 of the kicking team's array.
				if (needSpiral) {
					ballColliderOn ();
					footballRbody.maxAngularVelocity = 100;
					footballRbody.AddRelativeTorque (new Vector3 (-20, 0, 0));
					GameObject teamGo_fg;
					if (isUserTeam) {
						teamGo_fg = playManagerScript.playersA [4];
					} else {
						teamGo_fg = playManagerScript.playersB [4];
					}
					playerControl pc_fg = teamGo_fg.GetComponent<playerControl> ();
					pc_fg.endPlacehold ();
					needSpiral = false;
				}
			} else if (curveVal > 0.9f) {
				// Past 0.9 every player is forced idle and the field goal state ends.
				playManagerScript.forceAllIdle ();
				fgNormal = false;
			}
		}
		//Kickoff
		if (koNormal) {
			float curveVal = anim.GetFloat (kickoffCurveParameter);
			// The kickoff is signalled once, when the curve passes 0.3. After that this first test
			// is false, so the kick window below can be reached.
			if (curveVal > 0.3f && !kickoffSignal) {
				if (!kickoffSignal) {
					playManagerScript.signalKickoff ();
					kickoffSignal = true;
				}
			} else if (curveVal > 0.8f && curveVal < 0.9f) { //kick ball
				if (!ballReleased) {
					if (isUserTeam) {
						kickBall (kickScript.meterAmount, kickTargetPos, false);
					} else {
						kickBall (get_ai_kick_pow(), kickTargetPos, false);
					}
					canFumble = false;
					ballReleased = true;
					anim.SetBool (koNormalParameter, false);
					isJoystickControl = false;
					forceStop = false;
				}
				float footballDist = Vector3.Distance (footballTransform.position, transform.position);
				if (footballDist > 1.5f) { //off the holder's hand, back to normal
					koNormal = false;
					ballColliderOn ();
				}
			} else if (curveVal > 0.9f) {
				koNormal = false;
				ballColliderOn ();
			}
		}
		if (passNormal && isOffense) {//aim at the receiver's lead position and keep the passer behind the line until release
			// The passer aims at the receiver's position plus 0.8 s of its velocity. Example: a
			// receiver at z 20 moving 5 per second on z is led to z 24. The angle's sign depends
			// on which side the lead point lies, mirrored for the non-user team.
			float curveVal = anim.GetFloat (pass1CurveParameter);
			CharacterController cc = receiver.GetComponent<CharacterController> ();
			Vector3 recVel = cc.velocity;
			float factor = 0.8f;
			Vector3 recMove = new Vector3 (recVel.x * factor, 0, recVel.z * factor);
			Vector3 newRecPos = receiver.transform.position + recMove;
			Vector3 deltaVec_rec = newRecPos - transform.position;
			float passAng = Vector3.Angle (deltaVec_rec, transform.forward);
			if (isUserTeam) {
				if (transform.position.x > newRecPos.x) {
					passAng = -passAng;
				}
			} else {
				if (transform.position.x < newRecPos.x) {
					passAng = -passAng;
				}
			}
			anim.SetFloat (passAngleParameter, passAng);
			// Until release the passer is held at the scrimmage line: the user team may not go
			// past it on +z, the other team on -z. A fumble is possible up to curve 0.5.
			if (curveVal < 0.9f && !ballReleased) {
				if (isUserTeam) {
					if (transform.position.z > scrimmageLine.position.z) {
						transform.position = new Vector3(transform.position.x, transform.position.y, scrimmageLine.position.z);
					}
				} else {
					if (transform.position.z < scrimmageLine.position.z) {
						transform.position = new Vector3(transform.position.x, transform.position.y, scrimmageLine.position.z);
					}
				}
				if (curveVal < 0.5f) {
					canFumble = true;
				}
			} else if (curveVal > 0.9f && !ballReleased) {
				// The ball leaves the hand once the curve passes 0.9; at 0.99 or more the hand
				// colliders come back on and the pass state ends.
				releaseBall ();
				ballReleased = true;
				anim.SetBool (passNormalParameter, false);
			} else if (curveVal >= 0.99f) {
				if (!ballReleased) {
					releaseBall();
				}
				rightHandTransform.gameObject.GetComponent<Collider> ().enabled = true;
				leftHandTransform.gameObject.GetComponent<Collider> ().enabled = true;
				passNormal = false;
				anim.SetBool (passNormalParameter, false);
			}
		}
		if (canReachBall) {
			// timeTilCatch refreshes timeUntilCatch, which the jump choice below reads.
			timeTilCatch ();
		}
		// Only defenders on non-kick plays choose and start catch jumps here; 100 for distance and
		// height means no jump is chosen without a reachable ball.
		if (!jumping && !isOffense && !isKick) {
			float targContDist = 100;
			float yGain = 100; //height of leap
			if (canReachBall) {
				yGain = myCatchHeight (timeUntilCatch);
				targContDist = Vector3.Distance (targetPosition, transform.position);
			}
			if (!startJump) {
				// A jump is chosen only for a catch point at least 2 units inside sidelineX and
				// farendzoneZ.
				if (canReachBall && Mathf.Abs(targetPosition.x) < sidelineX - 2 && Mathf.Abs(targetPosition.z) < farendzoneZ - 2) {
					jumpIndex = setJumpIndex (yGain, targContDist);
				}
				if (jumpIndex != 0) {
					float maxAllowTime = 10;
					// jumpIndex 1 is a jump, 2 a dive and 3 a jump up, each with its own allowed
					// time; any other index gets 10 s.
					if (jumpIndex == 1) { // jump
						maxAllowTime = jumpTime;
					} else if (jumpIndex == 3) { // jump up
						maxAllowTime = jumpUpTime;
					} else if (jumpIndex == 2) { // dive
						maxAllowTime = diveTime;
					}
					if (ballUpForGrabs) {
						if (canReachBall) { //Should prevent them from attempting to jump when drive-blocked or ball not actually within reach
							// The jump starts once the catch is within the move's duration, or at
							// once when forceDive is set. A forced dive aims at the ball with the
							// player's current speed plus twice the ball's velocity. A normal jump
							// uses the player's velocity, with x reduced by half the predicted
							// miss.
							if (timeUntilCatch < maxAllowTime || forceDive) {
								Vector3 charVel = myCharControl.velocity.magnitude * Vector3.Normalize (footballTransform.position - transform.position);
								Vector3 ballVel = footballRbody.velocity;
								anim.SetInteger (jumpIndexParameter, jumpIndex);
								anim.SetBool (jumpParameter, true);
								float xAdjust = 0;
								if (jumpIndex == 1) {
									// Example: a predicted catch x of 3.0 against a target x of
									// 2.0 gives an xAdjust of 0.5.
									float xDelta = myCatchXposition (timeUntilCatch).x - targetPosition.x;
									xAdjust = 0.5f * xDelta;
								}
								if (float.IsNaN (xAdjust)) {
									xAdjust = 0;
								}
								if (isUserTeam) {
									if (forceDive) {
										anim.SetFloat (xVelParameter, charVel.x + (2 * ballVel.x));
										anim.SetFloat (zVelParameter, charVel.z + (2 * ballVel.z));
									} else {
										anim.SetFloat (xVelParameter, myCharControl.velocity.x - xAdjust);
										anim.SetFloat (zVelParameter, myCharControl.velocity.z);
									}
								} else {
									if (forceDive) {
										anim.SetFloat (xVelParameter, -charVel.x - (2 * ballVel.x));
										anim.SetFloat (zVelParameter, -charVel.z - (2 * ballVel.z));
									} else {
										anim.SetFloat (xVelParameter, -myCharControl.velocity.x - xAdjust);
										anim.SetFloat (zVelParameter, -myCharControl.velocity.z);
									}
								}
								startJump = true;
								forceDive = false;
								// Starting a jump cancels any tackle in progress.
								if (tackling) {
									tackling = false;
									anim.SetBool (tackleParameter, false);
								}
							}
						}
					}
				}
			} else {
				checkJumpBegan ();
			}
		} else {
			// This else branch covers jumping players and, every frame, also offense and kick-play
			// players.
			checkJumpEnded();
		}
		if (stiffArm) { //Do visible effect initially as soon as stiffArm is true, then disable any active tackles
			if (playPhase == 1) { //don't do stiff arm if not in play because blend weights get messed up
				stiffArmTimer = stiffArmTimer + Time.deltaTime;
				// Stiff arm layer 3 fades in over 0.15 s, holds to 0.6 s, and fades out to 0 at
				// 0.8 s.
				if (stiffArmTimer < 0.8f && !knockedDown) {
					if (stiffArmTimer < 0.15f) {
						anim.SetLayerWeight (3, stiffArmTimer / 0.15f);
					} else if (stiffArmTimer < 0.6f) {
						anim.SetLayerWeight (3, 1);
					} else {
						anim.SetLayerWeight (3, (0.8f - stiffArmTimer) / 0.2f);
					}
				} else {
					// The stiff arm only ends when no near-tackle is under way. The ball then goes
					// back to a fixed pose in the right hand, and layer 2 is restored.
					if (!almostTackle) {
						stiffArm = false;
						anim.SetLayerWeight (3, 0);
						if (iHaveBall) {
							football.transform.parent = rightHandTransform;
							football.transform.localPosition = new Vector3 (-0.095f, -0.06f, -0.04f);
							football.transform.localEulerAngles = new Vector3 (-80, 241, 47);
						}
						anim.SetLayerWeight (2, 1);
					}
				}
			} else {
				// While the flag stays set outside the live phase, zeroBlendWeights is called
				// every frame.
				zeroBlendWeights ();
			}
		}
		if (stiffArmCooldown) {
			stArmCoolTimer = stArmCoolTimer + Time.deltaTime;
			// The cooldown clears sa_cool_thresh seconds after the flag is set.
			if (stArmCoolTimer > sa_cool_thresh) {
				stArmCoolTimer = 0;
				stiffArmCooldown = false;
			}
		}
		//Check if QB should do something on Offense
		if (playPhase == 1) {
			if (!isUserTeam) {
				if (isOffense) {
					if (iHaveBall && !isKick) { //AI
						// The AI QB scans every qbScanInterval seconds and throws to the first of
						// the three intended receivers whose route is done and who is visible,
						// clear to throw and open above recOpenThresh.
						if (playerIndex == 1 && isPassPlay && !ballAway && !pastLineSignal) {
							qbScanTimer = qbScanTimer + Time.deltaTime;
							if (qbScanTimer > qbScanInterval && !qbDropping) {
								if (!passNormal && !ballReleased && !knockedDown && !knockedBack && !pastLineSignal && !needHandoff && !isKeeper) {
									int rec_1 = playManagerScript.intendedReceivers [0];
									int rec_2 = playManagerScript.intendedReceivers [1];
									int rec_3 = playManagerScript.intendedReceivers [2];
									get_qb_avoids ();
									bool doneRoute_1 = recRouteDone (rec_1);
									bool doneRoute_2 = recRouteDone (rec_2);
									bool doneRoute_3 = recRouteDone (rec_3);
									bool visible_1 = isRecVisible (rec_1);
									bool visible_2 = isRecVisible (rec_2);
									bool visible_3 = isRecVisible (rec_3);
									float recOpenSum_1 = isRecOpen (rec_1);
									// Each isRecOpen call overwrites flightTime, so it has to be
									// read right after each call and before the next one.
									float recFlightTime_1 = flightTime; //calls my personal copy of flightTime saved by isRecOpen
									float recOpenSum_2 = isRecOpen (rec_2);
									float recFlightTime_2 = flightTime;
									float recOpenSum_3 = isRecOpen (rec_3);
									float recFlightTime_3 = flightTime;
									// The same nearest-defender position is used for all three
									// clear-to-throw checks.
									Vector3 neaDef = nearestPlayerPos (transform.position, true);
									bool clear_1 = clearToThrow (recFlightTime_1, neaDef);
									bool clear_2 = clearToThrow (recFlightTime_2, neaDef);
									bool clear_3 = clearToThrow (recFlightTime_3, neaDef);
									bool rightRec_1 = true;
									bool rightRec_2 = true;
									bool rightRec_3 = true;
									if (rightRec_1 && doneRoute_1 && visible_1 && clear_1 && (recOpenSum_1 > recOpenThresh)) {
										startPass (rec_1);
									} else if (rightRec_2 && doneRoute_2 && visible_2 && clear_2 && (recOpenSum_2 > recOpenThresh)) {
										startPass (rec_2);
									} else if (rightRec_3 && doneRoute_3 && visible_3 && clear_3 && (recOpenSum_3 > recOpenThresh)) {
										startPass (rec_3);
									}
								}
								// The timer resets after each scan whether or not a pass started;
								// while qbDropping, no scan runs and the timer keeps growing.
								qbScanTimer = 0;
							}
							if (qbDropping) {
								qbDropTimer = qbDropTimer + Time.deltaTime;
								// When the drop ends, the forced stop is released and the slowdown
								// factor recomputed.
								if (qbDropTimer > qbDropThresh) {
									qbDropping = false;
									forceStop = false;
									getSlowDownFactor ();
								}
							}
						} else { //ball carriers that aren't SG Qb
							// AI carriers use avoidMe, the defender to evade, for three moves: a
							// stiff arm, a spin and a dive roll.
							if (!needHandoff || playerIndex != 1) {
								if (avoidMe != null) {
									Vector3 toAvoid = avoidMe.position - transform.position;
									float distToAvoid = Vector3.Distance (avoidMe.position, transform.position);
									float distPastLine = scrimmageLine.position.z - transform.position.z;
									float distToGoalLine = Mathf.Abs((-endZoneZ) - transform.position.z);
									ai_useStiffTimer += Time.deltaTime;
									// Every 0.5 seconds the AI rolls whether it may stiff-arm;
									// the flag stays set until stiffArm_ai uses and clears it.
									if (ai_useStiffTimer > 0.5f) { //Roll random to see if I should StiffArm
										ai_useStiffTimer = 0;
										float rt_timerRandThresh = 0;
										float rt_minChance = 0;
										float rt_maxChance = 1;
										switch(levelOfDiff){ //will calculate which range the skill percent falls into and lerp there
											case 0:
												rt_minChance = 0.33f;
												rt_maxChance = 0.8f;
												break;
											case 1:
												rt_minChance = 0.5f;
												rt_maxChance = 0.9f;
												break;
											case 2:
												rt_minChance = 0.66f;
												rt_maxChance = 0.95f;
												break;
										}
										// Example: level 1 with rushing skill 0.5 gives a 0.7
										// chance per roll, with a roll every 0.5 s.
										rt_timerRandThresh = Mathf.Lerp(rt_minChance, rt_maxChance, rushingSkill_pct);
										if (Random.Range (0f, 1f) < rt_timerRandThresh) {
											ai_useStiffArm = true;
										}
									}
									if (!stiffArm && !spinMove && !knockedDown && !stiffArmCooldown && !diveRoll && ai_useStiffArm) {
										float angDier = Vector3.Angle (hipsTransform.forward, toAvoid);
										// A stiff arm needs the defender within 3.3 units and at
										// an angle from the hips' facing strictly between
										// sa_angle_zone and 180 minus sa_angle_zone, so off to one
										// side.
										if (distToAvoid < 3.3f && angDier > sa_angle_zone && angDier < (180 - sa_angle_zone)) { //angle between direction I am running to direction I am going to avoid, pos = I'm in front
											stiffArm_ai ();
										}
									}
									float curMagnitude = myCharControl.velocity.magnitude;
									bool stuckAndRunBack = false;
									bool doDiveForce = false;
									// stuckTimer only grows while speed is under 2.5 and is not
									// reset by moving faster, so slow stretches add up. At
									// stuckThresh a forced move is picked.
									if (curMagnitude < 2.5f) {
										stuckTimer = stuckTimer + Time.deltaTime;
									}
									if (stuckTimer > stuckThresh) {
										float dive_rand = 0.1f; //10%
										float deltaAhead_1 = firstDownGoalLine.position.z - transform.position.z;
										stuckAndRunBack = true;
										stuckTimer = 0;
										// The dive chance starts at 0.1 and gains 0.4 when the
										// first-down line's z minus own z exceeds -2, and another
										// 0.4 within 2 of the goal line, up to 0.9.
										if (deltaAhead_1 > -2) {
											dive_rand = dive_rand + 0.4f;
										}
										if (distToGoalLine < 2) {
											dive_rand = dive_rand + 0.4f;
										}
										if (Random.Range (0f, 1f) < dive_rand) {
											doDiveForce = true;
										}
									}
									if (!spinMove && !startSpin && !startDiveRoll && !diveRoll) {
										float angDier = Vector3.Angle (hipsTransform.forward, toAvoid);
										// The spin fires for a defender 2.6 to 5.5 units away,
										// roughly ahead and near the line, or when stuck without a
										// dive. A stuck player who drew a dive skips the spin and
										// rolls below.
										if ((distToAvoid < 5.5f && distToAvoid > 2.6f && angDier < (sa_angle_zone + 8) && distPastLine > -0.3f) || 
											(stuckAndRunBack && !doDiveForce)) { //angle between direction I am running to direction I am going to avoid, pos = I'm in front
											spinMove_ai ();
											stuckAndRunBack = false;
										}
									}
									if (!startDiveRoll && !diveRoll && !spinMove && !startSpin) {
										if ((stuckAndRunBack && doDiveForce) ||
										 	(distToGoalLine < 2 && avoidMe.position.z > transform.position.z)) { //if stuck near goal line and defender is ahead of me or just going in straight behind me
											diveRoll_ai ();
										}
									}
								} else {
									int nearest_def_to_ball = nearestOpponent (transform.position, false, 0, true); //true means consider which team is ahead
									// With no avoidMe yet, the nearest opponent, counting who is
									// ahead, is taken from playersA at the returned index minus 1.
									avoidMe = playManagerScript.playersA [nearest_def_to_ball - 1].transform;
								}
							}
						}
					}
				}
			}
			if (spinMove) {
				if (startSpin) {
					checkSpinMoveBegan ();
				} else {
					checkSpinMoveEnded ();
				}
				// While the spin's or dive's scoring flag is set, an opponent within 4 units marks
				// the tackle as avoided.
				if (enableSpin_pts) {
					Vector3 playerPos = transform.position;
					int avoidIndex_sp = nearestOpponent (playerPos, false, 0, false);
					Vector3 avoidPos_sp = playManagerScript.positionsB [avoidIndex_sp];
					float avoidDist_sp = Vector3.Distance (playerPos, avoidPos_sp);
					if (avoidDist_sp < 4) {
						avoidedTackle = true;
					}
				}
			}
			if (diveRoll) {
				if (startDiveRoll) {
					checkDiveMoveBegan ();
				} else {
					checkDiveMoveEnded ();
				}
				if (enableDive_pts) {
					Vector3 playerPos = transform.position;
					int avoidIndex_sp = nearestOpponent (playerPos, false, 0, false);
					Vector3 avoidPos_sp = playManagerScript.positionsB [avoidIndex_sp];
					float avoidDist_sp = Vector3.Distance (playerPos, avoidPos_sp);
					if (avoidDist_sp < 4) {
						avoidedTackle = true;
					}
				}
			}
		}
		//If a receiver is on Offense and getting open then wave arms to get attention of QB
		if (isReceiver && !ballAway) {
			if (getOpen) {
				// Every random 0.4 to 1.4 s the wave flips, and the arm weight jumps to the
				// opposite end before fading 0.05 per frame toward the new state; a full fade
				// takes 20 frames.
				armWaveTimer = armWaveTimer - Time.deltaTime;
				if (armWaveTimer < 0) {
					armWaveTimer = Random.Range (0.4f, 1.4f);
					armWave = !armWave;
					if (armWave) {
						armWeight = 0;
					} else {
						armWeight = 1;
					}
				}
				if (armWave) {
					armWeight = Mathf.Clamp (armWeight + 0.05f, 0, 1f);
					anim.SetLayerWeight (1, armWeight);
				}
				else{
					armWeight = Mathf.Clamp (armWeight - 0.05f, 0, 1f);
					anim.SetLayerWeight (1, armWeight);
				}
				anim.SetBool (getOpenParameter, true);
				openMoveTimer = openMoveTimer + Time.deltaTime;
				// Every openMoveInterval a value is drawn from the low band 0 to 0.33 or the high
				// band 0.66 to 1. It is then forced into one band near the scrimmage line, the far
				// end zone or a sideline at x ±24.5; later clamps override earlier ones. The rules
				// are mirrored for the non-user team.
				if (openMoveTimer > openMoveInterval) {
					float openRnd = 0;
					if (Random.Range (0f, 1f) > 0.5f) {
						openRnd = Random.Range (0.66f, 1f);
					} else {
						openRnd = Random.Range (0f, 0.33f);
					}
					if (isUserTeam) {
						if (Mathf.Abs (transform.position.z - scrimmageLine.position.z) < getOpenBoundary) {
							openRnd = Mathf.Clamp (openRnd, 0, 0.33f);
						}
						if (Mathf.Abs (farendzoneZ - transform.position.z) < getOpenBoundary) {
							openRnd = Mathf.Clamp (openRnd, 0.66f, 1);
						}
						if (transform.position.x < 0) {
							if (Mathf.Abs (transform.position.x - (-24.5f)) < getOpenBoundary) {
								openRnd = Mathf.Clamp (openRnd, 0.66f, 1);
							}
						} else {
							if (Mathf.Abs (transform.position.x - 24.5f) < getOpenBoundary) {
								openRnd = Mathf.Clamp (openRnd, 0, 0.33f);
							}
						}
					} else {
						if (Mathf.Abs (scrimmageLine.position.z - transform.position.z) < getOpenBoundary) {
							openRnd = Mathf.Clamp (openRnd, 0, 0.33f);
						}
						if (Mathf.Abs (transform.position.z - (-farendzoneZ)) < getOpenBoundary) {
							openRnd = Mathf.Clamp (openRnd, 0.66f, 1);
						}
						if (transform.position.x > 0) {
							if (Mathf.Abs (24.5f - transform.position.x) < getOpenBoundary) {
								openRnd = Mathf.Clamp (openRnd, 0.66f, 1);
							}
						} else {
							if (Mathf.Abs ((-24.5f) - transform.position.x) < getOpenBoundary) {
								openRnd = Mathf.Clamp (openRnd, 0, 0.33f);
							}
						}
					}
					anim.SetFloat (openMoveParameter, openRnd);
					openMoveTimer = 0;
				}
			} else {
				// Receivers who are not getting open have slowDownFactor reset to 0.4 and the arm
				// layer turned off every frame.
				slowDownFactor = 0.4f;
				armWeight = 0;
				anim.SetLayerWeight (1, 0);
				anim.SetBool (getOpenParameter, false);
			}
		}
		if (playPhase == 1) {
			if (isBlocker) { //Update Drop Back & Zone Positions
				// A blocker drops back for dropBackThresh seconds, then takes a zone position and
				// goes idle. After that, identifyThreat runs every idThreatInterval seconds.
				if (dropBack) {
					dropBackTimer = dropBackTimer + Time.deltaTime;
					if (dropBackTimer > dropBackThresh) {
						dropBack = false;
						idThreatTimer = 0;
						isZonePosition = true;
						getSlowDownFactor ();
						forceIdle ();
					}
				} else {
					idThreatTimer = idThreatTimer + Time.deltaTime;
					if (idThreatTimer > idThreatInterval) {
						identifyThreat ();
						idThreatTimer = 0;
					}
				}
			}
			if (isLineman && bounceOut) {
				// bounceOut clears after bounceOutInterval; the timer is not reset here.
				bounceOutTimer = bounceOutTimer + Time.deltaTime;
				if (bounceOutTimer > bounceOutInterval) {
					bounceOut = false;
				}
			}
			if (!isUserTeam && iHaveBall) {
				avoidTimer = avoidTimer + Time.deltaTime;
				// An AI carrier re-picks its defender every avoidInterval seconds, and only
				// switches when the nearest is within 15 units or none is set.
				if (avoidTimer > avoidInterval) {
					int nearest_def = nearestOpponent (transform.position, false, 0, true); //true means include 'distance ahead' between team B and team A
					Transform nearestDef_Trans = playManagerScript.playersA [nearest_def - 1].transform;
					if (Vector3.Distance (nearestDef_Trans.position, transform.position) < 15 || avoidMe == null) {
						avoidMe = nearestDef_Trans;
					}
					avoidTimer = 0;
				}
			}
		}
		if (startBlock) {
			checkBlockBegan ();
		}
		else if (blocking) {
			checkBlockEnded ();
		}
		//Step on whistle
		if (iHaveBall && playPhase == 1) {
			// steppedInBounds stays true once the carrier's |z| falls inside endZoneZ.
			if (Mathf.Abs (transform.position.z) < endZoneZ) {
				steppedInBounds = true;
			}
			checkForWhistles ();
			//Extra Points - calculation but no count
			if (comboMult >= 1) {
				comboTimer = comboTimer + Time.deltaTime;
			}
			//end extra points
			//Fix stuck animations on release
			animsReleased = anim.GetBool(released_param);
			// Watchdog: if the animator's released flag stays false for checkLoco_int seconds
			// while carrying, tackles and blocks are cleared and the animator is reset to idle.
			if (!animsReleased) {
				checkLoco_tmr = checkLoco_tmr + Time.deltaTime;
			} else {
				checkLoco_tmr = 0;
			}
			if (checkLoco_tmr > checkLoco_int) {
				print ("got stuck");
				checkLoco_tmr = 0;
				clearTackleAndBlock ();
				initializeAnimator ();
				forceIdle ();
			}
			//end fix stuck
		}
		//Assign Idle Blend Animation Values
		if (playPhase == 0) {
			// Pre-snap idle poses come from the role: the QB's depends on the kick type, and other
			// players' on index groups. The index-5 field goal case, then the defensive role
			// flags, override in that order; a defender matching none of them keeps its index
			// value.
			if (playerIndex == 1) { //QB
				if (isKick) {
					if (kickIndex == 1) {//punt
						idleBlend = 7.0f;
					} else if (kickIndex == 2) {//fg
						idleBlend = 7.0f;
					} else if (kickIndex == 3) {//ko
						idleBlend = 6.0f;
					}
				} else {
					idleBlend = 2;
				}
			} else if (isKick && kickIndex == 3) {//ko
				idleBlend = 2.5f;
			} else if (playerIndex == 7 || playerIndex == 8 || playerIndex == 9 || playerIndex == 10 || playerIndex == 11) { //Tie Offense
				idleBlend = 1.5f;
			} else if (playerIndex == 2 || playerIndex == 3 || playerIndex == 4) { //RB, WR, WR
				idleBlend = 2.5f;
			} else if (playerIndex == 5 || playerIndex == 6) { //WR or TE
				idleBlend = 3.0f;
			} else { //OL
				idleBlend = 0;
			}
			if (playerIndex == 5 && isKick && kickIndex == 2) { //fg wr
				idleBlend = 6.5f;
			}
			if (!isOffense) {//Defensive Secondary and dbackups
				if (isKickoff) {
					idleBlend = 2.5f;
				} else if (isSafety || isMiddleLB) {
					idleBlend = 3.0f;
				} else if (isLineman) {
					idleBlend = 1.5f;
				} else if (isCorner) {
					idleBlend = 2.5f;
				}
			}
		} else if (playPhase == 1) {
			// After the snap, the QB checks for a pullback until pullBackQB is set, using blend 1
			// in the pocket and 0 once past the line or as a keeper. crouch overrides every case
			// with 4.5.
			if (playerIndex == 1 && isOffense && !ballAway && !handedOff && !isKick) { //QB post snap
				if (!pullBackQB) {
					checkPullbackBegan ();
				}
				if (!pastLineSignal && !isKeeper) {
					idleBlend = 1;
				} else {
					idleBlend = 0;
				}
			} else if (playerIndex == 1 && isKick) {//QB during punt or fg
				idleBlend = 2;
			} else if (isKick && kickIndex == 3 && !ballAway) {//ko
				idleBlend = 2.5f;
			} else if (isReceiver && !iHaveBall && !looseBall) {
				idleBlend = 0.5f;
			} else if (isKickoff) {
				idleBlend = 2.5f;
			} else { //OL
				idleBlend = 0;
			}
			if (playerIndex == 5 && isKick && kickIndex == 2) { //fg wr
				idleBlend = 6.5f;
			}
			if (crouch) {
				idleBlend = 4.5f;
			}
		}
		// The blend is written every frame; phases other than 0 and 1 keep the last value.
		anim.SetFloat (idleBlendParameter, idleBlend);
		if (checkReachBall && playPhase == 1) { //player has reaction time before attempting to reach for the ball
			reactionTimer = reactionTimer + Time.deltaTime;
			// Once the reaction time has passed, reachBallCalc runs once. On passes, offensive
			// players marked ineligible skip it unless they are user-controlled. reactionTimer is
			// not reset here.
			if (reactionTimer >= reactionTime) {
				checkReachBall = false;
				if (isApass && isOffense) {
					if (!playManagerScript.ineligibles [playerIndex] || isJoystickControl) {
						reachBallCalc ();
					}
				} else {
					reachBallCalc ();
				}
			}
		}
		//Begin Animation, etc at very end of frame if correct (this helps fix the titan hoisting bug)
		if (playPhase == 2) {
			if (startTackle) {
				checkTackleBegan ();
			}
			if (startKnockdown) {
				checkKnockDownBegan ();
			}
			checkKnockBackBegan ();
			checkBlockBegan ();
			if (reacting) {
				checkReactionBegan ();
			}
		}
		//Turn off any triggers if they are lingering over into place in time & shouldn't still be on
		if (startSpecial) {
			// The trigger flag is cleared only once the base layer is actually in one of the three
			// hike transitions, so the animator has consumed it.
			baseLayerCurrentTransition = anim.GetAnimatorTransitionInfo(0);
			if(baseLayerCurrentTransition.nameHash == prehikeTransition
				||baseLayerCurrentTransition.nameHash == posthikeTransition
				||baseLayerCurrentTransition.nameHash == posthikeTransition2){
					anim.SetBool (specialParameter, false);
					startSpecial = false;
			}
		}
		if (checkIdle) {
			baseLayerCurrentTransition = anim.GetAnimatorTransitionInfo(0);
			if(baseLayerCurrentTransition.nameHash == idleTransition){
					anim.SetBool (forceIdleParameter, false);
					checkIdle = false;
			}
		}
		// The handoff fires when the intended runner, not a keeper or pitch and not on waypoints,
		// comes within handoffDist of its target.
		if (!isKeeper && !isPitch && handoffToMe && needHandoff && !useWaypoints && distanceToTarget < handoffDist) { //time to do the simulated handoff
			doHandoff ();
		}
		//Pitching
		if (pitchNormal) {
			// The pitch runs in two timed stages: a 0.4 s hold, then the ball is released from the
			// hand and starts 0.3 units ahead along z, with the sign by team.
			pitchTimer = pitchTimer + Time.deltaTime;
			if (!pitching) {
				float pitch_init_duration = 0.4f;
				pitchTimeCovered = pitchTimer / pitch_init_duration;
				if (pitchTimer > pitch_init_duration) {
					footballTransform.parent = null;
					iHaveBall = false;
					pitching = true;
					pitchTimer = 0;
					if (isUserTeam) {
						pitchStartPos = footballTransform.position + new Vector3 (0, 0, 0.3f);
					} else {
						pitchStartPos = footballTransform.position + new Vector3 (0, 0, -0.3f);
					}
					pitchTimeCovered = 0;
				}
			} else {
				float pitch_dash_duration = 0.3f;
				// The ball then flies over 0.3 s to the shield player's position plus 1 up and 0.3
				// forward; at 95% it calls that player's doPitch. Example: 0.15 s into this stage
				// the ball is halfway.
				pitchTimeCovered = pitchTimer / pitch_dash_duration;
				Vector3 target_pos = shieldTransform.position + new Vector3 (0, 1, 0);
				if (isUserTeam) {
					target_pos = target_pos + new Vector3 (0, 0, 0.3f);
				} else {
					target_pos = target_pos + new Vector3 (0, 0, -0.3f);
				}
				footballTransform.position = Vector3.Lerp (pitchStartPos, target_pos, pitchTimeCovered);
				if (pitchTimeCovered > 0.95f) {
					playerControl tmp_pc = shieldTransform.GetComponent<playerControl> ();
					tmp_pc.doPitch ();
					pitching = false;
					pitchNormal = false;
					needHandoffIK = false;
				}
			}
		}
	}

	/// <summary>
	/// Sends the ball from the foot toward target. power is the meter's fill (0 to about 1), so
	/// the ball lands that share of the way to the target: at 0.8 a 60 unit target lands 48 units
	/// out. A punt goes up higher and spirals; the field goal gets its spin later from needSpiral.
	/// </summary>
	private void kickBall (float power, Vector3 target, bool isPunt) {
		//detach ball from the hand, the holder or the tee
		football.transform.parent = null;
		Vector3 kickPosition = footballTransform.position;
		// The landing point is a power fraction of the way to the target, at height 0.1; a power
		// above 1 carries it past the target.
		Vector3 ballLandPos = new Vector3 (kickPosition.x + (target.x - kickPosition.x) * power, 0.1f, kickPosition.z + (target.z - kickPosition.z) * power);
		float kickDist = Vector3.Distance (new Vector3 (ballLandPos.x, 0, ballLandPos.z), new Vector3 (kickPosition.x, 0, kickPosition.z));
		// A 45 degree kick covers kickDist in sqrt(2d/g) seconds, about 3.5 s for 60 units; a punt
		// hangs 1.25 times longer on a steeper arc.
		float kickTime = Mathf.Sqrt (2f * kickDist / 9.81f);
		if (isPunt) {
			kickTime = 1.25f * kickTime;
		}
		// The same 0.3 s floor as a pass, so a meter stopped near 0 gives no division by zero.
		kickTime = Mathf.Clamp (kickTime, 0.3f, 100f);
		// The horizontal velocity is constant: distance divided by flight time on each axis.
		float newVelX = (ballLandPos.x - kickPosition.x) / kickTime;
		float newVelZ = (ballLandPos.z - kickPosition.z) / kickTime;
		float displaceY = kickPosition.y - ballLandPos.y;
		//y velocity for projectile
		float extVelY = (-displaceY - (-9.81f * (kickTime * kickTime) / 2f)) / kickTime;
		footballControl fControl = football.GetComponent<footballControl> ();
		fControl.resetDrag ();
		//physics
		footballRbody.isKinematic = false;
		footballRbody.velocity = new Vector3 (newVelX, extVelY, newVelZ);
		if (isPunt) {
			footballRbody.maxAngularVelocity = 100f;
			// A punt also gets torque about its local z, with maxAngularVelocity raised to allow a
			// fast spin.
			footballRbody.AddRelativeTorque (new Vector3 (0, 0, -7f));
		}
		myFSM.Fsm.Event (kickSound);
		whoTouchedIt ();
		// A kicked ball is loose, as a fumble is: its first bounce does not end the play as an
		// incomplete pass's does, so footballControl can rule it out of bounds or through the end zone.
		playManagerScript.fumbledBall = true;
		// The play manager gets the launch point, landing spot and flight time.
		playManagerScript.ballUpForGrabs (footballTransform.position, ballLandPos, kickTime, false, false, false, false);
	} // end of kickBall

	/// <summary>
	/// The AI's stand-in for the kick meter: a fill from its kicking skill, higher on harder
	/// levels, where a well timed user tap gets about 1. Example: level 1 with skill 0.5 gives
	/// 0.95, give or take 0.05.
	/// </summary>
	private float get_ai_kick_pow () {
		float minPow = 1f;
		float maxPow = 1f;
		// A level outside 0 to 2 keeps 1 for both bounds.
		switch (levelOfDiff) {
		case 0:
			minPow = 0.85f;
			maxPow = 0.95f;
			break;
		case 1:
			minPow = 0.9f;
			maxPow = 1f;
			break;
		case 2:
			minPow = 0.95f;
			maxPow = 1f;
			break;
		}
		float kickPow = Mathf.Lerp (minPow, maxPow, kickingSkill_pct);
		// The jitter lets the result go past 1: level 2 at full skill gives up to 1.05, so the
		// ball lands 5% beyond the target.
		kickPow = kickPow + Random.Range (-0.05f, 0.05f);
		return kickPow;
	} // end of get_ai_kick_pow

	/// <summary>
	/// Shows the breath and lets Update cycle it again. The timer is left alone so players keep
	/// breathing out of step.
	/// </summary>
	public void startColdBreath () {
		// Nothing happens unless it is cold.
		if (isCold) {
			coldBreathPS.gameObject.SetActive (true);
			coldBreathPS.Play ();
			breathOn = true;
			allowColdBreath = true;
			// Clearing softStopBreath returns Update to the 3 s on, 5 s off cycle.
			softStopBreath = false;
		}
	} // end of startColdBreath
}
