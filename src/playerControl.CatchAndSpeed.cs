/*
 * Per-player logic, part of the playerControl component, that decides how a player reacts to a
 * loose or thrown ball and how fast it moves. determineCatch rolls a catch against a threshold
 * built from difficulty, skill, jump type, ball speed, throw distance and rain. On a miss it hands
 * off to deflectBall, which picks a landing spot, launches the ball on a ballistic path and
 * reports that path to the play manager. setSpeedBoost or setSpeedBoost_kick set speedBoost, which
 * then scales the dive distance in setJumpIndex and every slowdown factor from getSlowDownFactor.
 * Opponent lookups read the play manager's positionsA/positionsB arrays from index 1, with
 * isUserTeam choosing which side is the opponent, and fullResetPlayer and clearTackleAndBlock
 * return the shared flags to their idle values between plays.
 */
using UnityEngine;
#pragma warning disable 618
using UnityEngine.UI;


public partial class playerControl : MonoBehaviour {


	/// <summary>
	/// Returns how long this player waits before reacting: receivers and corners react at once,
	/// everyone else waits 0.2 seconds.
	/// </summary>
	float getReactTime() {

		float time = 0f;
                               
                            if (isReceiver || isCorner) {
                                time = 0.0f;    //faster reaction time
                            } else {
                                time = 0.2f;
                            }

		return time;
	}

    /// <summary>
    /// Picks the catch move: 0 is no special move, 1 a running jump, 2 a dive and 3 a standing jump
    /// up. Tests run from the most demanding move down, so the first one that fits wins. The
    /// loose-ball check at the end can still turn the result into a dive.
    /// </summary>
    int setJumpIndex(float catchH, float catchD) {

        int index = 0;
                                
                            // Actual controller speed, not the intended speed; it tells a running
                            // jump (above 0.5) from a standing jump up (below 0.5).
                            float vel = myCharControl.velocity.magnitude;

                            // Debug tracing only works when printDebug is set to true here; it
                            // then logs only for the player whose playerIndex matches
                            // debugPlayerNum.
                            int debugPlayerNum = 3;
                            bool printDebug = false;

                            // No airborne move is chosen unless the catch is at least about as far
                            // away in time as a jump takes.
                            if (timeUntilCatch > (jumpTime-0.1f)) {
                                // A dive is only picked when the ball lands beyond where this
                                // player could run in the time left. Example: speedBoost 1.2,
                                // timeUntilCatch 0.8 and maxSpeed 7 give 1.05*1.2*0.8*7 = 7.056,
                                // which is already past the 7.0 upper bound, so no dive is
                                // possible.
                                float minDistNecForDive = 1.05f * speedBoost * timeUntilCatch * maxSpeed;
                                float maxDistNecForDive = 7.0f;

                                // A dive needs enough time for the dive animation, a catch spot
                                // between the two distances, real forward speed (above 5) and a
                                // ball below 2.2 in height.
                                if (timeUntilCatch > (diveTime-0.1f) && catchD > minDistNecForDive && catchD < maxDistNecForDive && vel > 5.0f && catchH < 2.2f) {
                                    index = 2;
                                    if (printDebug && playerIndex == debugPlayerNum) {print(name + " time:" + timeUntilCatch + " myVel:" + vel + " minD:" + minDistNecForDive + " catchD:" + catchD + " catchH:" + catchH + " DIVE!");}
                                } else if (timeUntilCatch > (jumpTime-0.1f) && catchH > jumpHeightMin && catchH < jumpHeightMax && vel > 0.5f) {
                                    index = 1;
                                    if (printDebug && playerIndex == debugPlayerNum) {print(name + " time:" + timeUntilCatch + " myVel:" + vel + " minD:" + minDistNecForDive + " catchD:" + catchD + " catchH:" + catchH + " JUMP!");}
                                } else if (timeUntilCatch > (jumpUpTime-0.1f) && catchH > jumpHeightMin && catchH < jumpHeightMax && vel < 0.5f) {
                                    index = 3;
                                    if (printDebug && playerIndex == debugPlayerNum) {print(name + " time:" + timeUntilCatch + " myVel:" + vel + " minD:" + minDistNecForDive + " catchD:" + catchD + " catchH:" + catchH + " JUMP UP!");}
                                } else {
                                    if (printDebug && playerIndex == debugPlayerNum) {print(name + " time:" + timeUntilCatch + " myVel:" + vel + " minD:" + minDistNecForDive + " catchD:" + catchD + " catchH:" + catchH + " NADA");}
                                }
                            }

                            // Loose-ball handling for AI-driven players only, used when the ball
                            // is not a pass, such as a fumble or kick.
                            if (isApass == false && isJoystickControl == false) {


                                // The starting value is always replaced below, because one of the
                                // two branches always runs.
                                Vector3 closeOpponentPos = footballTransform.position;

                                if (isUserTeam == true) {
                                    // The user team's opponents live in positionsB and the other
                                    // team's in positionsA, the same split that nearestOpponent
                                    // uses.
                                    closeOpponentPos = playManagerScript.positionsB[nearestOpponent(transform.position, false, 0, false)];
                                } else {
                                    closeOpponentPos = playManagerScript.positionsA[nearestOpponent(transform.position, false, 0, false)];
                                }


                                float opponentToFootballDist = Vector3.Distance(footballTransform.position, closeOpponentPos);

                                // Dives on the ball only when an opponent is within 3 units of it,
                                // the ball is low (below 1.2) and this player is 1.6 to 3.5 units
                                // away: close enough to reach it, but not so close that a dive
                                // would overshoot.
                                if (opponentToFootballDist < 3) {
                                    if (footballTransform.position.y < 1.2f) {
                                        float distToBall = Vector3.Distance(transform.position, footballTransform.position);

                                        if (distToBall < 3.5f && distToBall > 1.6f) {
                                            index = 2;
                                            // forceDive is only raised while the ball is under
                                            // physics; a kinematic ball is being held or placed by
                                            // script.
                                            if (footballRbody.isKinematic == false) {
                                                forceDive = true;
                                            }
                                        }
                                    }
                                }
                            }

        return index;
    }

	/// <summary>
	/// Clears the pullBackQB flag that checkPullbackBegan raises and sets the after-snap animator
	/// bool. The AI team's keeper gets false and every other player gets true.
	/// </summary>
	public void pullbackQB() {
		
		pullBackQB = false;

		if (isUserTeam == false && isKeeper == true) {
			anim.SetBool (afterSnapParameter, false);
		} else {
			anim.SetBool (afterSnapParameter, true);
		}
		
		// On run plays every non-keeper also starts the special animation, with intensity 1 for a
		// play run to the left and 0 otherwise.
		if (isPassPlay == false && isKeeper == false) {
			
			startSpecial = true;
			anim.SetBool (specialParameter, true);

			if (isRunLeft == true) {
				anim.SetFloat (intensityParam, 1);
			} else {
				anim.SetFloat (intensityParam, 0);
			}

		}

	}


	/// <summary>
	/// Watches the animator's base layer and, once it is in the after-snap transition, clears that
	/// bool so the transition is not re-triggered and raises pullBackQB for pullbackQB to act on.
	/// </summary>
	void checkPullbackBegan() {
		baseLayerCurrentTransition = anim.GetAnimatorTransitionInfo(0);

		if (baseLayerCurrentTransition.nameHash == afterSnapTransition) {
			anim.SetBool (afterSnapParameter, false);
			pullBackQB = true;
		}

	}


