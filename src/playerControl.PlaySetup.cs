using UnityEngine;

public partial class playerControl : MonoBehaviour {

	/// <summary>
	/// Copies this player's route out of the play manager for the current play. Each loop runs to
	/// waypoints.Length, so every source array must hold at least that many entries. A player whose
	/// index matches no branch keeps the waypoints it already had.
	/// </summary>
	public void getWaypoints(){
		if(isOffense){
			if(!isKick){ // offense default -- not kickplay (kicks are co-ordinated by the kickscript class)
				if(playerIndex == 2){ // for recevier 1 (tight end) on offense
					for(int wp = 0; wp < waypoints.Length; wp++){
						waypoints[wp] = playManagerScript.receiver1waypoints[wp];
					}
				} else if(playerIndex == 3){ // for recevier 2 (split right; wide right) on offense
					for(int wp = 0; wp < waypoints.Length; wp++){
						waypoints[wp] = playManagerScript.receiver2waypoints[wp];
					}
				} else if(playerIndex == 4){ // for recevier 3 (split left; wide left; flanker) on offense
					for(int wp = 0; wp < waypoints.Length; wp++){
						waypoints[wp] = playManagerScript.receiver3waypoints[wp];
					}
				} else if(playerIndex == 5){
					for(int wp = 0; wp < waypoints.Length; wp++){
						waypoints[wp] = playManagerScript.runnerWaypoints[wp];
					}
				} else if(playerIndex == 6){
					for(int wp = 0; wp < waypoints.Length; wp++){
						waypoints[wp] = playManagerScript.halfbackWaypoints[wp];
					}
				} else if(useSpecial){
					// playerIndex is 1-based, so the +1 lines the stored special index up with it.
					// Special 1 is checked first, so if both specials hold the same value, only
					// special 1's route is copied.
					if(playerIndex == playManagerScript.intendedSpecials[0] + 1){ // gets tail index from playmanager (1-Special, 2-Kicker, 3-Tail, 4-Back)
						for(int wp = 0; wp < waypoints.Length; wp++){
							waypoints[wp] = playManagerScript.special1Waypoints[wp];
						}
					} else if(playerIndex == playManagerScript.intendedSpecials[1] + 1){
						for(int wp = 0; wp < waypoints.Length; wp++){
							waypoints[wp] = playManagerScript.special2Waypoints[wp];
						}
					}
				}
			} else { // special team, kickPlay
				// On kick plays each of the eleven offensive slots has its own array, so the
				// receiver roles above are not used here.
				if(playerIndex == 1){
					for(int wp = 0; wp < waypoints.Length; wp++){
						waypoints[wp] = playManagerScript.pi1_off_waypoints[wp];
					}
				} else if(playerIndex == 2){
					for(int wp = 0; wp < waypoints.Length; wp++){
						waypoints[wp] = playManagerScript.pi2_off_waypoints[wp];
					}
				} else if(playerIndex == 3){
					for(int wp = 0; wp < waypoints.Length; wp++){
						waypoints[wp] = playManagerScript.pi3_off_waypoints[wp];
					}
				} else if(playerIndex == 4){
					for(int wp = 0; wp < waypoints.Length; wp++){
						waypoints[wp] = playManagerScript.pi4_off_waypoints[wp];
					}
				} else if(playerIndex == 5){
					for(int wp = 0; wp < waypoints.Length; wp++){
						waypoints[wp] = playManagerScript.pi5_off_waypoints[wp];
					}
				} else if(playerIndex == 6){
					for(int wp = 0; wp < waypoints.Length; wp++){
						waypoints[wp] = playManagerScript.pi6_off_waypoints[wp];
					}
				} else if(playerIndex == 7){
					for(int wp = 0; wp < waypoints.Length; wp++){
						waypoints[wp] = playManagerScript.pi7_off_waypoints[wp];
					}
				} else if(playerIndex == 8){
					for(int wp = 0; wp < waypoints.Length; wp++){
						waypoints[wp] = playManagerScript.pi8_off_waypoints[wp];
					}
				} else if(playerIndex == 9){
					for(int wp = 0; wp < waypoints.Length; wp++){
						waypoints[wp] = playManagerScript.pi9_off_waypoints[wp];
					}
				} else if(playerIndex == 10){
					for(int wp = 0; wp < waypoints.Length; wp++){
						waypoints[wp] = playManagerScript.pi10_off_waypoints[wp];
					}
				} else if(playerIndex == 11){
					for(int wp = 0; wp < waypoints.Length; wp++){
						waypoints[wp] = playManagerScript.pi11_off_waypoints[wp];
					}
				}
			}
		} else { // defense (all of D is on below team directive checks)
			if(playerIndex == 1){
				for(int wp = 0; wp < waypoints.Length; wp++){
					waypoints[wp] = playManagerScript.pi1_def_waypoints[wp];
				}
			} else if(playerIndex == 2){
				for(int wp = 0; wp < waypoints.Length; wp++){
					waypoints[wp] = playManagerScript.pi2_def_waypoints[wp];
				}
			} else if(playerIndex == 3){
				for(int wp = 0; wp < waypoints.Length; wp++){
					waypoints[wp] = playManagerScript.pi3_def_waypoints[wp];
				}
			} else if(playerIndex == 4){
				for(int wp = 0; wp < waypoints.Length; wp++){
					waypoints[wp] = playManagerScript.pi4_def_waypoints[wp];
				}
			} else if(playerIndex == 5){
				for(int wp = 0; wp < waypoints.Length; wp++){
					waypoints[wp] = playManagerScript.pi5_def_waypoints[wp];
				}
			} else if(playerIndex == 6){
				for(int wp = 0; wp < waypoints.Length; wp++){
					waypoints[wp] = playManagerScript.pi6_def_waypoints[wp];
				}
			} else if(playerIndex == 7){
				for(int wp = 0; wp < waypoints.Length; wp++){
					waypoints[wp] = playManagerScript.pi7_def_waypoints[wp];
				}
			} else if(playerIndex == 8){
				for(int wp = 0; wp < waypoints.Length; wp++){
					waypoints[wp] = playManagerScript.pi8_def_waypoints[wp];
				}
			} else if(playerIndex == 9){
				for(int wp = 0; wp < waypoints.Length; wp++){
					waypoints[wp] = playManagerScript.pi9_def_waypoints[wp];
				}
			} else if(playerIndex == 10){
				for(int wp = 0; wp < waypoints.Length; wp++){
					waypoints[wp] = playManagerScript.pi10_def_waypoints[wp];
				}
			} else if(playerIndex == 11){
				for(int wp = 0; wp < waypoints.Length; wp++){
					waypoints[wp] = playManagerScript.pi11_def_waypoints[wp];
				}
			}
		}
		// Runs only after the copy so that it counts the newly loaded waypoints.
		numberOfWaypoints();       
	} // end waypoints defs
	
