using UnityEngine;
using UnityEngine.UI;

public partial class playerControl : MonoBehaviour {

	/// <summary>
	/// The helmet is detached and physics enabled so it falls freely. putOnHelmet reverses this.
	/// </summary>
	private void maximumHit(){
		reactionIndex = 16;
		helmetTransform.parent = null;
		Rigidbody helmetRb = helmet.GetComponent<Rigidbody> ();	
		helmetRb.isKinematic = false;
		helmet.GetComponent<Collider> ().enabled = true;
		helmetOff = true;
	}

	/// <summary>
	/// Physics is disabled before re-parenting so the body does not fight the fixed head offset.
	/// </summary>
	private void putOnHelmet(){
		Rigidbody helmetRb = helmet.GetComponent<Rigidbody> ();	
		helmetRb.isKinematic = true;
		helmet.GetComponent<Collider> ().enabled = false;
		helmetTransform.parent = headTransform;
		helmetTransform.localPosition = new Vector3 (-0.006f, -0.09f, -0.016f);
		helmetTransform.localEulerAngles = new Vector3 (0f, 0f, 0f);
		helmetOff = false;
	}

	/// <summary>
	/// Returns 0 to break the tackle, 1 to put the tackler off balance, or 2 for no effect.
	/// Difficulty and tackler skill raise the chance of an effect, and rushing skill lowers it.
	/// </summary>
	private int stiffArmEffect(float tacklerSkl_pct){
		int armResult = 0;  //0 = break tackle; 1 = putting tackler off balance; 2 = no stiff arm effect
		float chance = 0.2f;
		
		// Only levels 1 and 2 add to the chance. Any other level keeps the 0.2 base.
		if (levelOfDiff == 1) {
			chance += 0.4f;
		} else if (levelOfDiff == 2) {
			chance += 0.6f;
		}
		
		// Example: level 2, rushing 0.5 and tackler 0.5 give 0.2 + 0.6 - 0.2 + 0.3 = 0.9. The
		// chance is not clamped, so it ranges from -0.2 to 1.4.
		chance -= Mathf.Lerp (0f, 0.4f, rushingSkill_pct);
		chance += Mathf.Lerp (0f, 0.6f, tacklerSkl_pct);
		
		float rand = Random.Range (0f, 1f);
		// With chance 0.9, rand above 0.9 gives 2, rand in (0.225, 0.9] gives 1, and the rest
		// gives 0. A chance of 1 or more makes 2 impossible, and a negative chance makes 2
		// certain.
		if (rand > chance) {
			armResult = 2;
		} else if (rand > 0.25f * chance) {
			armResult = 1;
		} else {
			armResult = 0;
		}
		
		return armResult;
	}

	/// <summary>
	/// In training, reactions leave reactionIndex unchanged.
	/// </summary>
	private void shortReaction(){
		if (!isTraining) {
			if (Random.Range (0f, 1f) > 0.5f) {
				reactionIndex = 14;
			} else {
				reactionIndex = 19;
			}
		}
	}

	private void mediumReaction(){
		if (!isTraining) {
			if (Random.Range (0f, 1f) > 0.66f) {
				reactionIndex = 17;
			} else if (Random.Range (0f, 1f) > 0.5f) {
				reactionIndex = 18;
			} else {
				reactionIndex = 13;
			}
		}
	}

	private void bigReaction(){
		if (!isTraining) {
			
			if (Random.Range (0f, 1f) > 0.66f) {
				reactionIndex = 21;
			} else if (Random.Range (0f, 1f) > 0.5f) {
				reactionIndex = 22;
			} else {
				reactionIndex = 23;
			}
		}
	}

	private void firstDownReaction(){
		if (!isTraining) {
			if (Random.Range (0f, 1f) > 0.3f) {
				reactionIndex = 10;
			} else {
				shortReaction ();
			}
		}
	}

	private void defeatedReaction(){
		if (!isTraining) {
			reactionIndex = 12;
		}
	}

	private void deniedReaction(){
		if (!isTraining) {
			reactionIndex = 11;
		}
	}

	/// <summary>
	/// A sack plays reaction 15 60% of the time, otherwise short or medium.
	/// </summary>
	private void sackReaction(){
		if (!isTraining) {
			if (Random.Range (0f, 1f) > 0.4f) {
				reactionIndex = 15;
			} else if (Random.Range (0f, 1f) > 0.4f) {
				shortReaction ();
			} else {
				mediumReaction ();
			}
		}
	}

	public void releaseReceiver(){
		// The player cannot be caught, which allows rebounds. isTargetReceiver should allow for
		// catching.
		isReceiver = false;  //player cannot be caught to allow for rebounds. isTargetReceiver should allow for catching
		myLabelScript.SetText(string.Empty);
		useWaypoints = false;
		getOpen = false;
		holdPosition = false;
		anim.SetBool (getOpenParameter, false); //relax 
		slowDownFactor = 0.4f;
		armWeight = 0f;  //make sure arms at rest
		anim.SetLayerWeight(1,0f);
	}

	/// <summary>
	/// Gives the ball to this player. The AI carrier returns to waypoints and starts the stiff-arm
	/// cooldown.
	/// </summary>
	private void doHandoff(){
		football.transform.parent = null;
		handoffToMe = false;
		needHandoff = false;
		if (isUserTeam) {
			useWaypoints = false;
		} else {
			useWaypoints = true;
			slowDownFactor = 0.4f;
			stiffArmCooldown = true;
			stArmCoolTimer = 0f;
		}
		parentBall ();
		playManagerScript.signalHandoff (gameObject, playerIndex);
		// Set for everyone, not just the user, because defenders need to break stiff-arm distance.
		iHaveBall = true; //run for all not just user because defenders need to break stiff arm distance
		football.transform.localPosition = new Vector3 (-0.095f, -0.06f, -0.04f);
		football.transform.localEulerAngles = new Vector3 (-80f, 241f, 47f); 
		anim.SetLayerWeight (2, 1f); //this makes sure ball position updates even when AI moves little
		imTheRusher = true;  //when user intercepts, this makes sure rusher is set
		if (isUserTeam) {
			playManagerScript.rush_att_A += 1;
		} else {
			playManagerScript.rush_att_B += 1;
		}
	}