    /// <summary>
    /// Returns the index (1 to 11) of the opponent closest to thisPosition. skipAny with skipIndex
    /// leaves one opponent out. onlyInFront keeps only opponents farther along z in this team's
    /// direction: higher z for the user team, lower z for the other. If no opponent qualifies, the
    /// result stays at 1.
    /// </summary>
    int nearestOpponent(Vector3 thisPosition, bool skipAny, int skipIndex, bool onlyInFront) {
        // Index 0 is never read; the position arrays are used from 1 to 11.
        int closestIndex = 1;
        // Starting distance; opponents 1000 or more away are never chosen.
        float closestDist = 1000;
        Vector3 oppPos = Vector3.zero;

        for (int i=1; i<12; i++) {

            bool skip = false;
            if (skipAny == true) {
                if (i == skipIndex) {
                    skip = true;
                }
            }

            if (skip == false) {
                if (isUserTeam == true) {
                    oppPos = playManagerScript.positionsB[i];
                } else {
                    oppPos = playManagerScript.positionsA[i];
                }

                float thisDist = Vector3.Distance(oppPos, thisPosition);

                // The user team faces toward higher z and the other team toward lower z, so "in
                // front" flips with isUserTeam.
                if (onlyInFront == true) {   //this is for blocking
                    if (isUserTeam == true) {
                        if (oppPos.z > thisPosition.z) {
                            if (thisDist < closestDist) {
                                closestIndex = i;
                                closestDist = thisDist;
                            }
                        }
                    } else {
                        if (oppPos.z < thisPosition.z) {
                            if (thisDist < closestDist) {
                                closestIndex = i;
                                closestDist = thisDist;
                            }
                        }
                    }
                } else {
                    if (thisDist < closestDist) {
                        closestIndex = i;
                        closestDist = thisDist;
                    }
                }
            }
        }

        return closestIndex;
    }
    /// <summary>
    /// Returns the position of the nearest of all 22 players, meaning both teams, or Vector3.zero
    /// if none qualifies. Steps 1 to 11 read positionsB and steps 12 to 22 read positionsA at 1 to
    /// 11.
    /// </summary>
    Vector3 nearestPlayerPos(Vector3 thisPosition, bool onlyInFront) {
        float closestDist = 1000;
        Vector3 closestPos = Vector3.zero;

        for (int i=1; i<=22; i++) {

            Vector3 oppPos = Vector3.zero;
            if (i <= 11) {
                oppPos = playManagerScript.positionsB[i];
            } else {
                oppPos = playManagerScript.positionsA[i-11];
            }

            float thisDist = Vector3.Distance(oppPos, thisPosition);

            if (onlyInFront == true) {
                // Unlike nearestOpponent, "in front" here always means lower z, whatever this
                // player's team.
                if (oppPos.z < thisPosition.z) {
                    if (thisDist < closestDist) {
                        closestPos = oppPos;
                        closestDist = thisDist;
                    }
                }
            } else {
                if (thisDist < closestDist) {
                    closestPos = oppPos;
                    closestDist = thisDist;
                }
            }
            

        }

        return closestPos;
    }

    /// <summary>
    /// Offsets the character's position by its velocity scaled by both leadTime and ballTimeInAirGoal,
    /// then lifts it by goalHeight to give the pass target.
    /// </summary>
    Vector3 getThrowInFront(Vector3 charPos, Vector3 charVelocity, float leadTime, float timeTil, float goalHeight) {
        // Example: velocity (2, 0, 5), leadTime 0.3 and ballTimeInAirGoal 1.0 give offsets (0.6,
        // 0, 1.5) and (2, 0, 5), so the target is charPos raised by goalHeight plus (2.6, 0, 6.5).
        // The vertical part of the velocity is dropped.
        Vector3 closeTarget = new Vector3(charVelocity.x * leadTime, 0.0f, charVelocity.z * leadTime);
        Vector3 farTarget = new Vector3(charVelocity.x * ballTimeInAirGoal, 0.0f, charVelocity.z * ballTimeInAirGoal);
        Vector3 passPosition = new Vector3(charPos.x, charPos.y + goalHeight, charPos.z);
        passPosition += farTarget;
        passPosition += closeTarget;

        return passPosition;
    }

    /// <summary>
    /// Target for a receiver who is getting open: charPos moved awayDist along awayDirection.
    /// goalHeight is used as an absolute height, not added to the receiver's height as
    /// getThrowInFront does.
    /// </summary>
    Vector3 getOpenThrow(Vector3 charPos, Vector3 awayDirection, float awayDist, float goalHeight) {
        Vector3 passTarget = charPos + (awayDirection * awayDist);
        passTarget = new Vector3(passTarget.x, goalHeight, passTarget.z);

        return passTarget;
    }

    Vector3 outOfBoundsCorrection(Vector3 initTarget, Vector3 recPosition) {
        Vector3 targetPos = Vector3.zero;
        Vector3 charPos = transform.position;

        float xWallPosition = sidelineX - 1.0f;
        // The line is on the same side of the field as the original target: positive x for a
        // target at x 0 or more, negative otherwise.
        if (initTarget.x < 0) { xWallPosition = -xWallPosition; }

        float xDist = initTarget.x - charPos.x;
        float zDist = initTarget.z - charPos.z;
        // Treats the throw as the line z = slope * x + intercept in the ground plane, then
        // evaluates it at the wall x.
        float throwSlope = zDist / xDist;
        float throwYInt = charPos.z - (throwSlope * charPos.x);

        float adjustedZ = (throwSlope * xWallPosition) + throwYInt;
        Vector3 adjustedPos = new Vector3(xWallPosition, 0.0f, adjustedZ);
        float initDist = Vector3.Distance(adjustedPos, initTarget);

        if (isUserTeam == false) {
            initDist = -initDist;
        }

        // Example: sidelineX 25 puts the wall at 24. A throw from (0,0,0) toward (30,0,30) has
        // slope 1 and intercept 0, so adjustedZ is 24. The part cut off is about 8.49 long, so
        // finalZ is about 32.49 for the user team.
        float finalZ = adjustedZ + initDist;

        targetPos = new Vector3(xWallPosition, initTarget.y, finalZ);

        float recDistInit = Vector3.Distance(recPosition, initTarget);
        float recDistFinal = Vector3.Distance(recPosition, targetPos);
        // How much closer (positive) or farther (negative) the receiver is from the new target
        // than from the old one; adding it along z pushes the target to make up the difference.
        float recZAdjust = recDistInit - recDistFinal;
        if (isUserTeam == false) {
            recZAdjust = -recZAdjust;
        }

        targetPos.z += recZAdjust;

        return targetPos;
    }