	/// <summary>
	/// Places the player on the field before the snap. Offensive slots 2-6, kick plays and
	/// defenders other than corners stand on their first waypoint; the other offensive slots are
	/// placed relative to the football, and corners on their target's x.
	/// </summary>
	public void startingPosition(){
		float rScale = 1f; // need to adjust the starting positions of the receivers for diffLimit
		float directiveBump = 0f; // preWayPoints prefix for receivers
	
		if(isOffense){
			if(isKick || playerIndex == 2 || playerIndex == 3 || playerIndex == 4 || playerIndex == 5 || playerIndex == 6){ // on kickoff play, the first waypoint is the place to stand
			    directiveBump = 0f;
			} else if(playerIndex == 1){
			    directiveBump = -1.65f;
			} else if(playerIndex == 9){
			    CharacterController cd = GetComponent<CharacterController>();
			    // The offset scales with the controller radius, so a wider collider stands further
			    // from the ball.
			    directiveBump = -cd.radius * 1.33f;
			}
			else if(playerIndex == 7  || playerIndex == 8  || playerIndex == 10  || playerIndex == 11){
			    directiveBump = -0.5f;
			} // end wide receiver exemption
		} else { // user control 'is_offense' is false
			if(isCorner){ // defense players
				directiveBump = -3f; // gets extra push for corners
			}
		}
		
		if(!isUserTeam){ // if is not user,
		    // The opposing team faces the other way, so the same offset must point the other way
		    // along z.
		    directiveBump = -directiveBump; // switch dirs for opponents
		}
		
		if(isOffense){ // determine the rScale (receiver scaling) based on difficulty level -- this includes wr's TE and RB
			// A higher line skill pulls the outside players closer to the ball. Slot 7 sits 2.11 *
			// 1.3 = 2.743 to the side at skill 0 and 2.11 * 1.1 = 2.321 at skill 1.
			rScale = Mathf.Lerp(1.3f, 1.1f, offLineSkill_pct);
		    if(isKick || playerIndex == 2 || playerIndex == 3 || playerIndex == 4 || playerIndex == 5 || playerIndex == 6){ // on kickoff play, the first waypoint is the place to stand
		        // Height is forced to 0 here, while the ball-relative branches keep the current y.
		        transform.position = new Vector3(waypoints[0].position.x, 0, waypoints[0].position.z + directiveBump);
		    } else if(playerIndex == 1){
		        transform.position = new Vector3(footballTransform.position.x, transform.position.y, footballTransform.position.z + directiveBump);
		    } else if(playerIndex == 9){
		        transform.position = new Vector3(footballTransform.position.x, transform.position.y, footballTransform.position.z + directiveBump);
		    }
		    else if(playerIndex == 7){
		        transform.position = new Vector3(footballTransform.position.x + 2.11f * rScale, transform.position.y, footballTransform.position.z + directiveBump);
		    }
		    else if(playerIndex == 8){
		        transform.position = new Vector3(footballTransform.position.x + 1f * rScale, transform.position.y, footballTransform.position.z + directiveBump);
		    }  
		    else if(playerIndex == 10){
		        transform.position = new Vector3(footballTransform.position.x - 1f * rScale, transform.position.y, footballTransform.position.z + directiveBump);
		    }
		    else if(playerIndex == 11){
		        transform.position = new Vector3(footballTransform.position.x - 2.11f * rScale, transform.position.y, footballTransform.position.z + directiveBump);
		    }	    	
		} else if(isCorner){ // is a defensive player
	        // Corners line up on their target's x, so targetPlayerTrans must already be set by
	        // getPlaySpecifics before this runs.
	        transform.position = new Vector3((targetPlayerTrans.position.x), transform.position.y, footballTransform.position.z + directiveBump);	
	        if(!manToMan){
	        	// Outside man coverage the route is reshaped to the new spot, so this must follow
	        	// the position change.
	        	adjustWaypoints();
	        }    
		} else {
			transform.position = new Vector3(waypoints[0].position.x, 0, waypoints[0].position.z);
		}
		
		float buff = 0.66f; // keep the players just a bit inside of the end zone
		// Keeps z within 0.66 of either end line. For example, with farendzoneZ 50, z is held
		// inside -49.34 to 49.34.
		if(transform.position.z > farendzoneZ - buff){
			transform.position = new Vector3(transform.position.x, transform.position.y, farendzoneZ - buff);
		} else if(transform.position.z < -farendzoneZ + buff){
			transform.position = new Vector3(transform.position.x, transform.position.y, -farendzoneZ + buff);
		}
	}
	