	/// <summary>
	/// Same steps as doHandoff. The quarterback initiates the pitch here too.
	/// </summary>
	private void doPitch(){ //quarterback initiates pitch here also
		football.transform.parent = null;
		handoffToMe = false;
		needHandoff = false;
		if (isUserTeam) {
			useWaypoints = false;
		} else {
			useWaypoints = true;
			slowDownFactor = 0.4f;
			stiffArmCooldown = true;
			stArmCoolTimer = 0f;
		}
		parentBall ();
		playManagerScript.signalHandoff (gameObject, playerIndex);
		iHaveBall = true; //run for all not just user because defenders need to break stiff arm distance
		football.transform.localPosition = new Vector3 (-0.095f, -0.06f, -0.04f);
		football.transform.localEulerAngles = new Vector3 (-80f, 241f, 47f); 
		anim.SetLayerWeight (2, 1f); //this makes sure ball position updates even when AI moves little
		imTheRusher = true;
		if (isUserTeam) {
			playManagerScript.rush_att_A += 1;
		} else {
			playManagerScript.rush_att_B += 1;
		}
	}

	/// <summary>
	/// Returns 1 for a standing tackle or 0 for a dive. It also sets diveTackle when it picks the
	/// dive, and never clears that flag here.
	/// </summary>
	private float getTackleBlend(){
		float tackleBlend = 0f;
		// The base dive floor is 0.5, plus 0.05 on level 1 or 0.1 on level 2.
		float tackleFloor = 0.5f;
		if (levelOfDiff == 1) {
			tackleFloor += 0.05f;
		}
		if (levelOfDiff == 2) {
			tackleFloor += 0.1f;
		}
		//adjust tackle based on where the ball carrier is in relation to target player
		bool diveChance = false;
		// For a user-team tackler the carrier counts as in front when it is more than 0.25 ahead in
		// +z, for an AI tackler when it is more than 0.25 ahead in -z.
		if (isUserTeam) {
			if (transform.position.z - targetPlayerTrans.position.z < -0.25f) { //carrier in front
				diveChance = true;
			}
		} else {
			if (transform.position.z - targetPlayerTrans.position.z > 0.25f) { //carrier in front
				diveChance = true;
			}
		}

		if (diveChance) {
			// Example: level 2 with tackle skill 1 and the carrier in front gives a floor of 0.5 +
			// 0.1 + 0.3 = 0.9, so a dive 90% of the time.
			tackleFloor += Mathf.Lerp (0f, 0.3f, tackleSkill_pct); //high tackleSkill will add percent chanace
		}

		if (Random.Range (0f, 1f) > tackleFloor) {
			tackleBlend = 1f;
		} else {
			diveTackle = true;
			tackleBlend = 0f;
		}
		return tackleBlend;
	}