    /// <summary>
    /// Rolls whether this player catches the ball it can reach. A catch succeeds when a random
    /// value in [0, 1] is above catchTh, so every amount added to catchTh makes a catch harder. On
    /// a miss the ball is deflected instead.
    /// </summary>
    public void determineCatch() {
        if (ballUpForGrabs == true) {
            if (canReachBall == true) {
                if (playPhase == 1) {
                    // During a pass play the offense's player 1 cannot catch the ball once it has
                    // been thrown; everyone else can.
                    if (ballAway == false || playerIndex != 1 || isOffense == false) {
                                // Only a ball under physics can be caught, which also keeps two
                                // players from catching the same ball.
                                if (footballRbody.isKinematic == false) {
                                    bool catchSuccess = false;
                                    bool isDeflect = false;

                                    float rand = Random.Range(0.0f, 1.0f);
                                    float catchTh = 1.0f;

                                    // Mean distance of both hands from the haul-in target; hands
                                    // that have not reached the ball raise the threshold by 0.05
                                    // per unit.
                                    float ikDif = 0.5f * (Vector3.Distance(rightHandTransform.position ,ikHaulIn.position) + Vector3.Distance(leftHandTransform.position ,ikHaulIn.position));

                                    // Distance from where the ball was thrown; short, fast throws
                                    // are harder to handle below.
                                    float distFromQB = Vector3.Distance(transform.position, playManagerScript.ballThrownPos);
                                    float ballSpeed = footballRbody.velocity.magnitude;

                                    if (isOffense == true) {
                                        float minCatchTh = 1.0f;
                                        float maxCatchTh = 1.0f;
                                        // With a levelOfDiff outside 0 to 2 both bounds stay 1.0,
                                        // so catchTh starts at 1.0 and a catch is only possible if
                                        // later steps lower it.
                                        switch (levelOfDiff) {
                                        case 0:
                                            maxCatchTh = -0.1f;
                                            minCatchTh = -0.3f;
                                            break;
                                        case 1:
                                            maxCatchTh = 0.0f;
                                            minCatchTh = -0.2f;
                                            break;
                                        case 2:
                                            maxCatchTh = 0.2f;
                                            minCatchTh = 0.0f;
                                            break;
                                        }

                                        // Mathf.Lerp clamps the skill to [0, 1]. Example:
                                        // levelOfDiff 1 and receiveSkill_pct 0.5 give -0.1, which
                                        // any roll beats, so a receiver at that level only drops
                                        // the ball through the modifiers that follow.
                                        catchTh = Mathf.Lerp(minCatchTh, maxCatchTh, receiveSkill_pct);

                                        // Catching in the air is harder: +0.15 for a running jump,
                                        // +0.3 for a dive and +0.1 for a standing jump up.
                                        if (jumping == true) {
                                            if (jumpIndex == 1) {
                                                catchTh += 0.15f;
                                            } else if (jumpIndex == 2) {
                                                catchTh += 0.3f;
                                            } else if (jumpIndex == 3) {
                                                catchTh += 0.1f;
                                            }
                                        }

                                        catchTh += ikDif * 0.05f;
                                    } else {
                                        float minCatchTh = 1.0f;
                                        float maxCatchTh = 1.0f;
                                        switch (levelOfDiff) {
                                        case 0:
                                            // On kicks with kickIndex 1 or 3 the threshold lies
                                            // between -0.3 and -0.1, so the return man's catch is
                                            // certain before the modifiers below.
                                            if (isKick == true) {
                                                if (kickIndex == 1 || kickIndex == 3) {
                                                    maxCatchTh = -0.3f;
                                                    minCatchTh = -0.1f;
                                                } else {
                                                    maxCatchTh = 0.1f;
                                                    minCatchTh = 0.35f;
                                                }
                                            } else {
                                                maxCatchTh = 0.1f;
                                                minCatchTh = 0.35f;
                                            }
                                            break;

                                        case 1:
                                            if (isKick == true) {
                                                if (kickIndex == 1 || kickIndex == 3) {
                                                    maxCatchTh = -0.3f;
                                                    minCatchTh = -0.1f;
                                                } else {
                                                    maxCatchTh = 0.0f;
                                                    minCatchTh = 0.25f;
                                                }
                                            } else {
                                                maxCatchTh = 0.0f;
                                                minCatchTh = 0.25f;
                                            }
                                            break;
                                        case 2:
                                            if (isKick == true) {
                                                if (kickIndex == 1 || kickIndex == 3) {
                                                    maxCatchTh = -0.3f;
                                                    minCatchTh = -0.1f;
                                                } else {
                                                    maxCatchTh = -0.1f;
                                                    minCatchTh = 0.15f;
                                                }
                                            } else {
                                                maxCatchTh = -0.1f;
                                                minCatchTh = 0.15f;
                                            }
                                            break;
                                        }

                                        // The min bounds here are larger than the max bounds, so
                                        // higher pass defense skill lowers the threshold. Example:
                                        // levelOfDiff 0 and skill 0.4 give 0.35 + (0.1 - 0.35) *
                                        // 0.4 = 0.25.
                                        catchTh = Mathf.Lerp(minCatchTh, maxCatchTh, passDefenseSkill_pct);

                                        if (jumping == true) {
                                            if (jumpIndex == 1) {
                                                catchTh += 0.1f;
                                            } else if (jumpIndex == 2) {
                                                // A diving defender pays 0.5 at skill 0, falling to
                                                // 0.1 at full skill.
                                                catchTh += Mathf.Lerp(0.5f, 0.1f, passDefenseSkill_pct);
                                            } else if (jumpIndex == 3) {
                                                catchTh += 0.1f;
                                            }
                                        }

                                        catchTh += ikDif * 0.05f;

                                        // Besides the interception roll, a defender on a pass gets
                                        // a second roll that breaks up the pass: a castRand above
                                        // castTh forces a deflection whatever the catch roll says.
                                        if (isApass == true) {
                                            float castRand = Random.Range(0.0f, 1.0f);
                                            float castTh = 1.0f;

                                            if (levelOfDiff == 0) {
                                                castTh = 0.6f;
                                            } else if (levelOfDiff == 1) {
                                                castTh = 0.8f;
                                            } else if (levelOfDiff == 2) {
                                                castTh = 1.0f;
                                            }

                                            if (jumping == true) {
                                                if (jumpIndex == 1) {
                                                    castTh -= 0.1f;
                                                } else if (jumpIndex == 2) {
                                                    castTh -= 0.1f;
                                                } else if (jumpIndex == 3) {
                                                    castTh -= 0.1f;
                                                }
                                            }

                                            // A defender who is nearly standing still, with an
                                            // absolute aiSpeed below 0.4, is less likely to get a
                                            // hand on the ball.
                                            if (Mathf.Abs(aiSpeed) < 0.4f) {
                                                castTh += 0.4f;
                                            }

                                            if (ballSpeed > 20.0f) {
                                                castTh -= 0.03f * (ballSpeed - 20.0f);
                                            }

                                            // Example: levelOfDiff 1, not jumping, moving, ball
                                            // speed 25 and 10 units from the throw give 0.8 - 0.15
                                            // - 0.25 = 0.4, so about 60% of such passes are broken
                                            // up.
                                            if (distFromQB < 15.0f) {
                                                castTh -= (15.0f - distFromQB) * 0.05f;
                                            }

                                            // Linemen break up passes far more often (castTh -0.5)
                                            // and almost never intercept them (catchTh +0.5).
                                            if (isLineman == true) {
                                                castTh -= 0.5f;
                                                catchTh += 0.5f;
                                            }

                                            if (castRand > castTh) {
                                                isDeflect = true;
                                            }
                                        }
                                    }

                                    // A throw that is both fast and short is harder to catch:
                                    // +0.02 per unit closer than 15 and +0.005 per unit of speed
                                    // over 20.
                                    if (distFromQB < 15.0f && ballSpeed > 20.0f) {
                                        catchTh += (15.0f - distFromQB) * 0.02f;
                                        catchTh += 0.005f * (ballSpeed - 20.0f);
                                    }

                                    // A slow ball is easier: 0.2 is taken off for each unit below
                                    // 10, so a ball at speed 6 lowers the threshold by 0.8.
                                    if (ballSpeed < 10.0f) {
                                        catchTh -= 0.2f * (10.0f - ballSpeed);
                                    }

                                    // Rain shrinks the roll and scales the threshold, clamped to
                                    // [0.2, 1]. For the user team the roll tops out at 0.5, so a
                                    // scaled threshold of 0.5 or more means a sure drop; for
                                    // example 0.3 becomes 0.57. The lowest threshold of 0.2 leaves
                                    // about a 60% catch.
                                    if (isWet == true) {
                                        if (isUserTeam == true) {
                                            rand *= 0.5f;
                                            catchTh = Mathf.Clamp(catchTh * 1.9f, 0.2f, 1.0f);
                                        } else {
                                            rand *= 0.66f;
                                            catchTh = Mathf.Clamp(catchTh * 1.5f, 0.2f, 1.0f);
                                        }
                                    }

                                    if (rand > catchTh && isDeflect == false) {
                                        catchSuccess = true;
                                    }

                                    // After a successful roll an ineligible offensive player still
                                    // fails, and that failure then goes down the tipped-pass path.
                                    if (catchSuccess == true && isApass == true && isOffense == true) {
                                        if (playManagerScript.ineligibles[playerIndex] == true) {
                                            catchSuccess = false;   //ineligible receiver cannot catch the ball
                                        }
                                    }

                                    

                                    if (catchSuccess == true) {
                                        ballUpForGrabs = false;
                                        // Making the ball kinematic right away keeps it from being
                                        // caught again this frame by another player; caughtBall
                                        // takes over from here.
                                        footballRbody.isKinematic = true;
                                        caughtBall();
                                    } else {
                                        // The player gets a fresh 0.25 second reaction delay and
                                        // loses its claim on the ball, so it does not try again at
                                        // once.
                                        reactionTime = 0.25f;
                                        reactionTimer = 0.0f;
                                        canReachBall = false;

                                        // A broken-up pass is a block, any other missed pass is a
                                        // tip, and any other missed ball, such as a kick, is a
                                        // bobble.
                                        if (isDeflect == true) {
                                            deflectBall(false, false, true, false);
                                        } else {
                                            if (isApass == true) {
                                                deflectBall(true, false, false, false);
                                            } else {
                                                deflectBall(false, true, false, false);
                                            }
                                        }

                                        //this is for disable labels
                                        if (isApass == false) {
                                            playManagerScript.disableLabels();
                                        }
                                    }

                                    // In training the user-controlled defender is marked as having
                                    // touched the ball whether the catch succeeded or not.
                                    if (isTraining == true && isJoystickControl == true && isOffense == false) {
                                        playManagerScript.userTouchedBall = true;
                                        print("user defender touched ball");
                                    }
                                }
                            }
                }
            }
        }

    }