	/// <summary>
	/// Sets the targets and AI tuning for the play. It must run before startingPosition, because
	/// corners read targetPlayerTrans there.
	/// </summary>
	public void getPlaySpecifics(){ // for those players than need extra help with their ultimate decision -- for now only passplay relative
		if(isOffense){ // if is receiver & is pass play | running back - running back's role is to block for a handoff
			if(!isPassPlay && !isKeeper){ // for plays that are not pass plays (i.e. handoff or kickoff, etc.)
				if(playerIndex == playManagerScript.playerToShield){ // tailback, is has the handoff from qb
					needHandoffIK = true;
					isRunningBack = true;
					targetPlayerIndex = 1; // then a shield is formed at the qb position
			
					if(isUserTeam){ // grab player refs
						// playersA and playersB are 0-based while playerIndex is 1-based, hence
						// the - 1 here and below.
						targetPlayer = playManagerScript.playersA[targetPlayerIndex - 1];
					} else {
						targetPlayer = playManagerScript.playersB[targetPlayerIndex - 1];
					}
					targetPlayerTrans = targetPlayer.transform;
				
				} else if(playerIndex == 1){ // qb
					needHandoffIK = true;
				}	
			}
			
			if(isUserTeam){ // grab player refs
				// This uses the playerToShield field, not the play manager's value read above. It
				// runs for every offensive player.
				shieldPlayer = playManagerScript.playersA[playerToShield - 1];
			} else {
				shieldPlayer = playManagerScript.playersB[playerToShield - 1];
			}
			shieldTransform = shieldPlayer.transform;
			
			if(isBlocker){
				setDropBackTime(0.6f); // offense all get a burst to move seconds if not run play; defense will have set variable
			}
			if(!isUserTeam && playerIndex == 1){ // if is AI qb
				float minOut = 1f;
				float maxOut = 1f;
				// A levelOfDiff outside 0-2 leaves both bounds at 1, so the threshold is then 1
				// whatever the skill.
				switch(levelOfDiff){
					case 0:
						minOut = 0.75f;
						maxOut = 0.93f;
						break;
					case 1:
						minOut = 0.8f;
						maxOut = 0.95f;
						break;
					case 2:
						minOut = 0.87f;
						maxOut = 0.97f;
						break;
				}
				recOpenThresh = Mathf.Lerp(minOut, maxOut, passiqSkill_pct);
				
				// timeUntilQBscan
				float minTime = 1f;
				float maxTime = 1f;
				switch(levelOfDiff){
					case 0:
						maxTime = 0.9f;
						minTime = 0.5f;
						break;
					case 1:
						maxTime = 0.7f;
						minTime = 0.4f;
						break;
					case 2:
						maxTime = 0.6f;
						minTime = 0.3f;
						break;
				}
				// The arguments run from max to min, so a more skilled passer scans more often.
				// For example, at level 1 with skill 0.5 the interval is 0.55.
				qbScanInterval = Mathf.Lerp(maxTime, minTime, passiqSkill_pct);
				outside = Random.Range(5f, 9f);
				float minBack = Mathf.Lerp(5f, 7.5f, passiqSkill_pct);
				float maxBack = Mathf.Lerp(10f, 8.5f, passiqSkill_pct);
				backstop = Random.Range(minBack, maxBack);
				
				// qbs adjust their depth from the first_down to 4th_down -- when the ball is closer to the goalline, they
				// reduce the backstop to fit the need of a completion
				
				// let's use the scrimmageLine's ref and distance to -endZoneZ, the goal the AI attacks, for an inverse scale on the depth
				float distToEZ = scrimmageLine.position.z + endZoneZ; //  varies by position if first down or say 4th down on 1 yard line
				distToEZ = Mathf.Clamp(distToEZ/10f, 0f, 1f);
				// Shortens the drop depth near the goal. With 5 units to go, 5/10 = 0.5 and the
				// backstop is scaled by 0.75. At 10 or more units the backstop is unchanged, and
				// at the goal line it is halved.
				backstop *= Mathf.Lerp(0.5f, 1f, distToEZ);
			}
			if(!isUserTeam && offPlayIndex == 100 && playerIndex == 5){
				requireFinal_wp = true;
			}
			if(isReceiver && isKick){ // need to add a little variance to the kickoff positions of the recs
				float offsetZ = Random.Range(1f, 4f);
				float offsetX = Random.Range(-4f, 4f);
				
				if(isUserTeam){
					// The user team faces the other way, so its z spread is mirrored.
					offsetZ = -offsetZ;
				} 
				
				specialOffset = new Vector3(offsetX, 0f, offsetZ);
			}
			
			// This runs for every offensive player, whatever the play type.
			setSpinSpeed(); // set the spinmove speed here - very quick after X period (no easier max held down, but still smaller than off)
			
		} else if(playerIndex == 2 || playerIndex == 3 || playerIndex == 4 && !isLineman){ // is  defensive players
			// A cover man takes the opponent with the same slot number.
			targetPlayerIndex = playerIndex;
			if(isUserTeam){
				targetPlayer = playManagerScript.playersB[targetPlayerIndex - 1];
			} else {
				targetPlayer = playManagerScript.playersA[targetPlayerIndex - 1];
			}
			targetPlayerTrans = targetPlayer.transform;
		} else if(isLineman || blitzing){ // is a defensive player
			// Linemen and blitzers always chase the opposing slot 1.
			targetPlayerIndex = 1;
			if(isUserTeam){
				targetPlayer = playManagerScript.playersB[targetPlayerIndex - 1];
			} else {
				targetPlayer = playManagerScript.playersA[targetPlayerIndex - 1];
			}
			targetPlayerTrans = targetPlayer.transform;
		} else if(isMiddleLB && cover_rb){ // is a defensive player
			// This targets the opposing slot 5.
			targetPlayerIndex = 5;
			if(isUserTeam){
				targetPlayer = playManagerScript.playersB[targetPlayerIndex - 1];
			} else {
				targetPlayer = playManagerScript.playersA[targetPlayerIndex - 1];
			}
			targetPlayerTrans = targetPlayer.transform;
		}
	} // end playspecifics
	
	
	/***********************************************************/
	/*** this is for calculating if you can reach the ball ******/
	private void reachBallCalc(){
		float passTime = playManagerScript.ballTimer;
	
		Vector3 ball_land = playManagerScript.ballLandPos;	// step 1
		// timeUntilCatch must be refreshed before the distance and height tests below read it.
		timeTilCatch(); // recalc here - removed call from throwball to keep in sync
	
		// including speedboost
		float deltaDistPos = Vector3.Distance(transform.position, myCatchXposition(timeUntilCatch)); // step 2
		float catchDeltaHeight = myCatchHeight(timeUntilCatch); // step 3
	
		// There are two ways to reach the ball. The first is to reach the point of catch before
		// the ball gets there, and below the jump limit. The second is to reach the landing spot
		// within the full flight time.
		if((deltaDistPos < speedBoost * maxSpeed * timeUntilCatch && catchDeltaHeight < jumpHeightMax) || 
			Vector3.Distance(transform.position, ball_land) < speedBoost * maxSpeed * passTime){ // step 4 -- extended so if you can reach xPos, but will catch below, then can reach below then
	
			canReachBall = true;
			holdPosition = false;
			ballCatchPosition = ball_land;
			// Set high so that a later nearest-distance comparison starts from a value any real
			// distance beats.
			distanceToBall = 1000; // garbage value
			useWaypoints = false;
			needIKblend = true;
			ballReleased = true;
			getOpen = false;

			getSlowDownFactor();
			if(!isOffense){ // is defense
				if(!isUserTeam){ // for the opponent, set the transform to the user team
					// nearestOpponent returns a 1-based slot, hence the - 1.
					targetPlayer = playManagerScript.playersA[nearestOpponent(ballCatchPosition, false, 0, false) - 1];
				} else { // for the users team, set the transform to the opponent
					targetPlayer = playManagerScript.playersB[nearestOpponent(ballCatchPosition, false, 0, false) - 1];
				}
				targetPlayerTrans = targetPlayer.transform;
			}
		}
	
		// Cleared on every call, so the test runs once for each request, whatever the result.
		checkReachBall = false;
	} // end
	