	/// <summary>
	/// This runs every check while the play is live. Forward progress must be updated before
	/// checkFirstDown and updateCheering read it, and the whistle branches are exclusive in the
	/// order dead ball, forward pass, touchdown, out of bounds, tackled.
	/// </summary>
	private void checkForWhistles(){
		float ballz = footballTransform.position.z;
		bool firstDown = false;
		bool forwardPass = false;
		bool oobEnd = false;
		bool tackled = false;
		bool touchdown = false;
		bool isToDeadBall = false;
		bool sidelineCrossed = false;
		// A step out of bounds right after a catch is treated as a forward pass. That turns it
		// into an incomplete rather than a run out of bounds.
		oobEnd = checkStepOut ();  //it's either here or is tackled
		tackled = checkTackled ();  //it's either here or is oobEnd
		if (justCaught) {
			if (oobEnd) {
				forwardPass = true;
			}
		}
		// A kicked ball that the receiving team has not touched is dead when it reaches this
		// player. A kick that goes out of bounds is always dead.
		if (isKick && ballAway) {
			if (!forwardPass) {
				if (isUserTeam && !teamB_touched) {
					isToDeadBall = true;
				} else if (!isUserTeam && !teamA_touched) {
					isToDeadBall = true;
				}
			} else {
				// On a kickoff that went out of bounds untouched, the ball crossing the sideline
				// makes it a penalty instead of a plain dead ball.
				if (playManagerScript.isKickoff) {
					footballControl ballScript = football.GetComponent<footballControl> ();
					if (isUserTeam && !teamB_touched && ballScript.sidelineCrossed) {  //kickoff penalty
						sidelineCrossed = true;
					} else if (!isUserTeam && !teamA_touched && ballScript.sidelineCrossed) { //kickoff penalty for AI
						sidelineCrossed = true;
					}
				}
				isToDeadBall = true;
			}
		}

		// Progress and touchdown tracking freeze once the play ended out of bounds, so the spot
		// stays where the player left the field.
		if (!forwardPass && !oobEnd) {
			//get forwardProgPos in each update call
			forwardProgressPos = getForwardProg (ballz);
			if (!isKick) { 
				if (!pastLineSignal) {
					ranPastLineCheck (ballz);
				}
				touchdown = touchdownCheck (ballz);
			}
		}

		if (!forwardPass) {
			// On an incomplete pass, this stays false so no first down is awarded.
			firstDown = checkFirstDown ();  //if forward pass, this shouldn't count until receiver catches
		}

		// This tests the player's own position, not the ball's, against the team's own end zone.
		bool ourEndzoneMishap = ourEndzoneCheck ();

		updateCheering(firstDown);
	
		if (isToDeadBall) {  //could be OOB throwaway, INT, lateral pass, downed punt, kickoff OOB, kickoff through endzone
			footballControl ballScript = football.GetComponent<footballControl> ();
			float whistlePos = forwardProgressPos;
			// When the ball went over the sideline, it is spotted where it crossed instead of at
			// forward progress.
			if (ballScript.sidelineCrossed) {
				whistlePos = ballScript.crossedZpos;
			}
			preventReaction = true;
			if (sidelineCrossed) {  //kickoff penalty
				if (debugOn) {
					playManagerScript.whistle ("debug: penalty kickoff crossed sideline", false, firstDown, whistlePos, footballTransform.position.x, touchdown, false, false, true, false, false); 
				} else {
					playManagerScript.whistle ("Kickoff Penalty", false, firstDown, whistlePos, footballTransform.position.x, touchdown, false, false, true, false, false);
				}
			} else {  //all other dead ball
				bool isKickoffOOB = false;
				// A dead ball past either end-zone line becomes a touchback rather than a downed
				// spot.
				if (Mathf.Abs (ballz) > endZoneZ) {
					isKickoffOOB = true;
				}
				if (isKickoffOOB) {
					playManagerScript.touchback (true);
				} else {
					if (debugOn) {
						playManagerScript.whistle ("debug: Downed the ball", false, firstDown, whistlePos, footballTransform.position.x, touchdown, false, false, false, false, true); 
					} else {
						playManagerScript.whistle ("Downed", false, firstDown, whistlePos, footballTransform.position.x, touchdown, false, false, false, false, true);
					}
					playManagerScript.kickReturnPos = football.transform.position;
				}
			}
		} else if (forwardPass) { //Out of Bounds
			bool twoPtConv = playManagerScript.twoPtConv;
			if (twoPtConv) {
				//no more two pt conv
				playManagerScript.pauseClockEvent = false;
				if (debugOn) {
					playManagerScript.whistle ("debug: Pass Incomplete, missed 2 pt conv.", forwardPass, firstDown, forwardProgressPos, footballTransform.position.x, touchdown, false, false, false, false, false); 
				} else {
					playManagerScript.whistle ("Missed 2 pt conversion", forwardPass, firstDown, forwardProgressPos, footballTransform.position.x, touchdown, false, false, false, false, false);
				}
			} else {
				
				// On a kick out of bounds, touchback(false) is called and then the out-of-bounds
				// whistle still follows.
				if(playManagerScript.isKickoff || playManagerScript.isPunt){
					playManagerScript.touchback(false);  //typical out of bounds when punting
				}
				
				if (debugOn) {
					playManagerScript.whistle ("debug: Pass Incomplete, Out of Bounds", forwardPass, firstDown, forwardProgressPos, footballTransform.position.x, touchdown, false, false, false, false, false); 
				} else {
					playManagerScript.whistle ("Out of Bounds", forwardPass, firstDown, forwardProgressPos, footballTransform.position.x, touchdown, false, false, false, false, false);
				}
			}
		} else if (touchdown) {
			preventReaction = false; //allow for reactionAnimation
			bool twoPtConv = playManagerScript.twoPtConv;
			// Reaching the end zone during a two-point try scores two points instead of a
			// touchdown, and gives no touchdown stats or big reaction.
			if (twoPtConv) {
				playManagerScript.pauseClockEvent = false;
				playManagerScript.scoredTwo = true; //option here for goal to goal two pt
				if (diveRoll && !startDiveRoll && isUserTeam) {
					makeJumpMeter(diveLeft);
				}
				if (debugOn) {
					if (isUserTeam) {
						playManagerScript.whistle ("debug: 2 points user team", forwardPass, firstDown, forwardProgressPos, footballTransform.position.x, false, false, false, false, false, false);
					} else {
						playManagerScript.whistle ("debug: 2 points AI team", forwardPass, firstDown, forwardProgressPos, footballTransform.position.x, false, false, false, false, false, false);
					}
				} else {
					playManagerScript.whistle ("2 pt successful", forwardPass, firstDown, forwardProgressPos, footballTransform.position.x, false, false, false, false, false, false);
				}
			} else {
				if (diveRoll && !startDiveRoll && isUserTeam) {
					makeJumpMeter(diveLeft);
				}
				if (debugOn) {
					if (isUserTeam) {
						playManagerScript.whistle ("debug: TOUCHDOWN user team", forwardPass, firstDown, forwardProgressPos, footballTransform.position.x, touchdown, false, false, false, false, false); 
					} else {  
						playManagerScript.whistle ("debug: TOUCHDOWN AI team", forwardPass, firstDown, forwardProgressPos, footballTransform.position.x, touchdown, false, false, false, false, false);  
					}
				} else {
					playManagerScript.whistle ("TOUCHDOWN", forwardPass, firstDown, forwardProgressPos, footballTransform.position.x, touchdown, false, false, false, false, false);
				}
				// The catch credit takes priority, so a receiver who scores counts as a passing TD
				// even if imTheRusher is also set.
				if (imTheRec) {
					if (isUserTeam) {
						playManagerScript.pass_td_A += 1;
					} else {
						playManagerScript.pass_td_B += 1;
					}
				} else if (imTheRusher) {
					if (isUserTeam) {
						playManagerScript.rush_td_A += 1;
					} else {
						playManagerScript.rush_td_B += 1;
					}
				}
				bigReaction ();
			}
			
		} else if (oobEnd) { //and not forward pass or touchdown
			bool twoPtConv = playManagerScript.twoPtConv;
			// Running out of bounds in the field of play is a normal stop. Doing it from the
			// team's own end zone goes to a touchback or a safety.
			if (!ourEndzoneMishap) {
				if (twoPtConv) {
					playManagerScript.pauseClockEvent = false; //no more two pt conv
					if (debugOn) {
						playManagerScript.whistle ("debug: Ran Out of Bounds, missed 2 pts", forwardPass, firstDown, forwardProgressPos, footballTransform.position.x, touchdown, false, true, false, false, false);
					} else {
						playManagerScript.whistle ("Missed 2 pt conversion", forwardPass, firstDown, forwardProgressPos, footballTransform.position.x, touchdown, false, true, false, false, false);
					}
				} else {
					if (debugOn) {
						playManagerScript.whistle ("debug: Ran Out of Bounds", forwardPass, firstDown, forwardProgressPos, footballTransform.position.x, touchdown, false, true, false, false, false); //includes potential first down
					} else {
						playManagerScript.whistle (string.Empty, forwardPass, firstDown, forwardProgressPos, footballTransform.position.x, touchdown, false, true, false, false, false); //includes potential first down
					}
					if (firstDown) {
						firstDownReaction ();
					}
				}
				
				
			} else {
				if(twoPtConv){
					playManagerScript.pauseClockEvent = false; //no more two pt conv
					if (debugOn) {
						playManagerScript.whistle ("debug: Ran Out of Bounds, missed 2 pts", forwardPass, firstDown, forwardProgressPos, footballTransform.position.x, touchdown, false, true, false, false, false);
					} else {
						playManagerScript.whistle ("Missed 2 pt conversion", forwardPass, firstDown, forwardProgressPos, footballTransform.position.x, touchdown, false, true, false, false, false);
					}
				} else {
					// Kicks, punts and interceptions caught in the team's own end zone give a
					// touchback unless the player had stepped in bounds first, which makes it a
					// safety.
					if(playManagerScript.isKickoff || playManagerScript.isPunt || (ourEndzoneMishap && intercepted)){ //if caught int, then touchback instead of safety
						if (!steppedInBounds) {
							playManagerScript.touchback (false);
						} else {
							playManagerScript.safety ();
						}
					} else {
						playManagerScript.safety ();  //could be intention, QB pick, or sloppy RB fumble
					}
				}
			}
		} else if (tackled) {
			bool twoPtConv = playManagerScript.twoPtConv;
			if (!ourEndzoneMishap) {
				// Only the player with index 1 can produce sack cheering.
				if (playerIndex == 1) {
					checkForSack ();
				}
				if (twoPtConv) {
					playManagerScript.pauseClockEvent = false; //no more two pt conv
					if (debugOn) {
						playManagerScript.whistle ("debug: Tackled, missed 2 pt conv.", forwardPass, firstDown, forwardProgressPos, footballTransform.position.x, touchdown, false, false, false, false, false); 
					} else {
						playManagerScript.whistle ("Missed 2 pt conversion", forwardPass, firstDown, forwardProgressPos, footballTransform.position.x, touchdown, false, false, false, false, false);
					}
				} else {
					if (debugOn) {
						playManagerScript.whistle ("debug: Tackled", forwardPass, firstDown, forwardProgressPos, footballTransform.position.x, touchdown, false, false, false, false, false); 
					} else {
						playManagerScript.whistle (string.Empty, forwardPass, firstDown, forwardProgressPos, footballTransform.position.x, touchdown, false, false, false, false, false);
					}
					if (firstDown) {
						firstDownReaction ();
					}
				}
				
				// The tackle is credited to the opposing team's stats.
				if (isUserTeam) {
					playManagerScript.tackles_B += 1;
				} else {
					playManagerScript.tackles_A += 1;
				}
			} else { //sack in own end zone
				if(twoPtConv){
					playManagerScript.pauseClockEvent = false; //no more two pt conv
					if (debugOn) {
						playManagerScript.whistle ("debug: Tackled, missed 2 pt conv.", forwardPass, firstDown, forwardProgressPos, footballTransform.position.x, touchdown, false, false, false, false, false); 
					} else {
						playManagerScript.whistle ("Missed 2 pt conversion", forwardPass, firstDown, forwardProgressPos, footballTransform.position.x, touchdown, false, false, false, false, false);
					}
				} else {
					if(playManagerScript.isKickoff || playManagerScript.isPunt || (ourEndzoneMishap && intercepted)){ //if caught int, then touchback instead of safety - also true if opposite field rolls into endzone
						if (!steppedInBounds) {
							playManagerScript.touchback (false);
						} else {
							playManagerScript.safety ();
						}
					} else {
						playManagerScript.safety ();  //could be intention, QB pick, or sloppy RB fumble
					}
				}
			}
		}

		// The catch only affects the first check after it, so a later step out of bounds counts as
		// a run out of bounds.
		justCaught = false;
	}