    /// <summary>
    /// Sends the ball off after a failed catch or a fumble. It picks a landing spot and a travel
    /// speed for the kind of deflection, turns them into a launch velocity under gravity, and
    /// reports the new flight to the play manager. Flags are checked in the order tipped, blocked,
    /// bobbled, fumbled, so the first true one wins.
    /// </summary>
    void deflectBall(bool tipped, bool bobbled, bool blocked, bool fumbled) {
        // With no flag set the ball is treated as bobbled.
        if (!tipped && !bobbled && !blocked && !fumbled) {bobbled = true;}  //overrule

        Vector3 ballVelocity = footballRbody.velocity;  
        float speed = ballVelocity.magnitude;

        float tipSpeed = 3.5f;
        float xPos = 2.5f;
        float zPos = 2.5f;

        Vector3 ballPos = footballTransform.position;
        Vector3 ballLandPos = ballPos;

        float ballLandTime = 1.0f;
        
        if (tipped) {
            // A tipped ball keeps its direction. Because the 3D velocity is normalized, a steep
            // ball gets a shorter ground offset than tipSpeed.
            ballVelocity = Vector3.Normalize(ballVelocity);
            // Example: at speed 20 the new speed is 10 to 16; it is clamped to [2, 17] so a slow
            // ball still travels and a fast one does not fly off too far.
            tipSpeed = Mathf.Clamp(Random.Range(0.5f * speed, 0.8f * speed), 2.0f, 17.0f);

            xPos = ballVelocity.x * tipSpeed;
            zPos = ballVelocity.z * tipSpeed;

            ballLandPos = new Vector3(ballPos.x + xPos, 0.1f, ballPos.z + zPos);
            ballLandTime = Vector3.Distance(ballLandPos, ballPos) / tipSpeed;

            defeatedReaction();
        } else if (blocked) {

            float dMin = 1.0f;
            float dMax = 2.5f;

            if (Random.Range(0.0f,1.0f) > 0.5f) {xPos = Random.Range(dMin, dMax);} else {xPos = Random.Range(-dMax, -dMin);}
            if (Random.Range(0.0f,1.0f) > 0.5f) {zPos = Random.Range(0.5f, 1.0f);} else {zPos = Random.Range(-1.0f, -0.5f);}

            tipSpeed = Random.Range(10.0f,12.0f);

            // A blocked pass lands near where the pass was already going (the play manager's
            // ballLandPos), 1 to 2.5 units to either side in x and 0.5 to 1 in z.
            ballLandPos = new Vector3(playManagerScript.ballLandPos.x + xPos, 0.1f, playManagerScript.ballLandPos.z + zPos);
            ballLandTime = Vector3.Distance(ballLandPos, ballPos) / tipSpeed;

            deniedReaction();

        } else if (bobbled) {

            // A slow ball already near the ground scatters farther (4 to 7 units on each axis)
            // than a bobble in the air (1 to 5).
            if (speed < 3.0f && ballPos.y < 0.5f) {  //bobbled and speed slow and on ground
                if (Random.Range(0.0f,1.0f) > 0.5f) {xPos = Random.Range(4.0f, 7.0f);} else {xPos = Random.Range(-7.0f, -4.0f);}
                if (Random.Range(0.0f,1.0f) > 0.5f) {zPos = Random.Range(4.0f, 7.0f);} else {zPos = Random.Range(-7.0f, -4.0f);}
                tipSpeed = Random.Range(3.5f, 6.0f);
            } else {
                if (Random.Range(0.0f,1.0f) > 0.5f) {xPos = Random.Range(1.0f, 5.0f);} else {xPos = Random.Range(-5.0f, -1.0f);}
                if (Random.Range(0.0f,1.0f) > 0.5f) {zPos = Random.Range(1.0f, 5.0f);} else {zPos = Random.Range(-5.0f, -1.0f);}
                tipSpeed = Random.Range(3.5f, 5.0f);
            }

            ballLandPos = new Vector3(ballPos.x + xPos, 0.1f, ballPos.z + zPos);
            ballLandTime = Vector3.Distance(ballLandPos, ballPos) / tipSpeed;

            defeatedReaction();

        } else if (fumbled) {

            //fumble will launch ball near the spot where it was dropped

            if (Random.Range(0.0f,1.0f) > 0.5f) {xPos = Random.Range(0.5f, 3.0f);} else {xPos = Random.Range(-3.0f, -0.5f);}
            // A fumble lands 0.5 to 3 units from the ball on each axis and sets the play manager's
            // fumble flag.
            if (Random.Range(0.0f,1.0f) > 0.5f) {zPos = Random.Range(0.5f, 3.0f);} else {zPos = Random.Range(-3.0f, -0.5f);}
            tipSpeed = Random.Range(4.0f, 6.5f);

            ballLandPos = new Vector3(ballPos.x + xPos, 0.1f, ballPos.z + zPos);
            ballLandTime = Vector3.Distance(ballLandPos, ballPos) / tipSpeed;

            playManagerScript.fumbledBall = true;
            defeatedReaction();
        }



        // Unparented first so the ball moves in world space and not with a hand it was attached
        // to.
        football.transform.parent = null;

        //calculate horizontal movement and speed
        float ftballDistZ = 0.0f;
        float ftballDistX = 0.0f;
        float ftballHeight = 0.0f;
        float ballSpeedX = 0.0f;
        float ballSpeedZ = 0.0f;
        float ballVertSpeed_grav = 0.0f;


        ftballDistZ = ballLandPos.z - ballPos.z;  //horizontal distance where traveling z dir only
        ftballDistX = ballLandPos.x - ballPos.x;

        ftballHeight = ballPos.y - ballLandPos.y;

        // Horizontal speed is simply distance over flight time, since nothing but gravity acts on
        // the path.
        ballSpeedX = ftballDistX / ballLandTime;
        ballSpeedZ = ftballDistZ / ballLandTime;

        // Solves landY = y + v*t - 9.81*t*t/2 for the starting vertical speed v, matching a 9.81
        // downward gravity. Example: ball at 1.5, landing at 0.1, t = 1 gives v = (-1.4 + 4.905) /
        // 1, about 3.5 upward.
        ballVertSpeed_grav = (-ftballHeight - (-9.81f * (ballLandTime * ballLandTime)/2.0f))/ballLandTime;   //gravity is already applied to ball as downward speed


        footballControl footballControlScript = football.GetComponent<footballControl>();
        footballControlScript.resetDrag();

        // The ball must be non-kinematic before its velocity is set, or the physics engine would
        // not move it.
        footballRbody.isKinematic = false;
        footballRbody.velocity = new Vector3(ballSpeedX, ballVertSpeed_grav, ballSpeedZ);
            
        // Raises the spin limit so the random torque can make the ball tumble visibly.
        footballRbody.maxAngularVelocity = 50.0f;
        footballRbody.AddRelativeTorque(new Vector3(Random.Range(-6.0f,6.0f), Random.Range(-6.0f,6.0f), Random.Range(-6.0f,6.0f)));
            
        footballRbody.velocity = new Vector3(ballSpeedX, ballVertSpeed_grav, ballSpeedZ);

        //mark which team touched the ball
        whoTouchedIt();

        //for bookkeeping only, lets code know where the ball is going
        playManagerScript.ballUpForGrabs(footballTransform.position, ballLandPos, ballLandTime, false, false, true, true);

        //no ko penalty
        playManagerScript.no_ko_penalty = true;

    }