	/***********************************************************/
	/***** this is for getting the open reference data based on main's skill level at receiving ************/
	public void getOpenSkills(){
		// Better receivers move at longer intervals, over a wider area (2 to 5) and with a faster
		// animation (x1 to x1.4).
		openMoveInterval = Mathf.Lerp(0.3f, 1f, receiveSkill_pct);
		getOpenBoundary = Mathf.Lerp(2f, 5f, receiveSkill_pct);
		float speedFactor = Mathf.Lerp(1f, 1.4f, receiveSkill_pct);
		anim.SetFloat(openBoostParameter, speedFactor);
	}
	
	/// <summary>
	/// Better rushers spin faster: x1 at skill 0 up to x1.4 at skill 1.
	/// </summary>
	private void setSpinSpeed(){
		float spinSpeed = Mathf.Lerp(1f, 1.4f, rushingSkill_pct);
		anim.SetFloat(spinSpdParameter, spinSpeed);
	} // end of setSpinSpeed

	public void ballAwayNow(){
		ballUpForGrabs = true;
		ballAway = true;
		if(isReceiver){
			armWeight = 0f;
			anim.SetLayerWeight(1, 0);
			anim.SetBool(getOpenParameter, false);
			// A large timer makes the next region check fire at once.
			openMoveTimer = 10; // so the player will look for catch as soon as sliding to a region, disabled if catch happens while sliding
		}
		metTarget = false;
	}
	