	private bool checkFirstDown(){
		bool firstDown = false;
		if (isUserTeam) {
			// The user team advances toward +z and the AI toward -z, so the comparisons flip.
			// Being exactly on the line is not a first down.
			if (forwardProgressPos > firstDownGoalLine.position.z) {
				firstDown = true;
			}
		} else {
			if (forwardProgressPos < firstDownGoalLine.position.z) {
				firstDown = true;
			}
		}
		return firstDown;
	}

	private bool touchdownCheck(float ballZ){
		bool touchdown = false;
		if (isUserTeam) {
			if (ballZ > endZoneZ) {
				touchdown = true;
			}
		} else {
			if (ballZ < -endZoneZ) {
				touchdown = true;
			}
		}
		return touchdown;
	}

	/// <summary>
	/// This fires once per play because the caller skips it after pastLineSignal is set. Only the
	/// user side refreshes the rush button images.
	/// </summary>
	private void ranPastLineCheck(float ballz){
		if (isUserTeam) {
			if (ballz > scrimmageLine.position.z) {  //if ball has passed line already
				playManagerScript.runnerPastLine ();
				playManagerScript.rushButtonImages ();  //sets rush button images correctly
				pastLineSignal = true;
				if (playerIndex == 1 && isOffense) { //QB - set position of ball here first time he runs past LOS
					if (iHaveBall) {
						football.transform.localPosition = new Vector3 (-0.095f, -0.06f, -0.04f);
						football.transform.localEulerAngles = new Vector3 (-80f, 241f, 47f); 
					}
					// This forces the carry layer on so the ball stays posed while the line
					// animations run.
					anim.SetLayerWeight (2, 1f); //QB OL movements can keep this from updating
				}
			}
		} else {
			if (ballz < scrimmageLine.position.z) {  //if ball has passed line already
				playManagerScript.runnerPastLine ();
				pastLineSignal = true;
				if (playerIndex == 1 && isOffense) { //QB - set position of ball here first time he runs past LOS
					if (iHaveBall) {
						football.transform.localPosition = new Vector3 (-0.095f, -0.06f, -0.04f);
						football.transform.localEulerAngles = new Vector3 (-80f, 241f, 47f); 
					}
					anim.SetLayerWeight (2, 1f); //QB OL movements can keep this from updating
				}
			}
		}
	}