    /// <summary>
    /// Records which team last touched the ball: teamA for the user team, teamB for the other.
    /// </summary>
    void whoTouchedIt() {
        if (isUserTeam) {
            playManagerScript.teamA_touched = true;
        } else {
            playManagerScript.teamB_touched = true;
        }
    }

    /// <summary>
    /// How long until the slowdown is picked again: 1.5 to 4 seconds for the user team, 0.25 to 1
    /// for the AI team.
    /// </summary>
    void getSlowDownInterval() {

        if (isUserTeam == true) {
            slowDownInterval = Random.Range(1.5f, 4.0f);
        } else {
            slowDownInterval = Random.Range(0.25f, 1.0f);
        }

    }

    /// <summary>
    /// Sets slowDownFactor by role. Throughout, 0.4 means keep running hard, about 1.1 is an
    /// ordinary pace and larger values mean hesitating. The result is then scaled by speedBoost at
    /// the end.
    /// </summary>
    public void getSlowDownFactor() {
        if (isOffense == true) {

            if (isReceiver == true) {
                               
                                // A receiver that cannot reach the ball hesitates 25% of the time.
                                // Both bounds of minSlowDown are 0.5, so only the upper end grows
                                // with skill: 0.8 at skill 0, 1.9 at skill 0.5 and 3.0 at skill 1.
                                if (Random.Range(0.0f, 1.0f) > 0.75f && canReachBall == false) {
                                    
                                    float minSlowDownMin = 0.5f;
                                    float minSlowDownMax = 0.5f;
                                    
                                    float maxSlowDownMin = 0.8f;
                                    float maxSlowDownMax = 3.0f;
                                    
                                    float minSlowDown = Mathf.Lerp(minSlowDownMin, minSlowDownMax, receiveSkill_pct);
                                    float maxSlowDown = Mathf.Lerp(maxSlowDownMin, maxSlowDownMax, receiveSkill_pct);
                                    
                                    
                                    
                                    slowDownFactor = Random.Range(minSlowDown, maxSlowDown);
                                    
                                } else {
                                    slowDownFactor = 0.4f;   //keep running for ball
                                }
                            } else if (isBlocker == true) {
                                if (isZonePosition == false) {    //man it up
                                    slowDownFactor = 0.4f;
                                } else {
                                    slowDownFactor = 1.1f;
                                }
                            } else if (playerIndex == 1) {
                                if (isUserTeam == false && isPassPlay == true && ballAway == false) {    //happens in run or illegal passes
                                    slowDownFactor = 1.1f;
                                } else if (isKeeper == true && isUserTeam == false) {
                                    slowDownFactor = 0.4f;
                                }
                            } else {     //all other offensive players
                                slowDownFactor = 1.1f;
                            }
                        } else {   //only when you're not tackling or going for a ball

                            // Defenders who are going to tackle or can reach the ball always run
                            // hard (the else branch below); the role choice only applies
                            // otherwise.
                            if (goTackle == false && canReachBall == false) {
                                
                                if (blitzing == true) {
                                    slowDownFactor = 0.4f;   //always go for it
                                } else if(isCorner == true) {

                                float minSlowMin = 1.0f;
                                float minSlowMax = 1.0f;
                                float maxSlowMin = 1.0f;
                                float maxSlowMax = 1.0f;

                                switch (levelOfDiff) {
                                case 0:
                                    minSlowMin = 1.0f;
                                    maxSlowMin = 0.6f;
                                    minSlowMax = 1.5f;
                                    maxSlowMax = 1.5f;
                                    break;
                                case 1:
                                    minSlowMin = 0.6f;
                                    maxSlowMin = 0.6f;
                                    minSlowMax = 1.2f;
                                    maxSlowMax = 0.8f;
                                    break;
                                case 2:
                                    minSlowMin = 0.5f;
                                    maxSlowMin = 0.5f;
                                    minSlowMax = 0.8f;
                                    maxSlowMax = 0.8f;
                                    break;
                                }

                                // Example: levelOfDiff 1 and passDefenseSkill_pct 0.5 give slowMin
                                // 0.6 and slowMax 1.0, so a corner moves at a random factor
                                // between 0.6 and 1.0.
                                float slowMin = Mathf.Lerp(minSlowMin, maxSlowMin, passDefenseSkill_pct);
                                float slowMax = Mathf.Lerp(minSlowMax, maxSlowMax, passDefenseSkill_pct);

                                    slowDownFactor = Random.Range(slowMin, slowMax);
                                    
                                } else if (isLineman == true) {
                                    slowDownFactor = 0.4f;
                                } else if (isSafety == true) {
                                    if (isZonePosition == false) {
                                        slowDownFactor = 0.4f;
                                    } else {
                                        slowDownFactor = 2.0f;  //stutter look for ball
                                    }
                                } else if (isMiddleLB == true) {   //conservative
                                    if (isZonePosition == false) {
                                        slowDownFactor = 0.4f;
                                    } else {
                                        slowDownFactor = 1.1f;
                                    }
                                } else {
                                    slowDownFactor = 1.1f;
                                }
                            } else {
                                slowDownFactor = 0.4f;   //keep running
                            }
                        }

        
        
        // Example: speedBoost 1.2 scales by 1.26, so the 0.4 of a full run becomes 0.504.
        slowDownFactor *= 1.05f * speedBoost;    //this speeds up everyone
    }

