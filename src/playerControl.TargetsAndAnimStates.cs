/*
 * Computes where an AI-driven football player should head, and tracks the base animator layer's
 * transitions to set or clear the player's action state. calcTargetPosition writes targetPosition
 * by branching on side and role. Along the way it can switch this player's mode flags, such as
 * zone to manToMan or anything to goTackle, so later calls take a different branch. The
 * check…Began and check…Ended methods read transition 0 of the animator on each call and compare
 * its name hash. A match clears the trigger bool, sets or clears a state flag, may play a sound
 * and, for avoided tackles, awards points. The remaining helpers give a 0–360 facing angle, reset
 * the animator parameters and project the ball's flight to a catch point.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public partial class playerControl : MonoBehaviour {
    /// <summary>
    /// Branch order is defense versus offense, then pursuit, man, line, safety and
    /// linebacker/corner modes, then blocker, ball carrier and the other offense roles. Man and
    /// zone branches finish with checkOutsideRun, so a run drifting wide can turn any coverer into
    /// a pursuer on the same frame.
    /// </summary>
    private void calcTargetPosition() {
        if (!isOffense) {
            if (!goTackle) {
                if (manToMan) {
                    // Before a throw or handoff, the slowdown timer rerolls slowDownFactor and its
                    // interval each time it expires and flags a new coverage offset. Afterwards
                    // the factor is held at 0.4.
                    if (!ballAway && !handedOff) {
						slowDownTimer += Time.deltaTime;
						if (slowDownTimer > slowDownInterval) {
							getSlowDownFactor ();
							getSlowDownInterval ();
							getNewCoverage = true;
							slowDownTimer = 0.0f;
						}
                    } else {
						slowDownFactor = 0.4f;
                    }

					// The offset is only recomputed when flagged, so between rerolls the defender
					// keeps a fixed lead or trail relative to the receiver.
					if (getNewCoverage) {
						coverageOffset = calcMan2ManOffet ();
						getNewCoverage = false;
					}

                    targetPosition = targetPlayerTrans.position + coverageOffset;

					checkOutsideRun ();
                } else {
                    if (isLineman) {
                        // While bounceOut is set, the lineman heads for the fixed x
                        // bounceOutOffset, level in z with its target. The mode ends once the
                        // target is more than 1 unit past the lineman in +z for the non-user team,
                        // or in −z for the user team.
                        if (bounceOut) {
                            targetPosition = new Vector3(bounceOutOffset, 0f, targetPlayerTrans.position.z);

                            if (!isUserTeam) {
                                if (targetPlayerTrans.position.z > transform.position.z + 1f) {
                                    bounceOut = false;
                                }
                            }

                            if (isUserTeam) {
                                if (targetPlayerTrans.position.z < transform.position.z - 1f) {
                                    bounceOut = false;
                                }
                            }
                        } else {
                            targetPosition = targetPlayerTrans.position;
                        }

                    } else {
                        if (isSafety) {
                            if (zone) {

                                // The cover timer stops once the ball is away, so after the throw
                                // the last computed zone target is kept.
                                if (!ballAway) {
                                    coverTimer += Time.deltaTime;
                                }

                                if (coverTimer >= coverInterval) {
                                    targetPosition = calcZoneThreatsPos();

                                    // Each zone update rerolls the next interval, giving 0.3–0.6 s
                                    // on pass plays and a quicker 0.1–0.3 s on runs or after a
                                    // handoff.
                                    coverInterval = UnityEngine.Random.Range(0.3f, 0.6f);

                                    if (!isPassPlay || handedOff) {
                                        coverInterval = UnityEngine.Random.Range(0.1f, 0.3f);
                                    }

                                    coverTimer = 0f;
									getSlowDownFactor ();
                                }

								// A safety gives up the zone for man coverage once its target goes
								// deeper than the zone's last waypoint by 0.3 zoneSize. For
								// example, with the waypoint at z 20 and zoneSize 10, a non-user
								// target past z 23 flips the mode.
								if (targetPlayerTrans != null) {
									if (!isUserTeam) {
										if (targetPlayerTrans.position.z > waypoints [(numWaypoints - 1)].position.z + 0.3f * zoneSize) {
											zone = false;
											manToMan = true;
											getSlowDownFactor();
											getSlowDownInterval();
											getNewCoverage = true;
											slowDownTimer = 0.0f;
										}
									} else {
										if (targetPlayerTrans.position.z < waypoints [(numWaypoints - 1)].position.z - 0.3f * zoneSize) {
											zone = false;
											manToMan = true;
											getSlowDownFactor();
											getSlowDownInterval();
											getNewCoverage = true;
											slowDownTimer = 0.0f;
										}
									}
								}

                                checkOutsideRun();
                            }
                        } else {
                            if (isMiddleLB ||isCorner) {
                                if (zone) {

                                    // This timer stops only when both handedOff and ballAway are
                                    // set.
                                    if (!handedOff || !ballAway) {
                                        coverTimer += Time.deltaTime;
                                    }

                                    if (coverTimer >= coverInterval) {
                                        targetPosition = calcZoneThreatsPos();

                                        // Linebackers and corners reroll their zone interval
                                        // between 0.2 and 0.6 s, or between 0.1 and 0.5 s on runs
                                        // and after a handoff.
                                        coverInterval = UnityEngine.Random.Range(0.2f , 0.6f);
                                        if (!isPassPlay || handedOff) {
                                            coverInterval = UnityEngine.Random.Range(0.1f, 0.5f);
                                        }

                                        coverTimer = 0f;

                                        getSlowDownFactor();

                                        // The user-team defender reads positionsB and the other
                                        // side reads positionsA, the same arrays
                                        // calcZoneThreatsPos scans. Index 1 is used as qbPos.
                                        Vector3 qbPos = Vector3.zero;
                                        if (isUserTeam) {
                                            qbPos = playManagerScript.positionsB[1];
                                        } else {
                                            qbPos = playManagerScript.positionsA[1];
                                        }

										// distQB is the signed z gap between the scrimmage line
										// and qbPos, mirrored for the user team.
										float distQB = 0f;
										if (!isUserTeam) {
											distQB = scrimmageLine.position.z - qbPos.z;
										} else {
											distQB = qbPos.z - scrimmageLine.position.z;
										}
										// With cover_qb set, the zone target is pulled toward a
										// point 2 to the side of qbPos and 3 along z. The x pull
										// fades with t = clamp(distQB/20, cov_qb_weight, 1). For
										// example, distQB 5 with weight 0.2 gives t 0.25, so x
										// lies three quarters of the way toward the QB side point.
										if (cover_qb) {
											// qb protection
											float X = targetPosition.x;
											float Z = targetPosition.z;
											float x = 2f;
                                            float z = 3.0f;
											// The side offset is +2, switching to −2 only when
											// qbPos.x is below −2.
											if (qbPos.x < -x) {
												x = -x;
											}
											if (isUserTeam) {
												z = -z;
											}
											X = Mathf.Lerp(qbPos.x + x, targetPosition.x, Mathf.Clamp(distQB / 20f, cov_qb_weight, 1f));
											// z reaches the full zone target at a QB depth of 6, x
											// only at 20. A QB 6 or more behind the line leaves z
											// entirely at the zone value.
											Z = Mathf.Lerp(qbPos.z + z, targetPosition.z, Mathf.Clamp(distQB / 6f , cov_qb_weight, 1f));
											targetPosition = new Vector3(X, targetPosition.y, Z);
										}

                                        // check if we should tackle the ball carrier instead of covering zone
                                        float xDiff = Mathf.Abs(qbPos.x - initBall_xPos);
                                        float distFromQB = Vector3.Distance(qbPos, transform.position);
                                        // Both thresholds are drawn fresh on each cover update. A
                                        // qbPos more than 3–5 units sideways from the initial ball
                                        // x, with this defender within 7–12 of it, sends the
                                        // defender after whoever holds the ball.
                                        if (xDiff > UnityEngine.Random.Range(3f, 5f) && distFromQB < UnityEngine.Random.Range(7f, 12f)) {
                                            targetPlayer = playManagerScript.hasBall;
                                            targetPlayerTrans = targetPlayer.transform;
                                            goTackle = true;
                                            runThreshold = 0.3f;
                                            slowDownFactor = 0.4f;
                                        }
                                    }

                                    checkOutsideRun();
                                } else {
                                    // A linebacker or corner out of zone simply runs at its
                                    // target.
                                    targetPosition = targetPlayerTrans.position;
                                }
                            }
                        }
                    }
                }
            } else {
                // In pursuit the target keeps the carrier's x and leads it in z by the lateral
                // gap, capped at 30. For the user team the lead is in −z and for the other team in
                // +z. The result stays 0.3 short of that side's end zone. For example, a non-user
                // defender 4 units to the side of a carrier at z 10 aims at z 14.
                float sideDist = Mathf.Abs(transform.position.x - targetPlayerTrans.position.x);

                float maxSideDist = 30f;
                float minThresh = 0f;
                if (sideDist < minThresh) {
                    sideDist = Mathf.Lerp(0f, minThresh, sideDist / minThresh);
                }
                if (isUserTeam) {
  
                    targetPosition = new Vector3(targetPlayerTrans.position.x, 0f, Mathf.Clamp(targetPlayerTrans.position.z + Mathf.Clamp(-sideDist, -maxSideDist, 0f), -endZoneZ + 0.3f, 1000f));

                } else {
  
                    targetPosition = new Vector3(targetPlayerTrans.position.x, 0f, Mathf.Clamp(targetPlayerTrans.position.z + Mathf.Clamp(sideDist, 0f, maxSideDist), -1000f, endZoneZ - 0.3f));
                }
            }
        } else {
            if (!allBlock && !iHaveBall) {
                if (isBlocker) {
                    // Pass blocking aims 0.2 short of the target player along the line from
                    // shieldTransform to that player.
                    if (isPassPlay && !ballAway) {
                        float offset = 0.2f;

                        Vector3 shieldToTarget = Vector3.Normalize(targetPlayerTrans.position - shieldTransform.position);

                        targetPosition = targetPlayerTrans.position - offset * shieldToTarget;

                        // A blocker in zone position keeps its own z and mirrors the target's x.
                        // Once the target comes within 1 unit in z on its approach side, zone
                        // position is dropped and slowdown is rerolled, and from the next call the
                        // normal pass-block target applies.
                        if (isZonePosition) {
                            float targetZ = targetPlayerTrans.position.z;
                            float zonePos = transform.position.z;
                            if (isUserTeam) {
                                if (targetZ < zonePos + 1f) {
                                    isZonePosition = false;
                                    getSlowDownFactor();
                                }
                            } else {
                                if (targetZ > zonePos - 1f) {
                                    isZonePosition = false;
                                    getSlowDownFactor();
                                }
                            }
                            targetPosition.x = targetPlayerTrans.position.x;
 
                            if (isUserTeam) {
                                targetPosition.z = transform.position.z;
                            } else {
                                targetPosition.z = transform.position.z;
                            }
                        }

                    } else {
                        if (!isPassPlay) {
                            // To open run gaps the blocker drives 10 units from the shield
                            // straight through its own position, away from the shield.
                            if (createRunGaps) {

                                Vector3 shieldToMe = Vector3.Normalize(transform.position - shieldTransform.position);

                                float charge = 10f;

                                targetPosition = shieldTransform.position + charge * shieldToMe;
                            } else {
                                float offset = 0.2f;

                                Vector3 shieldToTarget = Vector3.Normalize(targetPlayerTrans.position - shieldTransform.position);

                                targetPosition = targetPlayerTrans.position - offset * shieldToTarget;
                            }
                        }
                    }
                } else {
                    if (handoffToMe) {
                        targetPosition = targetPlayerTrans.position;
                    } else {
						// After a handoff, player index 1 retreats to x 0, 5 units off the
						// scrimmage line. That point is −5 in z for the user team and +5
						// otherwise.
						if (playerIndex == 1) {
							if (handedOff) {
                                float ret = 5f;
                                if (!isUserTeam) {
                                    ret = -ret;
                                }
								targetPosition = new Vector3 (0f, 0f, scrimmageLine.position.z - ret);
							}
						}
                    }
                }
            } else {
                if (iHaveBall) {
					// The pocket logic runs only for player index 1 holding the ball on a pass
					// play before a throw and before pastLineSignal. It also needs got_qb_avoids.
					if (playerIndex == 1 && isPassPlay && !ballAway && !pastLineSignal) {
						if (got_qb_avoids) {
                            float qbMove = 3.5f;
                            // The passer steps 3.5 units directly away from the midpoint of the
                            // two avoid transforms.
                            Vector3 middlePoint = 0.5f * (qb_avoid1.position + qb_avoid2.position);
                            Vector3 qbDir = Vector3.Normalize(middlePoint - transform.position);

							qbDir = -qbDir;

							targetPosition = transform.position + qbMove * qbDir;

							// prevent going too far from LOS
							float limitBackZ = scrimmageLine.position.z + backstop;
							float backeness = Mathf.Clamp(1f - (limitBackZ - transform.position.z) / backstop, 0f, 1f);

							float dampenBack = Mathf.Lerp(0.9f, 1.5f, backeness);
							backeness *= dampenBack;

							if (targetPosition.x < initBall_xPos) {
								backeness *= -1f;
							}
							targetPosition = new Vector3(targetPosition.x + backeness, targetPosition.y, Mathf.Clamp(targetPosition.z, -100f, limitBackZ));

							// going to the sideline
							float sideDist = Mathf.Abs(transform.position.x - initBall_xPos);
							float sideness = Mathf.Clamp(sideDist / outside, 0f, 1f);
                            float sidedness = 3f;
							sideness *= sidedness;
							targetPosition = new Vector3(Mathf.Clamp(targetPosition.x, -sidelineX + 0.5f, sidelineX - 0.5f), targetPosition.y, targetPosition.z - sideness);
						}
					} else {
						// Without avoidMe the carrier aims 10 units ahead in +z with no side move.
						float avoid_forwardMove = 10f;
						float avoid_sideMove = 0f;
                        float pctFactor = rushingSkill_pct;
						float sidenessMove = 6.5f;
		
						if (avoidMe != null) {
							// get the relative angle of facing release player
							float relAngle = Vector3.Angle (transform.forward, avoidMe.position - transform.position);

							// sidedness is 1 when avoidMe is straight ahead and 0 at 90°, plus
							// 0.4·rushingSkill_pct, clamped to 0–1. Its sign is flipped when
							// avoidMe lies toward +x, so the side move heads away from avoidMe.
							float sidedness = ((90f - relAngle) / 90f);

                            sidedness += pctFactor * 0.4f;
                            sidedness = Mathf.Clamp(sidedness, 0f, 1f);

							if (avoidMe.position.x > transform.position.x) {
								sidedness = -sidedness;
							}

							avoid_sideMove = sidenessMove * sidedness;
							// The forward move is −6.5·(1 − sidedness), but never more than −2.
							// For example, avoidMe dead ahead gives a side move of 6.5 and a
							// forward move of −2, while avoidMe at 90° with zero skill gives no
							// side move and −6.5.
							avoid_forwardMove = Mathf.Clamp(-sidenessMove * (1f - sidedness), -1000f, -2f);
						} 

						targetPosition = new Vector3 (Mathf.Clamp(transform.position.x + avoid_sideMove, -sidelineX + 0.25f, sidelineX - 0.25f), 0f, transform.position.z + avoid_forwardMove);
					}
                } else {
                    // This branch handles the allBlock case without the ball, where every such
                    // player blocks the same way, 0.2 short of its target.
                    float offset = 0.2f;

					Vector3 shieldToTarget = Vector3.Normalize (targetPlayerTrans.position - shieldTransform.position);

                    targetPosition = targetPlayerTrans.position - offset * shieldToTarget;
                }
            }
        }
    }

	/// <summary>
	/// After a handoff, a runner whose x strays more than runnerXthresh from the initial ball x
	/// pulls this defender out of zone, man and blitz into pursuit of the runner.
	/// </summary>
	private void checkOutsideRun() {
		if (handedOff) {
			if (runnerTransform != null) {

				if (Mathf.Abs (runnerTransform.position.x - initBall_xPos) > runnerXthresh) {
					zone = false;			
					manToMan = false;
					blitzing = false;

					targetPlayer = runner;
					targetPlayerTrans = runnerTransform;
					runThreshold = 0.3f;
					slowDownFactor = 0.4f;

					goTackle = true;
				}
			}
		}
	}

    /// <summary>
    /// The offset lies along the line from ball to receiver. Negative lengths put the defender on
    /// the ball's side of the receiver and positive ones beyond it. The length is drawn between
    /// lerp(easy…, skill) and lerp(hard…, skill). For example, level 0, user team, skill 0.5 gives
    /// −1.25 to 3.25. A levelOfDiff outside 0–2 leaves every bound 0, so the offset is zero. The
    /// method also stores coverageOffset itself.
    /// </summary>
    private Vector3 calcMan2ManOffet() {
        float offsetLength = 0f;

        Vector3 ballToTarget = Vector3.Normalize(targetPlayerTrans.position - footballTransform.position);

        float lengthMin = 0f;
        float lengthMax = 0f;

        float easyMin = 0f;
        float easyMax = 0f;
        float hardMin = 0f;
        float hardMax = 0f;
        switch (levelOfDiff) {
            case 0:
                if (isUserTeam) {
                    easyMin = -1.5f;
                    easyMax = -1f;

                    hardMin = 3.5f;
                    hardMax = 3f;
                } else {
                    easyMin = -1f;
                    easyMax = 0.5f;

                    hardMin = 0.6f;
                    hardMax = 3f;
                }
                break;
            case 1:
                if (isUserTeam) {
                    easyMin = -0.5f;
                    easyMax = 0f;

                    hardMin = 4.5f;
                    hardMax = 3.5f;
                } else {
                    easyMin = -1f;
                    easyMax = 0.75f;

                    hardMin = 0.85f;
                    hardMax = 3f;
                }
                break;
            case 2:
                if (isUserTeam) {
                    easyMin = 0f;
                    easyMax = 0f;

                    hardMin = 5f;
                    hardMax = 2.5f;
                } else {
                    easyMin = -1f;
                    easyMax = 1f;

                    hardMin = 1.1f;
                    hardMax = 2.5f;
                }
                break;
            }
        
        lengthMin = Mathf.Lerp(easyMin, easyMax, passDefenseSkill_pct);
        lengthMax = Mathf.Lerp(hardMin, hardMax, passDefenseSkill_pct);

        offsetLength = UnityEngine.Random.Range(lengthMin, lengthMax);

        coverageOffset = ballToTarget * offsetLength;

        return coverageOffset;
    }

    private Vector3 calcZoneThreatsPos() {
        // The zone anchor is the last waypoint, and it always counts as one sample, so the average
        // never divides by zero.
        Vector3 zoneAnchor = waypoints[(numWaypoints - 1)].position;

        Vector3 posSum = zoneAnchor;

        int numPosCounted = 1;

        float deepestZ = 0f;

		float targetZ = 0f;
		if (targetPlayerTrans != null) {
			targetZ = targetPlayerTrans.position.z;
		}

		// Slots 1 to 6 of the side's positions array are scanned, and slot i maps to players[i −
		// 1].
		for (int i = 1; i < 7; i++) {
			Vector3 thisPos = Vector3.zero;
			if (isUserTeam) {
				thisPos = playManagerScript.positionsB [i];
			} else {
				thisPos = playManagerScript.positionsA [i];
			}
			// A position within half a zoneSize of the anchor joins the average.
			if (Vector3.Distance (zoneAnchor, thisPos) < 0.5f * zoneSize) {
				numPosCounted++;
				posSum += thisPos;

				// A safety also retargets to the deepest in-zone player lying deeper than its
				// current target. deepestZ starts at 0, so only positions past z 0 in that team's
				// direction qualify.
				if (isSafety) {
					if (!isUserTeam) {
						if (thisPos.z > deepestZ) {
							deepestZ = thisPos.z;

							if (deepestZ > targetZ) {
								targetPlayerIndex = i;
								targetPlayer = playManagerScript.playersA[(targetPlayerIndex - 1)];
								targetPlayerTrans = targetPlayer.transform;
							}
						}
					} else {
						if (thisPos.z < deepestZ) {
							deepestZ = thisPos.z;

							if (deepestZ < targetZ) {
								targetPlayerIndex = i;
								targetPlayer = playManagerScript.playersB[(targetPlayerIndex - 1)];
								targetPlayerTrans = targetPlayer.transform;
							}
						}
					}
				}

			} else {
				// After a handoff the ball carrier's slot is averaged in even when it lies outside
				// the zone, drawing the zone target toward the run.
				if (handedOff) {
					playerControl pp = playManagerScript.hasBall.GetComponent<playerControl>();

					if (i == pp.playerIndex) {
						numPosCounted++;
						posSum += thisPos;
					}
				}
			}
		}
		
        posSum /= numPosCounted;

        Vector3 extraOff = Vector3.zero;

        // Safeties shift the averaged point deeper by a random buffer between lerp(0, 5, skill)
        // and lerp(5, 15, skill), negated for the user team. For example, skill 0.5 gives 2.5 to
        // 10 units.
        if (isSafety ) {
            float nearMin = 0f;
            float nearMax = 5f;
            float farMin = 5f;
            float farMax = 15f;
            if (isUserTeam) {
                nearMin = -nearMin;
                nearMax = -nearMax;
                farMin = -farMin;
                farMax = -farMax;
            }

            float nearDepth = Mathf.Lerp(nearMin, nearMax, passDefenseSkill_pct);
            float farDepth = Mathf.Lerp(farMin, farMax, passDefenseSkill_pct);

            zoneZbuffer = UnityEngine.Random.Range(nearDepth, farDepth);
            extraOff = new Vector3(0f, 0f, zoneZbuffer);
        }
        
        posSum += extraOff;

        return posSum;
    }

	/// <summary>
	/// Starts an AI stiff arm, resets its use timer and picks the arm from whichever side marker
	/// avoidMe is nearer. When avoidMe is closer to rSide, doStiffArm gets false.
	/// </summary>
	private void stiffArm_ai() {
		stiffArm = true;
		stiffArmTimer = 0f;

		ai_useStiffArm = false;
		ai_useStiffTimer = 0f;

		float distRight = Vector3.Distance (avoidMe.position, rSide.position);
		float distLeft = Vector3.Distance (avoidMe.position, lSide.position);

		if (distLeft > distRight) {
			doStiffArm (false);
		} else {
			doStiffArm (true);
		}

		// Animator layer 2 is turned off once the stiff arm starts.
		anim.SetLayerWeight (2, 0f);
	}

    /// <summary>
    /// Chooses the AI spin direction from which side marker avoidMe is nearer. Within 3 units of a
    /// sideline the choice is forced away from that sideline. randomParameter 1 selects the left
    /// spin and 0 the right.
    /// </summary>
    private void spinMove_ai() {
        bool isNearLeftSide = false;
        bool isNearRightSide = false;
        bool onLeft = false;
        float xPos = transform.position.x;
        if (xPos < 0f) {
            if (xPos + sidelineX < 3f) {
                isNearLeftSide = true;
            }
        } else {
            if (sidelineX - xPos < 3f) {
                isNearRightSide = true;
            }
        }

        spinMove = true;

        float distRight = Vector3.Distance(avoidMe.position, rSide.position);
        float distLeft = Vector3.Distance(avoidMe.position, lSide.position);

        if (distLeft < distRight) {
            onLeft = true;
        }

        if (isNearLeftSide) {
            onLeft = false;
        } else if (isNearRightSide) {
            onLeft = true;
        }

        // The facing value is 0.8 of the twist between hips and body, held to 13–66°. For example,
        // a 40° twist gives 32.
        float givenRot = Mathf.Clamp((0.8f * Vector3.Angle(hipsTransform.forward, transform.forward)), 13f, 66f);

        if (onLeft) {
            anim.SetFloat(randomParameter, 1f);
            anim.SetFloat(facingParameter, givenRot);
            anim.SetBool(spinParameter, true);
            startSpin = true;
        } else {
            anim.SetFloat(randomParameter, 0f);
            anim.SetFloat(facingParameter, givenRot);
            anim.SetBool(spinParameter, true);
            startSpin = true;
        }

    }

    /// <summary>
    /// Starts an AI dive roll. Within 2 units of z = −endZoneZ the facing is 0, otherwise it is the
    /// hips twist capped at 85°.
    /// </summary>
    private void diveRoll_ai() {
        diveRoll = true;
        float givenRot = 0f;
        float deltaZ = Mathf.Abs(-endZoneZ - transform.position.z);
        if (deltaZ > 2f) {
            givenRot = Mathf.Clamp(Vector3.Angle(hipsTransform.forward, transform.forward), 0f, 85f);
        }
        anim.SetFloat(facingParameter, givenRot);
        anim.SetBool(diveRollParam, true);
        startDiveRoll = true;
    }

    /// <summary>
    /// Each check method polls only the base layer's current transition, so it has to be called
    /// every frame while its state is pending or the short transition can be missed. The matching
    /// Began clears the trigger bool so the animator does not refire.
    /// </summary>
    private void checkTackleBegan() {
        baseLayerCurrentTransition = anim.GetAnimatorTransitionInfo(0);

        if (baseLayerCurrentTransition.nameHash == tackleTransition || baseLayerCurrentTransition.nameHash == spinOutTransition) {
            anim.SetBool(tackleParameter, false);
            anim.SetFloat(tackleBlend, tackBlend);
            startTackle = false;
            tackling = true;

            // Tackle sounds play only during playPhase 1, split evenly between grunt and hitSound.
            if (playPhase == 1) {
                if (UnityEngine.Random.Range(0f, 1f) > 0.5f) {
                    myFSM.Fsm.Event(grunt);
                } else {
                    myFSM.Fsm.Event(hitSound);
                }
            }

        }
    }

    private void checkTackleEnded() {
        // A pending almost-tackle is resolved on every call, before any transition match, by
        // setting the tackle blend to 0.6.
        if (almostTackle) {
            tackBlend = 0.6f;
            anim.SetFloat(tackleBlend, tackBlend);
            almostTackle = false;
            diveTackle = false;
        }

        baseLayerCurrentTransition = anim.GetAnimatorTransitionInfo(0);
        if (baseLayerCurrentTransition.nameHash == tackleExitTransition || baseLayerCurrentTransition.nameHash == tackleExitTransition2) {
            anim.SetFloat(facingParameter, getFacingDir(Vector3.zero, Vector3.zero, false));
            clearTackleAndBlock();
        }
    }

    private void checkKnockDownBegan() {
        baseLayerCurrentTransition = anim.GetAnimatorTransitionInfo(0);

        if (baseLayerCurrentTransition.nameHash == knockedDownTransition) {
            anim.SetBool(knockedDownParameter, false);
            knockedDown = true;

            if (UnityEngine.Random.Range(0f, 1f) > 0.5f) {
                myFSM.Fsm.Event(grunt);
            } else {
                myFSM.Fsm.Event(hitSound);
            }
        }

    }

    private void checkKnockDownEnded() {
        baseLayerCurrentTransition = anim.GetAnimatorTransitionInfo(0);
        if (baseLayerCurrentTransition.nameHash == knockedDownEndTransition || baseLayerCurrentTransition.nameHash == knockedDownEndTransition2) {
            float facing = getFacingDir(Vector3.zero, Vector3.zero, false);
            // When the tackled blend exceeds 0.5, the get-up facing is turned 180° and wrapped
            // into range. For example, 300 becomes 120.
            if (anim.GetFloat(tackledBlend) > 0.5f) {
                facing += 180f;
                if (facing > 360f) {
                    facing -= 360f;
                }
            }
            anim.SetFloat(facingParameter, facing);
            clearTackleAndBlock();
            almostTackle = false;
        }
    }

    private void checkAlmostTackledBegan() {
        baseLayerCurrentTransition = anim.GetAnimatorTransitionInfo(0);

        if (baseLayerCurrentTransition.nameHash == almostTackledTransition) {
            anim.SetBool(almostParam, false);
            almostTackle = true;

            if (UnityEngine.Random.Range(0f, 1f) > 0.5f) {
                myFSM.Fsm.Event(grunt);
            } else {
                myFSM.Fsm.Event(hitSound);
            }
        }

        // released_param is cleared on every call, matched or not.
        anim.SetBool(released_param, false);
    }

    private void checkAlmostTackledEnded() {
        baseLayerCurrentTransition = anim.GetAnimatorTransitionInfo(0);

        if (baseLayerCurrentTransition.nameHash == almostTackledEndTransition1 || baseLayerCurrentTransition.nameHash == almostTackledEndTransition2 || baseLayerCurrentTransition.nameHash == almostTackledEndTransition3) {
            clearTackleAndBlock();
        }
    }

    private void checkKnockBackBegan() {
        baseLayerCurrentTransition = anim.GetAnimatorTransitionInfo(0);

        if (baseLayerCurrentTransition.nameHash == knockedBackTransition) {
            anim.SetBool(knockedBackParameter, false);

            // Line skill maps to an integer 0–10. For example, 0.64 becomes 6. Both sides write it
            // to defLineParam.
            int getLineLv = 0;
            if (isOffense) {
                getLineLv = Mathf.RoundToInt(Mathf.Clamp(offLineSkill_pct * 10f, 0f, 10f));
                anim.SetInteger(defLineParam, getLineLv);
            } else {
                getLineLv = Mathf.RoundToInt(Mathf.Clamp(defLineSkill_pct * 10f, 0f, 10f));
                anim.SetInteger(defLineParam, getLineLv);
            }

            knockedBack = true;

            // Knock-back sounds play only above an intensity of 35.
            if (anim.GetFloat(intensityParam) > 35f) {
                if (UnityEngine.Random.Range(0f, 1f) > 0.5f) {
                    myFSM.Fsm.Event(grunt);
                } else {
                    myFSM.Fsm.Event(hitSound);
                }
            }
        } 

        anim.SetBool(released_param, false);
    }

    private void checkKnockBackEnded() {
        baseLayerCurrentTransition = anim.GetAnimatorTransitionInfo(0);
        if (baseLayerCurrentTransition.nameHash == knockedBackEndTransition) {
            clearTackleAndBlock();
        }
    }

    private void checkSpinMoveBegan() {
        baseLayerCurrentTransition = anim.GetAnimatorTransitionInfo(0);

        if (baseLayerCurrentTransition.nameHash == spinMoveTransition || baseLayerCurrentTransition.nameHash == spinMoveTransition2 || baseLayerCurrentTransition.nameHash == spinMoveTransition3 || baseLayerCurrentTransition.nameHash == spinMoveTransition4 || baseLayerCurrentTransition.nameHash == spinMoveTransition5 || baseLayerCurrentTransition.nameHash == spinMoveTransition6) {
            anim.SetBool(spinParameter, false);
            startSpin = false;
            if (isUserTeam) {
                enableSpin_pts = true;
            }
        }

    }

    private void checkSpinMoveEnded() {
        baseLayerCurrentTransition = anim.GetAnimatorTransitionInfo(0);

        if (baseLayerCurrentTransition.nameHash == spinEndTransition || baseLayerCurrentTransition.nameHash == spinEndTransition2 || baseLayerCurrentTransition.nameHash == spinEndTransition3 || baseLayerCurrentTransition.nameHash == spinEndTransition4 || baseLayerCurrentTransition.nameHash == spinEndTransition5 || baseLayerCurrentTransition.nameHash == spinEndTransition6) {
            spinMove = false;

            // An avoided tackle scores 100 when the spin ends. Another one inside comboThresh of
            // the last raises comboMult, restarts the combo timer and flags the score as a
            // multiplier.
            if (avoidedTackle) {
                bool multiFlag = false;
                if (comboTimer < comboThresh) {
                    comboMult++;
                    multiFlag = true;
                    comboTimer = 0f;
                }
                scored(100, multiFlag);
                avoidedTackle = false;
            }
            enableSpin_pts = false;
        }
    }

    private void checkDiveMoveBegan() {
        baseLayerCurrentTransition = anim.GetAnimatorTransitionInfo(0);

        if (baseLayerCurrentTransition.nameHash == diveRollTransition || baseLayerCurrentTransition.nameHash == diveRollTransition2 || baseLayerCurrentTransition.nameHash == diveRollTransition3) {
            anim.SetBool(diveRollParam, false);
            startDiveRoll = false;
            if (isUserTeam) {
                enableDive_pts = true;
            }
        }
    }

    private void checkDiveMoveEnded() {
        baseLayerCurrentTransition = anim.GetAnimatorTransitionInfo(0);

        if (baseLayerCurrentTransition.nameHash == diveRollEnd || baseLayerCurrentTransition.nameHash == diveRollEnd2 || baseLayerCurrentTransition.nameHash == diveRollEnd3) {
            diveRoll = false;
            // Dive rolls score avoided tackles under the same combo rule as spins.
            if (avoidedTackle) {
                bool multiFlag = false;
                if (comboTimer < comboThresh) {
                    comboMult++;
                    multiFlag = true;
                    comboTimer = 0f;
                }
                scored(100, multiFlag);
                avoidedTackle = false;
            }

            enableDive_pts = false;
        }

    }

    private void checkBlockBegan() {
        baseLayerCurrentTransition = anim.GetAnimatorTransitionInfo(0);

        if (baseLayerCurrentTransition.nameHash == blockTransition) {
            anim.SetBool(blockParameter, false);

            // The same 0–10 line level is written to offLineParam here for both offense and
            // defense.
            int getLineLv = 0;
            if (isOffense) {
                getLineLv = Mathf.RoundToInt(Mathf.Clamp(offLineSkill_pct * 10f, 0f, 10f));
                anim.SetInteger(offLineParam, getLineLv);
            } else {
                getLineLv = Mathf.RoundToInt(Mathf.Clamp(defLineSkill_pct * 10f, 0f, 10f));
                anim.SetInteger(offLineParam, getLineLv);
            }
            startBlock = false;
            blocking = true;

            if (anim.GetFloat(intensityParam) > 35f) {
                if (UnityEngine.Random.Range(0f, 1f) > 0.5f) {
                    myFSM.Fsm.Event(grunt);
                } else {
                    myFSM.Fsm.Event(hitSound);
                }
            }
        }

        anim.SetBool(released_param, false);

    }

    private void checkBlockEnded() {
        baseLayerCurrentTransition = anim.GetAnimatorTransitionInfo(0);

        if (baseLayerCurrentTransition.nameHash == blockEndTransition) {
            clearTackleAndBlock();
        }
      
    }

    private void checkReactionBegan() {
        baseLayerCurrentTransition = anim.GetAnimatorTransitionInfo(0);

        if (baseLayerCurrentTransition.nameHash == reactionTransition || baseLayerCurrentTransition.nameHash == reactionTransition2 || baseLayerCurrentTransition.nameHash == reactionTransition3 || baseLayerCurrentTransition.nameHash == reactionTransition4 || baseLayerCurrentTransition.nameHash == reactionTransition5 || baseLayerCurrentTransition.nameHash == reactionTransition6 || baseLayerCurrentTransition.nameHash == reactionTransition7 || baseLayerCurrentTransition.nameHash == reactionTransition8 || baseLayerCurrentTransition.nameHash == reactionTransition9) {
            anim.SetBool(reactionParam, false);
            // The reaction index is written only once the transition is seen.
            anim.SetInteger(reactIndexParam, reactionIndex);

            // For the user team, a running jump meter is closed here and its points are added to
            // divePts before the meter is switched off.
            if (jumpMeterOn && isUserTeam) {
                if (jmScript != null) {
                    playManagerScript.divePts += jmScript.jumpMeterDone();
                    playManagerScript.addJumpMeterPts();
                    jumpMeterOn = false;
                }
            }

            reacting = false;

        }
    }

    private void checkJumpBegan() {
        baseLayerCurrentTransition = anim.GetAnimatorTransitionInfo(0);

        if (baseLayerCurrentTransition.nameHash == runJumpTransition || baseLayerCurrentTransition.nameHash == diveTransition || baseLayerCurrentTransition.nameHash == jumpUpTransition) {
            anim.SetBool(jumpParameter, false);
            startJump = false;
            jumping = true;
            jumpTimer = 0f;
        }
    }

    private void checkJumpEnded() {
        jumpTimer += Time.deltaTime;
        baseLayerCurrentTransition = anim.GetAnimatorTransitionInfo(0);
        // If no exit transition is seen, jumping is cleared after 2 seconds regardless, using the
        // timer reset in checkJumpBegan.
        if (baseLayerCurrentTransition.nameHash == runJumpExitTrans ||  baseLayerCurrentTransition.nameHash == diveExitTrans || baseLayerCurrentTransition.nameHash == jumpUpExitTrans) {
            jumping = false;
        }  else {
            if (jumpTimer > 2f) {
                jumping = false;
            }
        }
    }


    /// <summary>
    /// Returns a facing angle in 0–360 relative to transform.forward. Vector3.Angle only gives
    /// 0–180, so the side of x decides whether to mirror. The source is the head-minus-hips vector
    /// while the player needs to get up, the flat CharacterController velocity otherwise, or
    /// fromPos − toPos when passingIn.
    /// </summary>
    private float getFacingDir(Vector3 fromPos, Vector3 toPos, bool passingIn) {
        bool isUsingHead = false;
        Vector3 dirVec = Vector3.zero;

        float headPos = headTransform.position.x;
        float hipsPos = hipsTransform.position.x;

        bool lay = needGetUp();
        float facing = 0f;

        if (!passingIn) {
            if (lay) {
                dirVec = headTransform.position - hipsTransform.position;

                facing = Vector3.Angle(transform.forward, dirVec);

                isUsingHead = true;

            } else {
                Vector3 flatVel = myCharControl.velocity;

                dirVec = new Vector3(flatVel.x, 0f, flatVel.z);

                facing = Vector3.Angle(transform.forward, dirVec);

                isUsingHead = false;
            }
        } else {
            facing = Vector3.Angle(transform.forward, fromPos - toPos);

            // When passingIn, headPos and hipsPos are reused to hold the two given points' x
            // values for the side test below.
            headPos = fromPos.x;

            hipsPos = toPos.x;

        }

        // For a body or pass vector the angle is turned 180°. For example, 30° on the user team
        // becomes 150 when the head x is not past the hips, or 210 when it is.
        if (isUsingHead || passingIn) {
            if (isUserTeam) {
                if (headPos <= hipsPos) {
                    facing -= 180f;

                    facing = Mathf.Abs(facing);

                } else {
                    facing -= 180f;

                    if (facing < 0f) {

                        facing += 360f;

                    }

                }
            } else {
                if (headPos >= hipsPos) {

                    facing -= 180f;

                    facing = Mathf.Abs(facing);

                } else {
                    facing -= 180f;

                    if (facing < 0f) {

                        facing += 360f;

                    }

                }
            }

        } else {
            // For velocity the angle is mirrored on one side. For example, 30° for the user team
            // moving toward −x becomes 330.
            if (isUserTeam) {
                if (dirVec.x <= 0f) {

                    facing = 360f - facing;

                }
            } else {
                if (dirVec.x >= 0f) {

                    facing = 360f - facing;

                }

            }

        }

        return facing;
    }

    /// <summary>
    /// Resets every animator parameter this controller uses and zeroes layers 1–3. reactIndexParam
    /// is set to 1000 rather than 0.
    /// </summary>
    private void initializeAnimator() {
        anim.SetBool(released_param, false);
        anim.SetBool(spinParameter, false);
        anim.SetBool(diveRollParam, false);
        anim.SetFloat(intensityParam, 0f);
        anim.SetBool(almostParam, false);
        anim.SetBool(reactionParam, false);
        anim.SetBool(specialParameter, false);
        anim.SetInteger(reactIndexParam, 1000);
        anim.SetFloat(speedParameter, 0f);
        anim.SetFloat(directionParameter, 0f);
        anim.SetBool(runBackParameter, false);
        anim.SetBool(stopParameter, false);

        anim.SetBool(tackleParameter, false);
        anim.SetBool(passNormalParameter, false);
        anim.SetBool(puntNormalParameter, false);
        anim.SetBool(koNormalParameter, false);
        anim.SetBool(fgNormalParameter, false);
        anim.SetBool(placeholdParameter, false);

        anim.SetBool(knockedDownParameter, false);
        anim.SetBool(knockedBackParameter, false);
        anim.SetFloat(passAngleParameter, 0f);
        anim.SetBool(getOpenParameter, false);
        anim.SetFloat(openMoveParameter, 0f);
        anim.SetInteger(jumpIndexParameter, 0);
        anim.SetBool(jumpParameter, false);
        anim.SetBool(afterSnapParameter, false);
        anim.SetBool(forceIdleParameter, false);

        anim.SetBool(blockParameter, false);

        anim.SetLayerWeight(1, 0f);
        anim.SetLayerWeight(2, 0f);
        anim.SetLayerWeight(3, 0f);
    }

    /// <summary>
    /// Stores the seconds until the ball reaches this player's z, assuming a constant z velocity. A
    /// ball moving away gives a negative time. A z velocity of zero makes the float division return
    /// infinity or NaN.
    /// </summary>
    private void timeTilCatch() {
        float z_vel = footballRbody.velocity.z;
        float deltaZ = transform.position.z - footballTransform.position.z;

        timeUntilCatch = deltaZ / z_vel;
    }

    /// <summary>
    /// Extrapolates the ball's x linearly over time. The point is placed at this player's own z,
    /// with y 0.1.
    /// </summary>
    private Vector3 myCatchXposition(float time) {
        Vector3 res = Vector3.zero;

        Vector3 ballPos = footballTransform.position;
        float x_vel = footballRbody.velocity.x;

        float deltaX = x_vel * time;

        res = new Vector3(ballPos.x + deltaX, 0.1f, transform.position.z);

        return res;
    }

    /// <summary>
    /// Projects the ball's height using gravity of 9.81 and no drag. For example, an upward speed
    /// of 5 over 1 s ends about 0.1 above the current height.
    /// </summary>
    private float myCatchHeight(float time) {
        float res = 0f;

        Vector3 ballPos = footballTransform.position;
        float y_vel = footballRbody.velocity.y;

        float deltaY = y_vel * time - 0.5f * 9.81f * time * time;

        res = ballPos.y + deltaY;

        return res;
    }

    /// <summary>
    /// A defender that is a corner or can reach the ball, with pass defence skill above 0, aims
    /// halfway between the catch point and its receiver. Without a receiver it aims just short of
    /// the catch point, shifted by 15% of the ball's sideways gap. Offense aims at the catch point
    /// itself.
    /// </summary>
    private Vector3 dynamicCatchPosition() {
        Vector3 res = Vector3.zero;

		if (!isOffense) {
			if (isCorner || canReachBall) {
				if (passDefenseSkill > 0) {
					if (targetPlayerTrans != null) {
                        res = 0.5f * (ballCatchPosition - targetPlayerTrans.position) + targetPlayerTrans.position;
					} else {
						res = new Vector3(ballCatchPosition.x + 0.15f * (footballTransform.position.x - transform.position.x), 0.1f, ballCatchPosition.z - 0.5f);
					}
				} else {
					// A defender with no pass defence skill aims at the catch point itself. One who
					// is neither a corner nor able to reach the ball gets the zero vector.
					res = ballCatchPosition;
				}
            }
		} else {
			res = ballCatchPosition;
		}

        return res;
    }

}