	public void disableRouteLines(){
		foreach(Transform waypoint in waypoints){
			if(waypoint != null){
				LineRenderer linePins = waypoint.GetComponent<LineRenderer>();
				if(linePins != null){
					if(showZone){
						// With showZone on, the line at the last waypoint stays enabled so that
						// the zone remains visible. This needs numWaypoints to be at least 1.
						if(waypoint != waypoints[numWaypoints - 1]){
							linePins.enabled = false; // lets us see the zone and the beginnings of the route
						}
					} else {
						linePins.enabled = false;
					}
				}
			}
		}	
	}
	
	public void getTarget(){ // change the player state by grabbing proper waypoint, man to man target, etc.
		if(!isOffense && zone){ // that is, zone
			// A large cover timer sends zone defenders off their waypoints straight away. All
			// others start at 0.
			coverTimer = 100; // this tells the player to run off waypoints
		} else {
			coverTimer = 0;
		}
		if(isOffense){
			if(isKick && kickIndex == 3){ // covering team (3): just run right to the kick catcher
				useWaypoints = true;
				holdPosition = false; // avoids skipping to the next WP in between smoothDamp and actual calc of hold position routine for other players like safetys and corners
				forceStop = true; // avoids skipping to the next WP in between smoothDamp and actual calc of hold position routine for other players like safetys and corners
			} else if(isReceiver && !isKick || 
				(playerIndex == 5 || playerIndex == 6 && (!isKick || kickIndex != 2) || useSpecial && !isKeeper )){ 
					
				// offense -- rb, wr, te
				if(playerIndex == playManagerScript.playerToShield && !isKeeper){
					// This keeps the handoff target from stopping at its last waypoint.
					handoffToMe = true; // stops the player from ending at final waypoint
				}
				useWaypoints = true;
				holdPosition = true;
				if(isBlocker){
					identifyThreat();					
				}
				forceStop = false;
			} else if(playerIndex == 1){ // offense -- qb
				if(isKeeper){
					// The handoff is signalled before the ball is moved to the left hand.
					playManagerScript.signalHandoff(gameObject, playerIndex);
					iHaveBall = true;
					handedOff = false;
					football.transform.localPosition = new Vector3(-0.095f, -0.06f, -0.04f); // left hand
					football.transform.localEulerAngles = new Vector3(-80f, 241f, 47f);
					
					anim.SetLayerWeight(2, 1);
					needHandoff = false;
					needHandoffIK = false;
					
					if(!isUserTeam){ // let's the computers tailback have a stiffarm available
						useWaypoints = true;
						stiffArmCooldown = true;
						stArmCoolTimer = 0;
					} else {
						// manage the flame particle effect on particle system of child (particles = true on control script)
						myFocusParticle.SetActive(true);
					}
					forceStop = false;
					
				} else if(!isUserTeam && isPassPlay){ // for a pass play on the offense
					forceStop = true;
					qbDropping = true;
					// The AI passer drops 3 to 5.5 units behind the ball along +z.
					targetPosition = footballTransform.position + new Vector3(0f, 0f, Random.Range(3f, 5.5f));
				} else if(isPitch){
					pitchNormal = true; // dropping back and pitching the ball - any player pass shares this animClip.
				}
			} else if(isBlocker){ // run a play set for specified blocker w/ calc instead of waypoints
				dropBackTimer = 0f;
				useWaypoints = false;
				identifyThreat();
				forceStop = false;
			} else { // default offense
				useWaypoints = true;
				holdPosition = true;
				forceStop = false;
			}
		} else { // defense
			if(blitzing){
				targetPlayerIndex = 1; // blitzers target the qb
				if(isUserTeam){
					targetPlayer = playManagerScript.playersB[targetPlayerIndex - 1];
				} else {
					targetPlayer = playManagerScript.playersA[targetPlayerIndex - 1];
				}
				targetPlayerTrans = targetPlayer.transform;
				useWaypoints = true;
			} else if(isLineman){ // defense
				bounceOutNow(true); // a method in this class
			} else if(isSafety){ // defense
				// Safeties and middle linebackers head for the end of their route.
				targetPosition = waypoints[numWaypoints - 1].position;
			} else if(isMiddleLB){ // defense
				targetPosition = waypoints[numWaypoints - 1].position;
			}
			
			if(zone || manToMan){
				// Blitzers get the lower run threshold, unless they are also in zone or man
				// coverage.
				runThreshold = 0.6f;
			} else if(blitzing){
				runThreshold = 0.3f;
			}
			
			if(zone || manToMan){
				runnerXthresh = Random.Range(4f, 12f); // mobile device considerations
			} // end zone coverage differences *vs. manToMan
			
			forceStop = false;
		}	// end team directives
	} // end player state switch
	