    public void setAvoidParams() {
        // Higher rushing skill makes avoid moves happen more often: 0.4 at skill 0, 0.25 at skill
        // 0.5, 0.1 at skill 1.
        avoidInterval = Mathf.Lerp(0.4f, 0.1f, rushingSkill_pct);
    }

    /// <summary>
    /// Sets speedBoost from role, difficulty and the skill that fits the role, and sends it to the
    /// animator. Roles are checked in order and the first match wins. If no role matches,
    /// speedBoost keeps its current value. A levelOfDiff outside 0 to 2 leaves both bounds at 1.0,
    /// so the boost is 1.0.
    /// </summary>
    public void setSpeedBoost() {

        float minSpeed = 1.0f;
        // A local that hides the maxSpeed field read in setJumpIndex; that field is not changed
        // here.
        float maxSpeed = 1.0f;

        if (isReceiver == true) {
            

            switch (levelOfDiff) {
            case 0:
                minSpeed = 1.0f;
                maxSpeed = 1.45f;
                break;
            case 1:
                minSpeed = 1.1f;
                maxSpeed = 1.55f;
                break;
            case 2:
                minSpeed = 1.2f;
                maxSpeed = 1.65f;
                break;
            }

            // Example: a receiver at levelOfDiff 1 with receiveSkill_pct 0.6 gets 1.1 + 0.45 * 0.6
            // = 1.37.
            speedBoost = Mathf.Lerp(minSpeed, maxSpeed, receiveSkill_pct);
        } else if (isRunningBack == true) {

            switch (levelOfDiff) {
            case 0:
                minSpeed = 0.95f;
                maxSpeed = 1.4f;
                break;
            case 1:
                minSpeed = 1.05f;
                maxSpeed = 1.5f;
                break;
            case 2:
                minSpeed = 1.15f;
                maxSpeed = 1.6f;
                break;
            }

            speedBoost = Mathf.Lerp(minSpeed, maxSpeed, rushingSkill_pct);
        } else if (isCorner == true || isSafety == true) {

            switch (levelOfDiff) {
            case 0:
                minSpeed = 1.0f;
                maxSpeed = 1.45f;
                break;
            case 1:
                minSpeed = 1.1f;
                maxSpeed = 1.55f;
                break;
            case 2:
                minSpeed = 1.2f;
                maxSpeed = 1.65f;
                break;
            }

            speedBoost = Mathf.Lerp(minSpeed, maxSpeed, passDefenseSkill_pct);
        } else if (isMiddleLB == true) {

            switch (levelOfDiff) {
            case 0:
                minSpeed = 1.0f;
                maxSpeed = 1.45f;
                break;
            case 1:
                minSpeed = 1.1f;
                maxSpeed = 1.55f;
                break;
            case 2:
                minSpeed = 1.2f;
                maxSpeed = 1.65f;
                break;
            }

            speedBoost = Mathf.Lerp(minSpeed, maxSpeed, tackleSkill_pct);
        } else if (isLineman == true) {

            switch (levelOfDiff) {
            case 0:
                minSpeed = 0.8f;
                maxSpeed = 1.3f;
                break;
            case 1:
                minSpeed = 0.9f;
                maxSpeed = 1.4f;
                break;
            case 2:
                minSpeed = 1.0f;
                maxSpeed = 1.5f;
                break;
            }

            speedBoost = Mathf.Lerp(minSpeed, maxSpeed, defLineSkill_pct);
        } else if (isBlocker == true) {

            switch (levelOfDiff) {
            case 0:
                minSpeed = 0.8f;
                maxSpeed = 1.3f;
                break;
            case 1:
                minSpeed = 0.9f;
                maxSpeed = 1.4f;
                break;
            case 2:
                minSpeed = 1.0f;
                maxSpeed = 1.5f;
                break;
            }

            speedBoost = Mathf.Lerp(minSpeed, maxSpeed, offLineSkill_pct);
        }

        // Player 1 on offense always ends up with a boost from passing skill, replacing whatever a
        // role branch above set.
        if (isOffense == true) {

            if (playerIndex == 1) {
                

                switch (levelOfDiff) {
                case 0:
                    minSpeed = 0.9f;
                    maxSpeed = 1.3f;
                    break;
                case 1:
                    minSpeed = 1.0f;
                    maxSpeed = 1.4f;
                    break;
                case 2:
                    minSpeed = 1.1f;
                    maxSpeed = 1.5f;
                    break;
                }

                speedBoost = Mathf.Lerp(minSpeed, maxSpeed, passiqSkill_pct);
            }
        }

        // The animator gets the same multiplier, so animation speed follows movement speed.
        anim.SetFloat (speedBoostParameter, speedBoost);
    }

    /// <summary>
    /// Kick version of setSpeedBoost: the kick type picks the role and skill. For any kickIndex
    /// other than 1 or 3, and for players that fit no branch, speedBoost keeps its current value.
    /// </summary>
    public void setSpeedBoost_kick() {

        float minSpeed = 1.0f;
        float maxSpeed = 1.0f;

        // For kickIndex 1, receivers use pass defense skill, while player 6, blockers and players
        // with playerDirection 5 use tackle skill; with kickIndex 3 every player uses pass defense
        // skill.
        if (kickIndex == 1) {
            if (isReceiver == true) {

                switch (levelOfDiff) {
                case 0:
                    minSpeed = 1.0f;
                    maxSpeed = 1.45f;
                    break;
                case 1:
                    minSpeed = 1.1f;
                    maxSpeed = 1.55f;
                    break;
                case 2:
                    minSpeed = 1.2f;
                    maxSpeed = 1.65f;
                    break;
                }

                speedBoost = Mathf.Lerp(minSpeed, maxSpeed, passDefenseSkill_pct);
            } else if (playerDirection == 5.0f || playerIndex == 6 || isBlocker == true) {  //playerDirection 5 is 'special covering'
                switch (levelOfDiff) {
                case 0:
                    minSpeed = 1.0f;
                    maxSpeed = 1.45f;
                    break;
                case 1:
                    minSpeed = 1.1f;
                    maxSpeed = 1.55f;
                    break;
                case 2:
                    minSpeed = 1.2f;
                    maxSpeed = 1.65f;
                    break;
                }

                speedBoost = Mathf.Lerp(minSpeed, maxSpeed, tackleSkill_pct);
            }
        } else if (kickIndex == 3) {
            switch (levelOfDiff) {
            case 0:
                minSpeed = 1.0f;
                maxSpeed = 1.45f;
                break;
            case 1:
                minSpeed = 1.1f;
                maxSpeed = 1.55f;
                break;
            case 2:
                minSpeed = 1.2f;
                maxSpeed = 1.65f;
                break;
            }

            speedBoost = Mathf.Lerp(minSpeed, maxSpeed, passDefenseSkill_pct);
        
        }

        anim.SetFloat (speedBoostParameter, speedBoost);
    }