	private bool ourEndzoneCheck(){
		bool ourEndzone = false;
		if (isUserTeam) {
			// The user team's own end zone is at -z, and the AI's is at +z.
			if (transform.position.z < -endZoneZ) {  
				ourEndzone = true;
			}
		} else {  //AI in positive endzone
			if (transform.position.z > endZoneZ) {
				ourEndzone = true;
			}
		}
		return ourEndzone;
	}

	private bool checkStepOut(){
		bool steppedOut = false;
		// The 0.1 margin calls a player out slightly before the sideline itself.
		if (Mathf.Abs (transform.position.x) > (sidelineX - 0.1f)) {  //sideline test
			steppedOut = true;
		}
		// farendzoneZ is the back line of the end zone, so this catches a player running out the
		// back.
		if (Mathf.Abs (transform.position.z) > farendzoneZ) {  //endzone test -inbounds
			steppedOut = true;
		}
		return steppedOut;
	}

	private bool checkTackled(){
		bool tackled = false;
		// The hips must be below 0.25 and there must have been contact, so a player who stumbles
		// on his own is not down.
		if (hipsTransform.position.y < 0.25f && hadContact) {
			tackled = true;
		}
		return tackled;
	}

	/// <summary>
	/// Keeps the furthest ball position reached toward the goal. Until a pass is thrown or the line
	/// is crossed, the QB's spot follows the ball exactly so a sack spots at the true position.
	/// </summary>
	private float getForwardProg(float zposBall){
		if (isUserTeam) {
			if (playerIndex == 1 && !ballAway && !pastLineSignal && isPassPlay) {
				forwardProgressPos = zposBall;
			} else if (zposBall > (forwardProgressPos)) {
				forwardProgressPos = zposBall;
			}
			// Only the user team resets while backpedaling, because the AI has no input vector.
			if (inputVector.y < -0.1f) {
				forwardProgressPos = zposBall;  //counteracts trailing effect when backpedaling
			}
		} else {
			if (playerIndex == 1 && !ballAway && !pastLineSignal && isPassPlay) {
				forwardProgressPos = zposBall;
			} else if (zposBall < (forwardProgressPos)) {
				forwardProgressPos = zposBall;
			}
		}
		return forwardProgressPos;
	}

	/// <summary>
	/// The else-if chain advances at most one tier per call, so a long gain climbs the tiers over
	/// several checks. Each tier also awards its points once per play.
	/// </summary>
	private void updateCheering(bool isFirstDown){
		float scrimmageZ = scrimmageLine.position.z;
		// On a kick return, progress is measured from the return's start instead of the line of
		// scrimmage.
		float fwdProg = forwardProgressPos - scrimmageZ;
		if (isKickReturn) {
			fwdProg = forwardProgressPos - kickRetPos.z;
		} 
		if (cheerIndex == 0) {
			// Example: a gain of 5 yards is 5 × mPerYd meters. Tier 1 after that needs a first
			// down rather than a distance.
			if (fwdProg > (5f * mPerYd)) {
				cheerIndex += 1;
				audioControlScript.mediumCheerAudio (0.2f, false);
				audioControlScript.fadeCheer2 (2, 0.5f);
				scored (100, false);
			}
		} else if (cheerIndex == 1) {
			if (isFirstDown) {
				cheerIndex += 1;
				audioControlScript.mediumCheerAudio (0.25f, false);  //small
				audioControlScript.fadeCheer2 (2, 0.5f);
				scored (250, false);
			}
		} else if (cheerIndex == 2) {
			if (fwdProg > (15f * mPerYd)) {
				cheerIndex += 1;
				audioControlScript.mediumCheerAudio (0.25f, false);  //medium
				audioControlScript.fadeCheer2 (2, 0.5f);
				scored (300, false);
			}
		} else if (cheerIndex == 3) {
			if (fwdProg > (25f * mPerYd)) {
				cheerIndex += 1;
				audioControlScript.largeCheerAudio (0.22f, false);
				audioControlScript.fadeCheer2 (2, 0.5f); 
				scored (400, false);
			}
		} else if (cheerIndex == 4) {
			if (fwdProg > (35f * mPerYd)) {
				cheerIndex += 1;
				audioControlScript.largeCheerAudio (0.27f, false);  //large
				audioControlScript.mediumCheerAudio (0.3f, false);  //medium
				audioControlScript.fadeCheer2 (2, 0.5f);
				scored (500, false);
			}
		} else if (cheerIndex == 5) {
			if (fwdProg > (45f * mPerYd)) { 
				cheerIndex += 1;
				audioControlScript.largeCheerAudio (0.35f, false);
				audioControlScript.mediumCheerAudio (0.35f, false);  //medium
				audioControlScript.fadeCheer2 (2, 0.5f);
				scored (600, false);
			}
		} else if (cheerIndex == 6) {
			if (fwdProg > (55f * mPerYd)) {
				cheerIndex += 1;
				audioControlScript.largeCheerAudio (0.35f, false);
				audioControlScript.mediumCheerAudio (0.35f, false);  //medium
				audioControlScript.fadeCheer2 (2, 0.5f);
				scored (700, false);
			}
		} else if (cheerIndex == 7) {
			if (fwdProg > (65f * mPerYd)) {
				cheerIndex += 1;
				audioControlScript.largeCheerAudio (0.35f, false);
				audioControlScript.mediumCheerAudio (0.35f, false);  //medium
				audioControlScript.fadeCheer2 (2, 0.5f);
				scored (800, false);
			}
		} else if (cheerIndex == 8) {
			if (fwdProg > (75f * mPerYd)) {
				cheerIndex += 1;
				audioControlScript.largeCheerAudio (0.35f, false);
				audioControlScript.mediumCheerAudio (0.35f, false);  //medium
				audioControlScript.fadeCheer2 (2, 0.5f);
				scored (900, false);
			}
		} else if (cheerIndex == 9) {
			if (fwdProg > (85f * mPerYd)) {
				cheerIndex += 1;
				audioControlScript.largeCheerAudio (0.35f, false);  
				audioControlScript.mediumCheerAudio (0.35f, false);  //medium
				audioControlScript.fadeCheer2 (2, 0.5f);
				scored (1000, false);
			}
		} else if (cheerIndex == 10) {
			if (fwdProg > (95f * mPerYd)) {
				cheerIndex += 1;
				audioControlScript.largeCheerAudio (0.35f, false);
				audioControlScript.mediumCheerAudio (0.35f, false);   
				audioControlScript.fadeCheer2 (2, 0.5f);
				scored (1200, false);
			}
		}
	}