	/// <summary>
	/// rec indexes the team array directly, so it is 0-based and not a playerIndex.
	/// </summary>
	private void startPass(int rec){
		
		if(isUserTeam){
			receiver = playManagerScript.playersA[rec];
		} else {
			receiver = playManagerScript.playersB[rec];
		}
		playerControl rc = receiver.GetComponent<playerControl>();
	
		// The velocity comes from the receiver's script, not the passer's.
		routeVel = rc.setRecVelocity(); // returns a velocity based on the distance btw qb and rec times constant
	
		anim.SetBool(passNormalParameter, true);
		passNormal = true;
		ballReleased = false;
	}
	
	
	public void startPunt(){ // only the longsnap fires this
		
		ballColliderOff();
		longSnap = true;
		puntNormal = true;
		snapStartPos = footballTransform.position;
		longSnapTimer = 0f;
		// The punt snap takes 0.6 here, against 0.3 for a field goal.
		longSnapInterval = 0.6f;
		anim.SetBool(puntNormalParameter, true);
		
		if(isUserTeam){
			kickScript.pauseMeters = true;
		} else {
			get_ai_punt_target();
		}
		
		anim.SetFloat(facingParameter, angToKick);
	}
	
	public void startFieldGoal(){ // only the longsnap fires this
		ballColliderOff();
		longSnap = true;
		fgNormal = true;
		snapStartPos = footballTransform.position;
		longSnapTimer = 0f;
		longSnapInterval = 0.3f;
		anim.SetBool(fgNormalParameter, true);
		
		if(isUserTeam){
			kickScript.pauseMeters = true;
		} else {
			get_ai_fg_target();
		}
		
		anim.SetFloat(facingParameter, angToKick);
		
		GameObject ho;
		if(isUserTeam){
			// Slot index 4 is playerIndex 5, which is told to begin the placehold.
			ho = playManagerScript.playersA[4];
		} else {
			ho = playManagerScript.playersB[4];
		}
		
		playerControl hc = ho.GetComponent<playerControl>();
		
		hc.beginPlacehold();
		
		// The snap is aimed at the holder's left hand.
		holderHand = hc.leftHandTransform;
		needSpiral = true;
	}
	