    /// <summary>
    /// Pushes the animator into idle and raises checkIdle so later code knows an idle was
    /// requested.
    /// </summary>
    public void forceIdle() {
        anim.SetBool (forceIdleParameter, true);
        checkIdle = true;
    }

    public void resetAnimLayer(int layer) {
        anim.SetLayerWeight (layer, 0.0f);
    }
	
    /// <summary>
    /// Picks this player's blocking or rushing target, normally the nearest opponent (only those in
    /// front when allBlock is set). A skill roll can then choose to look past a target that is
    /// already knocked back. The result is stored in targetPlayer and targetPlayerTrans, which
    /// bounceOutNow reads.
    /// </summary>
    public void identifyThreat() {
        //picks the nearest opponent as my target.

        Vector3 thisPosition = transform.position;

        int closestIndex = 0;
        if (allBlock == true) {
            closestIndex = nearestOpponent(thisPosition, false, 0, true);
        } else {
            closestIndex = nearestOpponent(thisPosition, false, 0, false);
        }
        
        
        
        GameObject oppPlayer;
        if (isUserTeam == true) {
            // Position indices start at 1 while the players arrays start at 0, so opponent i is
            // element i-1.
            oppPlayer = playManagerScript.playersB[closestIndex-1];
        } else {
            oppPlayer = playManagerScript.playersA[closestIndex-1];
        }

        //-------------- caution: target selection here. --------------

        bool targetIgnore = false;   //always get the closest dude

        // Exactly one of the two rolls below runs, because their conditions are opposites. On pass
        // plays without allBlock, a player looks past the target with chance 1 - offLineSkill_pct;
        // for example skill 0.7 gives 30%.
        if (isPassPlay == true && allBlock == false) {   //offensive linemen will miss on this randomly, but will still react appropriately to rusher

            float whiffTh = Mathf.Lerp(0.0f, 1.0f, offLineSkill_pct);

            if (Random.Range(0.0f, 1.0f) > whiffTh) {
                targetIgnore = true;
            }
        }

        // On run plays or with allBlock the chance of looking past the target is rushingSkill_pct
        // itself.
        if (isPassPlay == false || allBlock == true) {  // only rushing position DL will get misses against oline for the qb.  Too complicated to handle away from the qb.

            float hitTh = Mathf.Lerp(0.0f, 1.0f, rushingSkill_pct);

            if (Random.Range(0.0f, 1.0f) < hitTh) {
                targetIgnore = true;
            }
        }

        if (targetIgnore == true) {
            playerControl pcScript_threat = oppPlayer.GetComponent<playerControl>();  

            // The target is only replaced when it is already knocked back; otherwise the nearest
            // opponent stays the target even after a successful roll.
            if (pcScript_threat.knockedBack == true) {     //ignore the dude
                
                if (isPassPlay == false || allBlock == true) {
                    // The new search leaves the knocked-back opponent out. If no other opponent
                    // qualifies it falls back to index 1.
                    closestIndex = nearestOpponent(thisPosition, true, closestIndex, true);
                } else {
                    closestIndex = nearestOpponent(thisPosition, true, closestIndex, false);
                }

                if (isUserTeam == true) {
                    oppPlayer = playManagerScript.playersB[closestIndex-1];
                } else {
                    oppPlayer = playManagerScript.playersA[closestIndex-1];
                }
            }
        }
        
        targetPlayer = oppPlayer;
        targetPlayerTrans = targetPlayer.transform;



        

    }

    /// <summary>
    /// Plays the stiff-arm to one side and, if this player carries the ball, moves it to the other
    /// hand with a fixed local pose: a left stiff-arm uses -1 and the right hand, a right one +1
    /// and the left hand. Nothing happens without the ball.
    /// </summary>
    void doStiffArm(bool left) {
        if (iHaveBall == true) {
            if (left == true) {
                anim.SetFloat (stiffDirParam, -1.0f);
                football.transform.parent = rightHandTransform;
                football.transform.localPosition = new Vector3(-0.062f, 0.02f, 0.127f);
                football.transform.localEulerAngles = new Vector3(24.1f, -109.0f, 62.3f);
            } else {
                anim.SetFloat (stiffDirParam, 1.0f);
                football.transform.parent = leftHandTransform;
                football.transform.localPosition = new Vector3(0.072f, 0.0077f, 0.107f);
                football.transform.localEulerAngles = new Vector3(-53.4f, -82.6f, 12.0f);
            }
        }
    }

    /// <summary>
    /// Sets dropBackThresh for players 7 to 11 as a fixed base times scaleDropBack; other indices
    /// keep their value. Example: player 7 with scale 1.5 gets 1.65.
    /// </summary>
    void setDropBackTime(float scaleDropBack) {
        //scalar is for qb skill level and for having no blockers.
        if (playerIndex == 7) {
            dropBackThresh = 1.1f * scaleDropBack;
        } else if (playerIndex == 8) {
            dropBackThresh = 0.75f * scaleDropBack;
        } else if (playerIndex == 9) {	//offensive tackle 1
            dropBackThresh = 0.6f * scaleDropBack;
        } else if (playerIndex == 10) {	//offensive guard
            dropBackThresh = 0.75f * scaleDropBack;
        } else if (playerIndex == 11) {	//offensive tackle 2
            dropBackThresh = 1.1f * scaleDropBack;
        }
    }

    /// <summary>
    /// Starts a move around the blocker in targetPlayerTrans, so identifyThreat must have set a
    /// target first. The offset gets larger with defensive line skill: Lerp(1, 4.5), for example
    /// 3.1 at skill 0.6.
    /// </summary>
    void bounceOutNow(bool playStart) {

        bounceOutTimer = 0.0f;    //go out at beginning and any time thereafter
        bounceOut = true;

        float bestOffset = Mathf.Lerp(1.0f, 4.5f, defLineSkill_pct);

        if (playStart == true) {

            bounceOutInterval = 1.2f;   //determines when to change bounceOut offset
        } else {
            bounceOutInterval = Random.Range(1.0f, 2.0f);   //determines when to change bounceOut offset
        }

        if (playStart == true) {
            // At the snap the player only steps away from its own x by up to 40% of bestOffset, on
            // the side away from the target (up to 1.24 at skill 0.6).
            if (transform.position.x < targetPlayerTrans.position.x) {
                bounceOutOffset = transform.position.x + Random.Range(-bestOffset * 0.4f, 0.0f);    //lets you out of the wall
            } else {
                bounceOutOffset = transform.position.x + Random.Range(0.0f, bestOffset * 0.4f);    //lets you out of the wall
            }
            
        } else {
            // Later the offset is placed past the target's x on this player's side, by 50 to 100%
            // of bestOffset (1.55 to 3.1 at skill 0.6).
            if (transform.position.x < targetPlayerTrans.position.x) {
                bounceOutOffset = targetPlayerTrans.position.x + Random.Range(-bestOffset, -bestOffset * 0.5f);
            } else {
                bounceOutOffset = targetPlayerTrans.position.x + Random.Range(bestOffset * 0.5f, bestOffset);
            }
        }
    }
    /// <summary>
    /// Marks this player as the one being thrown to and stores and returns its controller velocity
    /// at this moment, so the pass lead can be worked out from it.
    /// </summary>
    public Vector3 setRecVelocity() {
        routeVel = myCharControl.velocity;
        throwingTo = true;
        imTheRec = true;
        return routeVel;
    }
    