	/// <summary>
	/// Style points, for the user's team only. The points, cut by ptReduce, go into the play's
	/// newPoints; a combo also hands comboMult to playManager, which multiplies the play's points
	/// by it at the whistle. A popup over the player shows them: with ptReduce 0.4 a 1000 point
	/// tackle reads "+400", and a 100 point spin on the third combo reads "+40\ncombo 3".
	/// </summary>
	public void scored(int points, bool combo){
		if (isUserTeam) {
			int newPts = Mathf.RoundToInt (points * ptReduce);
			playManagerScript.newPoints += newPts;
			string ptsText = "+" + newPts;
			if (combo) {
				playManagerScript.comboMult = comboMult;
				ptsText = ptsText + comboX + comboMult;
			}
			// Popups take turns over four spots around the head so quick scores don't stack.
			scoreQuadrant = (scoreQuadrant + 1) % 4;
			Vector3 popPos = headTransform.position;
			if (scoreQuadrant == 0) {
				popPos = popPos + new Vector3 (-0.5f, 0.5f, 0f);
			} else if (scoreQuadrant == 1) {
				popPos = popPos + new Vector3 (0.5f, 0.5f, 0f);
			} else if (scoreQuadrant == 2) {
				popPos = popPos + new Vector3 (-0.5f, 1f, 0f);
			} else {
				popPos = popPos + new Vector3 (0.5f, 1f, 0f);
			}
			GameObject scoreCanvas = Instantiate (Resources.Load (scoreCanvasPrefab), popPos, Quaternion.identity) as GameObject;
			PlayMakerFSM scoreFSM = scoreCanvas.GetComponent<PlayMakerFSM> ();
			scoreFSM.FsmVariables.GetFsmString (textToShow).Value = ptsText;
			scoreFSM.Fsm.Event (moveNfade);
		}
	} // end of scored

	/// <summary>
	/// Starts the jump meter under a user's dive roll into the end zone. It measures from the goal
	/// line at endZoneZ and sits on the side away from the roll; checkReactionBegan banks its
	/// points.
	/// </summary>
	private void makeJumpMeter(bool diveLeft){
		GameObject jmParent = GameObject.FindWithTag (jumpMeterParent);
		jmScript = jmParent.GetComponentInChildren<jumpMeter> ();
		jmScript.enableMeter (transform, diveLeft, endZoneZ);
		jumpMeterOn = true;
	} // end of makeJumpMeter

	private void checkForSack(){
		if (isUserTeam) {
			// The cheer plays when the QB is stopped behind the line of scrimmage.
			if (forwardProgressPos < scrimmageLine.position.z) {
				audioControlScript.largeCheerAudio (0.35f, false);  
				audioControlScript.mediumCheerAudio (0.35f, false);  //medium
				audioControlScript.fadeCheer2 (2, 0.5f);
			}
		} else {
			if (forwardProgressPos > scrimmageLine.position.z) {
				audioControlScript.largeCheerAudio (0.35f, false);  
				audioControlScript.mediumCheerAudio (0.35f, false);  //medium
				audioControlScript.fadeCheer2 (2, 0.5f);
			}
		}
	}
	//if characters' materials change, may want to destroy and recreate the sets here the same way clothes change.  Current way might only work local
	public void setSharedMaterials(int level, Color clr1, Color clr2){
		assetManagerScript.setSharedMaterials (gameObject, helmet, level, clr1, clr2, false, isUserTeam);
	}

	private void adjustWaypoints(){
		bool adjustForSide = false;
		// This assumes the first waypoint's parent may hold a lineRouterDefense. The null checks
		// let other route parents through without flipping.
		lineRouterDefense lrdScript = waypoints [0].parent.GetComponent<lineRouterDefense> ();
		if (transform.position.x > footballTransform.position.x) {
			if (waypoints[0].position.x < footballTransform.position.x) {
				adjustForSide = true;
			}
		} else {
			if (waypoints[0].position.x > footballTransform.position.x) {
				adjustForSide = true;
			}
		}
		if (adjustForSide && lrdScript != null) {
			lrdScript.flipRoutes ();
		}
		// The first waypoint is snapped to the player so the route starts where he stands.
		waypoints [0].position = transform.position; //makes sure there isn't any early adjustment
		if (isUserTeam && lrdScript != null) {
			lrdScript.renderRoutes (debugOn);
		}
	}