	public void startKickoff(){ // called from kicker only
		ballColliderOff();
		// Set together with the animator flag, so that other scripts can read the kickoff state
		// from this field.
		koNormal = true; // because you're calling anim.set, this will start just once as all the other reference it
		anim.SetBool(koNormalParameter, true);
		
		if(isUserTeam){
			kickScript.pauseMeters = true;
		} else {
			get_ai_kickoff_target();
		}
	}
	
	/***********************************************************/
	/*** AIpunt, AIfg and the AI kickoff: the AI kicker's target and angle, set as the user's ***/
	/*** stick sets them before the snap. The AI faces -z, so it kicks toward -z and its left is +x. ***/
	private void get_ai_punt_target(){
		float maxDist = Mathf.Lerp(55 * mPerYd, 70 * mPerYd, kickingSkill_pct);
		// A random stick of up to half way to either side, instead of the user's input.
		float aimX = Random.Range(-0.5f, 0.5f);
		kickTargetPos = new Vector3(transform.position.x + ((aimX * 1.25f) * sidelineX), 0, transform.position.z - maxDist);
		aimAIkick();
	} // end of get_ai_punt_target
	
	private void get_ai_fg_target(){
		float maxDist = Mathf.Lerp(65 * mPerYd, 80 * mPerYd, kickingSkill_pct);
		// Aims between the uprights at the back of the end zone, up to 1.5 off the middle, and
		// carries on past them to maxDist.
		Vector3 kickFrom = new Vector3(transform.position.x, 0, transform.position.z);
		Vector3 goalPos = new Vector3(Random.Range(-1.5f, 1.5f), 0, -farendzoneZ);
		kickTargetPos = kickFrom + maxDist * Vector3.Normalize(goalPos - kickFrom);
		aimAIkick();
	} // end of get_ai_fg_target
	
	private void get_ai_kickoff_target(){
		float maxDist = 73 * mPerYd;
		float aimX = Random.Range(-0.5f, 0.5f);
		kickTargetPos = new Vector3(transform.position.x + ((aimX * 1.18f) * sidelineX), 0, transform.position.z - maxDist);
		aimAIkick();
	} // end of get_ai_kickoff_target
	
	private void aimAIkick(){
		// Unsigned like the user's angle; a target to +x is on the AI's left, so it is negated.
		angToKick = Vector3.Angle(transform.forward, kickTargetPos - transform.position + new Vector3(0, 0, -3.36f));
		if(kickTargetPos.x > transform.position.x){
			angToKick = -angToKick;
		}
	} // end of aimAIkick
	
	public void beginPlacehold(){ // the field goal holder kneels for the snap
		anim.SetBool(placeholdParameter, true);
	} // end of beginPlacehold
	
	public void endPlacehold(){
		anim.SetBool(placeholdParameter, false);
	} // end of endPlacehold
	
	private void ballColliderOn(){
		CapsuleCollider ballCollider = football.GetComponent<CapsuleCollider>();
		ballCollider.enabled = true;
	} // end of ballColliderOn
	
	private void ballColliderOff(){
		CapsuleCollider ballCollider = football.GetComponent<CapsuleCollider>();
		ballCollider.enabled = false;
	} // end of ballColliderOff
	