    public void setSpecialIdle(int idleIndex) {
        // Each idleIndex from 0 to 11 picks one value of the random animator float; any other
        // index leaves that float unchanged but still turns the special idle on below.
        if (idleIndex == 0) {
            anim.SetFloat (randomParameter, 4.0f);  //qb throw
        } else if (idleIndex == 1) {
            anim.SetFloat (randomParameter, 6.0f);   //safety
        } else if (idleIndex == 2) {
            anim.SetFloat (randomParameter, 6.5f);  //safety rev.
        } else if (idleIndex == 3) {
            anim.SetFloat (randomParameter, 7.0f);   //dt
        } else if (idleIndex == 4) {
            anim.SetFloat (randomParameter, 7.5f);   //dt_rev
        } else if (idleIndex == 5) {
            anim.SetFloat (randomParameter, 8.0f);   //lb
        } else if (idleIndex == 6) {
            anim.SetFloat (randomParameter, 8.5f);  //lb_rev
        } else if (idleIndex == 7) {
            anim.SetFloat (randomParameter, 9.0f);  //rb
        } else if (idleIndex == 8) {
            anim.SetFloat (randomParameter, 9.5f);  //rb_rev
        } else if (idleIndex == 9) {
            anim.SetFloat (randomParameter, 10.0f);  //wr
        } else if (idleIndex == 10) {
            anim.SetFloat (randomParameter, 10.5f);  //wr_rev
        } else if (idleIndex == 11) {
            anim.SetFloat (randomParameter, 11.0f);  //dl
        } 
        
        specialIdle = true;
        startSpecial = true;
        anim.SetBool(specialParameter, true);
    }
    
    /// <summary>
    /// Does nothing unless setSpecialIdle was called; otherwise it clears both special flags and
    /// the animator bool and then forces a normal idle.
    /// </summary>
    public void releaseSpecialIdle() {
        if (specialIdle == true) {
            specialIdle = false;
            startSpecial = false;
            anim.SetBool(specialParameter, false);
            forceIdle();
        }
    }

    /// <summary>
    /// Clears every tackle, block and knock flag, both the start-of-action flag and the ongoing
    /// one.
    /// </summary>
    void clearTackleAndBlock() {
        startAlmostTackled = false;
        almostTackle = false;

        startKnockdown = false;
        knockedDown = false;

        startKnockback = false;
        knockedBack = false;

        sentHit = false;

        startTackle = false;
        tackling = false;

        startBlock = false;
        blocking = false;

        hadContact = false;
        diveTackle = false;
    }

    /// <summary>
    /// Called by playManager on every player before forceIdle when a play is set up. It clears
    /// what the last play left behind: tackle and block state, the animator, a knocked-off
    /// helmet, the kick and pass states, the ball flags, the route and the roles that the setup
    /// only ever sets to true, so the setup that follows starts from a clean player.
    /// </summary>
    public void fullResetPlayer() {
        clearTackleAndBlock();
        goTackle = false;
        // Also resets the animator, and puts the helmet back on if it came off during the last
        // play.
        initializeAnimator();
        if (helmetOff == true) {
            putOnHelmet();
        }

        //kicks and passes
        passNormal = false;
        puntNormal = false;
        koNormal = false;
        fgNormal = false;
        longSnap = false;
        needSpiral = false;
        gotBallInfo = false;
        kickoffSignal = false;
        ballReleased = false;
        pitchNormal = false;
        pitching = false;

        //ball and carrier
        iHaveBall = false;
        ballAway = false;
        justCaught = false;
        imTheRec = false;
        imTheRusher = false;
        throwingTo = false;
        canReachBall = false;
        checkReachBall = false;
        needIKblend = false;
        getOpen = false;
        intercepted = false;
        preventReaction = false;
        pastLineSignal = false;
        steppedInBounds = false;
        cheerIndex = 0;
        // The forward-progress mark starts at -farendzoneZ for the user team and +farendzoneZ for
        // the other team, following the same z direction flip by isUserTeam used elsewhere in this
        // file.
        forwardProgressPos = isUserTeam ? -farendzoneZ : farendzoneZ;
        comboMult = 0;
        comboTimer = 0.0f;
        reactionIndex = 0;
        reacting = false;

        //moves
        startJump = false;
        jumping = false;
        startSpin = false;
        spinMove = false;
        startDiveRoll = false;
        diveRoll = false;
        avoidedTackle = false;
        stiffArm = false;
        stiffArmCooldown = false;
        bounceOut = false;

        //route and roles
        currentWaypoint = 0;
        useWaypoints = false;
        holdPosition = false;
        qbDropTimer = 0.0f;
        got_qb_avoids = false;
        requireFinal_wp = false;
        needHandoff = false;
        needHandoffIK = false;
        handoffToMe = false;
        handedOff = false;
        isRunningBack = false;
        isBlocker = false;
        allBlock = false;
        dropBack = false;
        useSpecial = false;
        isZonePosition = false;
        isKickoff = false;
        isKickReturn = false;
        canMoveLine = false;
        manToMan = false;
        blitzing = false;
        zone = false;
        isCorner = false;
        isLineman = false;
        isSafety = false;
        isMiddleLB = false;
        cover_qb = false;
        cover_rb = false;
    } // end of fullResetPlayer

    /// <summary>
    /// Decides whether this player has to play a get-up. Knockdown and tackle states always need
    /// one, as does a head below 0.75 while still moving faster than 0.5. Knockback and block
    /// states, which are checked later, return false like the default, so a player that is both
    /// knocked down and blocking still gets up.
    /// </summary>
    bool needGetUp() {
        bool getUp = false;
        float vel = myCharControl.velocity.magnitude;

        if (startKnockdown == true) {
            getUp = true;
        } else if (knockedDown == true) {
            getUp = true;
        } else if (startTackle == true) {
            getUp = true;
        } else if (tackling == true) {
            getUp = true;
        } else if (headTransform.position.y < 0.75f && vel > 0.5f) {   //to smooth out the getup animation
            getUp = true;
        } else if (startKnockback == true) {
            getUp = false;
        } else if (knockedBack == true) {
            getUp = false;
        } else if (startBlock == true) {
            getUp = false;
        } else if (blocking == true) {
            getUp = false;
        }


        return getUp;
    }

    /// <summary>
    /// Sets the weight of animator layers 1 to 3 to zero, leaving only the base layer 0 in effect.
    /// </summary>
    void zeroBlendWeights() {
        anim.SetLayerWeight (1, 0.0f);
        anim.SetLayerWeight (2, 0.0f);
        anim.SetLayerWeight (3, 0.0f);
    }
	
}