	public void skillsIntToFloat(){
		passAccuracySkill_fl = passAccuracySkill;
		passPowSkill_fl = passPowSkill;
		passiqSkill_fl = passiqSkill;
		receiveSkill_fl = receiveSkill;
		passDefenseSkill_fl = passDefenseSkill;
		defLineSkill_fl = defLineSkill;
		offLineSkill_fl = offLineSkill;
		tackleSkill_fl = tackleSkill;
		rushingSkill_fl = rushingSkill;
		kickingSkill_fl = kickingSkill;

		// Each skill is scaled to 0–1 by maxSkillLevel_fl. Example: with a maximum of 100, skill
		// 75 gives 0.75, and skill 150 clamps to 1.
		passAccuracySkill_pct = Mathf.Clamp (passAccuracySkill_fl / maxSkillLevel_fl, 0f, 1f);
		passPowSkill_pct = Mathf.Clamp (passPowSkill_fl / maxSkillLevel_fl, 0f, 1f);
		passiqSkill_pct = Mathf.Clamp (passiqSkill_fl / maxSkillLevel_fl, 0f, 1f);
		receiveSkill_pct = Mathf.Clamp (receiveSkill_fl / maxSkillLevel_fl, 0f, 1f);
		passDefenseSkill_pct = Mathf.Clamp (passDefenseSkill_fl / maxSkillLevel_fl, 0f, 1f);
		defLineSkill_pct =Mathf.Clamp (defLineSkill_fl / maxSkillLevel_fl, 0f, 1f);
		offLineSkill_pct = Mathf.Clamp (offLineSkill_fl / maxSkillLevel_fl, 0f, 1f);
		tackleSkill_pct = Mathf.Clamp (tackleSkill_fl / maxSkillLevel_fl, 0f, 1f);
		rushingSkill_pct = Mathf.Clamp (rushingSkill_fl / maxSkillLevel_fl, 0f, 1f);
		kickingSkill_pct = Mathf.Clamp (kickingSkill_fl / maxSkillLevel_fl, 0f, 1f);
	}
	//ballcarrier position corrections should makes this fairly reliable -no sense getting there if not moving towards ball carrier
	private bool tackleHasBall(Vector3 ballCarryPos){
		bool has = false;
		bool range = false;
		float dis = Vector3.Distance (ballCarryPos, transform.position);
		if (dis < 7f) {
			range = true;
		}
		bool fwd = false;
		if (range) {
			float ang = Vector3.Angle (ballCarryPos - transform.position, hipsTransform.forward);
			if (ang < 90f || dis < 3f) {
				fwd = true;
			}
		}
		if (range && fwd) {
			has = true;
		} else {
			has = false;
		}
		return has;
	}

	private void get_qb_avoids(){
		// nearestOpponent returns a 1-based slot (1 is the QB) and playersA is 0-based, hence the
		// -1.
		int targIndex = nearestOpponent (transform.position, false, 0, false);  //here players standP indicies
		int targIndex2 = nearestOpponent (transform.position, true, targIndex, false);

		qb_avoid1 = playManagerScript.playersA [targIndex - 1].transform;  //standP indicies include 0 QB
		qb_avoid2 = playManagerScript.playersA [targIndex2 - 1].transform;
		got_qb_avoids = true;
	}

	/// <summary>
	/// A route that requires its final waypoint only ends when waypoint following stops. Otherwise,
	/// reaching the last waypoint also ends it.
	/// </summary>
	private bool recRouteDone(int rec_pi){
		bool isWpDone = false;
		bool max_reached = false;
		playerControl recScript = playManagerScript.playersB [rec_pi].GetComponent<playerControl> ();
		if (recScript.currentWaypoint >= recScript.numWaypoints - 1) {
			max_reached = true;
		}
		bool not_waypoint_user = false;
		if (!recScript.useWaypoints) {
			not_waypoint_user = true;
		}
		if (recScript.requireFinal_wp) {
			if (not_waypoint_user) {  //rec was interrupted by stiff-arm
				isWpDone = true;
			}
		} else {
			if (max_reached || not_waypoint_user) {
				isWpDone = true;
			}
		}
		return isWpDone;
	}

	private bool isRecVisible(int recIndex){
		bool isVis = false;
		GameObject recGO = playManagerScript.playersB [recIndex];
		if (recGO != null) {
			// This uses the first skinned mesh found. isVisible is true when any camera renders
			// it.
			SkinnedMeshRenderer jerseyMesh = recGO.GetComponentInChildren<SkinnedMeshRenderer> ();
			isVis = jerseyMesh.isVisible;
		}
		return isVis;
	}