	public void playisDead(bool adjustReaction){
		// the adjustReaction bool tells whether or not to cause
		// a disruptive reaction animation and the jog back afterwards
		if(iHaveBall){ // the carrier has set the animation layer to hand carry, we want to return it to base before animation for tackle syncs
			// Puts the ball back in its carry pose so that the tackle animations line up.
			football.transform.localPosition = new Vector3(0.034f, 0.114f, 0.138f);
			football.transform.localEulerAngles = new Vector3(-30.85f, 78.84f, -94.6f);
		}
		
		if(preventReaction || isTraining){
			// The reaction index is forced to 1 for these players.
			reactionIndex = 1; // slight bump for formality
		}
		forceStop = true; // prevents motion on the ground
		
		ikBlendTimer = 0f;
		// This must be cleared here. Otherwise grounded defenders act as if they got free.
		needIKblend = false; // this one must be in dead, or some of the defenders say they got free when they hit the ground
		canReachBall = false;
		getOpen = false;
		preventGetOpen = true; // deactivates the getOpen routine for clean-up, etc.
		anim.SetBool(getOpenParameter, false);
		
		zeroBlendWeights();
		
		if(!diveRoll && !startDiveRoll){
			if(adjustReaction){
				anim.SetFloat(facingParameter, getFacingDir(Vector3.zero, Vector3.zero, false)); // facing needs to be 1 or 2, whichever the player directive is "headed"
			}
		}
		
		bool stairStep = false;
		if(jumping && jumpIndex == 2){
			stairStep = true; // don't want him to look like he does "1-down" motion -- then you would get x motion on floor from jump to hit except bouyant part at beginning
		}
		
		float velValue = myCharControl.velocity.magnitude;
		// Speed below 4 gives 0, below 7 gives 0.5, and otherwise 1. A stair-step jump always
		// gives 0.
		if(velValue < 4f || stairStep){
			anim.SetFloat(speedParameter, 0f); // this is the value given too when a running player transitions to a fall animation with no slide, less weird motion when hit happens at initial stage of run
		} else if(velValue < 7f){
			anim.SetFloat(speedParameter, 0.5f); // this is the value given too when a running player transitions to a fall animation with no slide, less weird motion when hit happens at initial stage of run
		} else {
			anim.SetFloat(speedParameter, 1f);
		}
		
        // restart the reaction idle for the 'done'-ness
        if(adjustReaction){
			if(!needGetUp() && !stairStep && !spinMove && !diveRoll){
				// The react index must be set before the bool so that the animator reads the right
				// state.
				anim.SetInteger(reactIndexParam, 0);
				anim.SetBool(reactionParam, true); // requires setinteger to be called prior
				reacting = true;
			} else {
				// 1000 selects the skip path for players who are getting up, spinning or rolling.
				anim.SetInteger(reactIndexParam, 1000);
				anim.SetBool(reactionParam, true);
				if(spinMove){
					anim.SetFloat(speedParameter, 0.5f);
				} else if(diveRoll){
					anim.SetFloat(speedParameter, 0.3f);
				} else {
					anim.SetFloat(speedParameter, 0f); // zero out the velocity in case not all player had been set to 0 already
				}
				reacting = true;
			}
		}
		
		if(adjustReaction){
			anim.SetFloat(randomParameter, Random.Range(0.85f, 1.3f));
	        
	        // for running in place animations
	        float direction = 0f;
	        Vector3 runDir = Vector3.zero;
	        if(adjustReaction){ // we need to know which direction to run in place if some play is already here, when actual state == forceStop
	        	// determines the general area to run to after a few seconds
	        	if(isUserTeam){
		        	// The user team jogs back 5 to 10 units behind the scrimmage line, and the
		        	// opponent 5 to 10 units ahead of it, each with up to 5 units of sideways
		        	// spread.
		        	runDir = scrimmageLine.position + new Vector3(Random.Range(-5f, 5f), 0, Random.Range(-10f, -5f));
		            direction = getFacingDir(transform.position, runDir, true);
		            anim.SetFloat(reactDirParam, direction);
		        } else {
		        	runDir = scrimmageLine.position + new Vector3(Random.Range(-5f, 5f), 0, Random.Range(5f, 10f));
		            direction = getFacingDir(transform.position, runDir, true);
		            anim.SetFloat(reactDirParam, direction);
		        }
	        	float distance = Vector3.Distance(transform.position, runDir);
	        	int jogLength = 0;
	        	// The jog length is set in buckets of distance: under 10 gives 4, under 22 gives
	        	// 8, under 36 gives 16, and otherwise 20.
	        	if(distance < 10){
	        		jogLength = 4;
	        	} else if(distance < 22){
	        		jogLength = 8;
	        	} else if(distance < 36){
	        		jogLength = 16;
	        	} else {
	        		jogLength = 20;
	        	}
	        	anim.SetInteger(jogBackLength, jogLength);
	        	float rando = Random.Range(0f, 1f);
	        	if(rando < 0.33f){
	        		idleBlend = 3.5f;		        	
	        	} else if(rando < 0.66f){
	        		idleBlend = 5f;		        	
	        	} else {
	        		idleBlend = 5.5f;		        	
		        } // end
	    	}
		} // adjust reaction
		
		if(isUserTeam && playerIndex == 1){
			kickScript.deactivateKickMeters();
		}
		
		// iq stats - play in distance yardage
		int distGained = 0;
			// Yards are rounded to whole numbers before being added, so 7.5 counts as 8, because
			// Unity rounds halves to even. A play that is neither a reception nor a rush adds
			// nothing.
			if(imTheRec){
				distGained = Mathf.RoundToInt(playManagerScript.yardsGained);
				if(isUserTeam){
					playManagerScript.pass_yds_A += distGained;
				} else {
					playManagerScript.pass_yds_B += distGained;					
				}				
			} else if(imTheRusher){
				distGained = Mathf.RoundToInt(playManagerScript.yardsGained);
				if(isUserTeam){
					playManagerScript.rush_yds_A += distGained;
				} else {
					playManagerScript.rush_yds_B += distGained;					
				}
			}
		
		if(boostTrail != null){ // some players don't have bostTrail references
			boostTrail.SetActive(false);
		}      
	} // end player dead
} // end class