	/// <summary>
	/// Higher is more open, up to 0.96 in total. The flight time is stored in flightTime.
	/// </summary>
	private float isRecOpen(int recIndex){  //returns a catch score for the receiver and stores the flight time
		float openScore = 0f;
		GameObject recGO = playManagerScript.playersB [recIndex];
		float velocityForward = 19f;
		// Example: power 0.5 gives 19, so a receiver 19 away has a flight time of 1.
		velocityForward = Mathf.Lerp (17f, 21f, passPowSkill_pct);  //17 is about 56 ft/sec, enough to match high def speeds, high level deep throw
		Vector3 shooter = transform.position;

		Vector3 rec = recGO.transform.position;
		Vector3 target = rec;  //calculated target in front of rec.  Should try to pass in front so rec doesn't have to stop

		float distTarget = Vector3.Distance (rec, shooter);  //distance to target
		float airT = distTarget / velocityForward;  //flight time

		int defIndexQ = nearestOpponent (rec, false, 0, false);
		Vector3 defRec = playManagerScript.positionsA [defIndexQ];  //used for estimating future rec position
		float distDefQ = Vector3.Distance (rec, defRec);

		playerControl recScript = recGO.GetComponent<playerControl>();
		float rec_speed = recScript.maxSpeed;
		bool getOpenRec = recScript.getOpen;
		float releaseHeight = 1.25f;
		CharacterController recCC = recGO.GetComponent<CharacterController> ();
		Vector3 recVelocity = recCC.velocity;
		// Fast upfield receivers get 75% of the flight time.
		if (recVelocity.z > 5f) {
			airT = 0.75f * airT;
		}
		Vector3 normal_to_def = Vector3.zero;
		float moveAmount = 1f;
		float maxMoveAmount = 10f;
		if (getOpenRec) {  //estimated future position, use speed to calculate distance
			normal_to_def = Vector3.Normalize (rec - defRec);
			// A receiver getting open is led away from his defender by up to half his speed times
			// the flight time, minus the gap he already has.
			maxMoveAmount = 0.5f * rec_speed * airT;
			moveAmount = maxMoveAmount - distDefQ;
			moveAmount = Mathf.Clamp (moveAmount, 0f, maxMoveAmount);
			target = rec + normal_to_def * moveAmount;
			target = new Vector3 (target.x, releaseHeight, target.z);
		} else {  //player not moving toward ball
			target = getThrowInFront (rec, recVelocity, 0.06f, airT, releaseHeight);  //changes target
		}

		if (Mathf.Abs (target.x) > sidelineX) { //push towards bottom center of field
			target = outOfBoundsCorrection (target, rec);
		}

		float distTargetUpdate = Vector3.Distance (target, shooter);  //changed target means changed distance
		float slope = (target.z - shooter.z) / (target.x - shooter.x);
		float intercept = shooter.z - slope * shooter.x;

		for (int r = 1; r < 12; r++) {
			Vector3 defRec_r = Vector3.zero;
			defRec_r = playManagerScript.positionsA [r];
			// This is the horizontal gap from defender r to the straight throw line z = slope·x +
			// intercept.
			float dis_def_r = Mathf.Abs (defRec_r.x - (defRec_r.z - intercept) / slope);  //should be closer to 0 to show better distance to throwing line
			float airT_def_r = Mathf.Abs (shooter.z - defRec_r.z) / velocityForward;
			float offset = 0.5f;  //in case rec has already passed defender
			bool isDefBehind = false;
			if (getOpenRec) {
				offset = 1.5f;
			}
			if (defRec_r.z > rec.z + offset) {
				isDefBehind = true;
			}

			// Only the nearest defender, if he is behind the receiver and within 4.5 of the line,
			// forces a lob.
			if (dis_def_r < airT_def_r * maxSpeed * 1.5f && isDefBehind && r == defIndexQ && dis_def_r < 4.5f) {
				float interceptAfterDrag = 1.1f;
				// The lob height falls from 0.8 × distance + release, kept within 3–35, toward 3 +
				// release as the defender is farther off.
				float throwHeight = Mathf.Lerp(Mathf.Clamp (0.8f * distTargetUpdate + releaseHeight, 3f, 35f), 3f + releaseHeight, distDefQ / (0.5f * distTargetUpdate)); //release height is QB position height
				// √(2h/9.81) is the fall time from height h, and 1.1 adds the drag allowance.
				airT = interceptAfterDrag * Mathf.Sqrt (2f * throwHeight / 9.81f);  //very high arc throw
				if (!getOpenRec) {
					target = getThrowInFront (rec, recVelocity, 0.06f, airT, releaseHeight);  //recVelocity is actual, not estimated here
				} else {
					target = getOpenThrow (rec, normal_to_def, Mathf.Abs (dis_def_r + 0.5f * rec_speed * airT), releaseHeight);  
				}
			}
		}
			
		// The out-of-bounds correction is repeated because the lob may have moved the target.
		if (Mathf.Abs (target.x) > sidelineX) {  //push towards bottom center of field
			target = outOfBoundsCorrection (target, rec);
		}

		// Only the -z end is capped here.
		if (target.z < -farendzoneZ) {  //must be in bounds
			target = new Vector3 (target.x, target.y, -farendzoneZ + 0.5f);  //0.5 inside endzone edge
		}

		Vector3 recTarget = defRec;
		int defIndex = nearestOpponent (rec, true, defIndexQ, false);  //nearest opponent other than pass defender
		Vector3 defRec2 = playManagerScript.positionsA [defIndex];

		float speedBoostRec = playManagerScript.playersA [defIndexQ - 1].GetComponent<playerControl>().speedBoost;
		float speedBoostDef = playManagerScript.playersA [defIndex - 1].GetComponent<playerControl> ().speedBoost;

		// Example: boost 1 with a flight of 1 covers 4.921. A target at least that far from the
		// defender gives each term its full 0.48.
		float airRecZ = 4.921f * speedBoostRec * airT;
		float airDefZ = 4.921f * speedBoostDef * airT;
		float angleAlt = 2f;

		openScore = 0.48f * Mathf.Clamp (angleAlt - (airRecZ / Vector3.Distance (recTarget, target)), 0f, 1f);
		openScore += 0.48f * Mathf.Clamp (angleAlt - (airDefZ / Vector3.Distance (defRec2, target)), 0f, 1f);
		flightTime = airT;

		return openScore;
	}

	private bool clearToThrow(float timeOfFlight, Vector3 checkPosition){
		bool clear = false;
		bool obviouslyFar = false;
		// Throws with more than 0.7 of flight time are always clear. Shorter ones are blocked when
		// checkPosition is within 1.5 across and less than 2.8 behind in z.
		if (timeOfFlight > 0.7f) {
			obviouslyFar = true;
			clear = true;
		}
		if (!obviouslyFar) {
			if (Mathf.Abs (transform.position.x - checkPosition.x) < 1.5f) {
				if (transform.position.z - checkPosition.z < 2.8f) {
					clear = false;
				} else {
					clear = true;
				}
			} else {
				clear = true;
			}
		}
		return clear;
	}

	/// <summary>
	/// Higher rushing skill moves the cooldown from the floor toward the ceiling. Example: user
	/// team on level 2 with skill 0.5 gives 1.35.
	/// </summary>
	private void getStiffArmWait(){  //accounts for self and target stiffArm being used
		float waitFloor = 3f;
		float waitCeiling = 1f;
		if (isUserTeam) {
			// Levels outside 0–2 keep the defaults of 3 and 1.
			switch (levelOfDiff) {
			case 0:
				waitFloor = 1.2f;
				waitCeiling = 1f;
				break;
			case 1:
				waitFloor = 1.4f;
				waitCeiling = 1f;
				break;
			case 2:
				waitFloor = 1.6f;
				waitCeiling = 1.1f;
				break;
			}
		} else {
			switch (levelOfDiff) {
			case 0:
				waitFloor = 1.4f;
				waitCeiling = 1f;
				break;
			case 1:
				waitFloor = 1.2f;
				waitCeiling = 0.95f;
				break;
			case 2:
				waitFloor = 1.1f;
				waitCeiling = 0.95f;
				break;
			}
		}
		sa_cool_thresh = Mathf.Lerp (waitFloor, waitCeiling, rushingSkill_pct);
	}

	public void activateKickMeters(){
		kickScript.activateKickMeters ();
			 
	}

	public void deactivateKickMeters(){
		kickScript.deactivateKickMeters ();
	}

	public void resetKickMeter(){
		kickScript.pauseMeters = false;
		kickScript.meterTime = 0f;
	}
}
