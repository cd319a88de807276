/*
 * Resolves this player's physical contact with the ball and with other players. OnAnimatorIK
 * blends look-at, spine rotation and hand IK toward the ball during a catch, a pitch or a handoff.
 * OnControllerColliderHit turns a contact into a tackle (force of at least 101) or a block (force
 * 10) and passes it to the other player's tookHit, which plays out the tackle, stiff arm, fumble
 * or knockback through animator parameters and playManagerScript counters. OnTriggerEnter moves
 * the player along the waypoint route. releaseBall computes a throw target and ballistic velocity,
 * and caughtBall and parentBall attach a caught ball to the right hand and settle possession.
 * playPhase == 1 gates hits and handoff IK, and sentHit limits each player to one hit until it is
 * cleared.
 */
using UnityEngine;

public partial class playerControl : MonoBehaviour
{
  /// <summary>
  /// Unity calls this in the animator's IK pass. The needIKblend branch drives the catch blend:
  /// weight 0..1 scales look-at, both hand goals and the spine yaw together, so one number fades
  /// the whole reach in and out.
  /// </summary>
  void OnAnimatorIK()
  {
    //Set the position of the target the character will look at.
    if(needIKblend)
      {
	// Measured from the right hand, not the body, so the falloff below reaches zero when the hand
	// is several units from the ball.
	distanceToBall = Vector3.Distance(rightHandTransform.position, footballTransform.position);
	
        // These defaults apply to a thrown pass. A loose ball gets a shorter, steeper falloff so
        // the player reaches only when close.
        float maxDist = 17.5f;
	float ballRadius = 2f;
	float weight = 0f;
	
	Vector3 lookTargetPos = footballTransform.position;
	
	if(looseBall)
	  {
            maxDist = 4f;
            ballRadius = 1.2f;
	  }
	
	if(ballUpForGrabs)
	  {
	    if(distanceToBall < maxDist)
	      {
		// ballRadius steepens the falloff. Thrown pass: weight = 1 - 2d/17.5, which reaches 0 at
		// 8.75. Loose ball: weight = 1 - 1.2d/4, which reaches 0 at about 3.33.
		weight = Mathf.Clamp01(1 - ballRadius*distanceToBall/maxDist);   
	      }

	    // While the ball is up for grabs, ikHaulIn follows it once it is within 2 units. After the
	    // catch the hands blend out toward that last nearby point instead of toward the ball in
	    // the hand.
	    lastFootballPosition = footballTransform.position;	
	    if(distanceToBall < 2f)
	      {
		ikHaulIn.position = lastFootballPosition;
	      }
	  }
	else
	  {
	    //not up for grabs	    
	    if(ikBlendTimer < ikBlendEnd)
	      {
		// Linear fade over ikBlendEnd seconds, restarted when caughtBall sets ikBlendTimer to 0.
		// With ikBlendEnd = 0.5, the weight is 0.5 after 0.25 s. It starts at 1 whatever the
		// weight was just before the catch.
		weight = 1 - ikBlendTimer/ikBlendEnd;
		ikBlendTimer += Time.deltaTime;
		
		lookTargetPos = ikHaulIn.position;
	      }	 
	    else
	      {
		weight = 0f;
		// Clearing the flag lets the defender look-at branch below take over on later frames.
		needIKblend = false;
	      }     
	  }

	Quaternion tempRot = new Quaternion();
	
	Vector3 ballVecIK = lookTargetPos - transform.position;
	// Vector3.Angle is unsigned (0..180), so the spine would twist one way only. It is negated
	// only when the catch point has a smaller x than the player and the ball has a smaller z.
	float ballAngle = Vector3.Angle(ballVecIK, hipsTransform.forward);
	
	//check relative position...
	if(ballCatchPosition.x < transform.position.x)
	  {
	    if(footballTransform.position.z < transform.position.z) //ball behind player
	      {
		ballAngle = -ballAngle;
	      }
	  }
	
	float optimalBallHeight = 10f;
	if(distanceToBall < 2.5f && !jumping)
	  {
	    if(footballTransform.position.y < 1f)
	      {
		
		// Vector2.Angle((1,0),(1,y)) is atan(y) in degrees, so a lower ball gives more forward
		// bend. For y = 0.5: 90 - 26.6 = 63.4, times 1.5 and a weight of 0.5 gives about 47.6
		// degrees of spine pitch, against the usual 10.
		optimalBallHeight = 1.5f*weight*(90f - Vector2.Angle(new Vector2(1f, 0), new Vector2(1f, footballTransform.position.y)));
		
		crouch = true;
	      }
	    else
	      {
		optimalBallHeight = 10f;
		crouch = false;
	      }
	  }
	else
	  {
	    optimalBallHeight = 10f;
	    crouch = false;
	  }
	
	// x is spine pitch and y is twist toward the ball, scaled by weight so the twist fades out
	// with the reach.
	tempRot.eulerAngles = new Vector3(optimalBallHeight, ballAngle * weight, 0);   
	anim.SetBoneLocalRotation(HumanBodyBones.Spine, tempRot);
	
	anim.SetLookAtWeight(weight);
	anim.SetLookAtPosition(lookTargetPos);

	//right hand
	anim.SetIKPositionWeight(AvatarIKGoal.RightHand,weight);
	anim.SetIKPosition(AvatarIKGoal.RightHand,lookTargetPos);
	
	anim.SetIKPositionWeight(AvatarIKGoal.LeftHand,weight);
	anim.SetIKPosition(AvatarIKGoal.LeftHand,lookTargetPos);
      }
    else if(!isOffense && playPhase == 1 && !iHaveBall)
      {
	// A defender without the ball watches it at full weight during the live play, but only when no
	// catch blend is running.
	anim.SetLookAtWeight(1f);
	anim.SetLookAtPosition(footballTransform.position);
      }

    //hand off ik
    if(needHandoffIK && playPhase == 1)
      {
	// Only the player with playerIndex 1 reaches during a pitch or a giving handoff. Other players
	// reach only when handoffToMe is set.
	if(isPitch)
	  {
	    if(playerIndex == 1)
	      {
		Vector3 lookTargetPos = footballTransform.position;    
		float weight = 0f;

		if(pitching)
		  {			  		    
		    // While pitching, the weight falls by 0.3 per unit of pitchTimeCovered and reaches 0
		    // at about 3.33. Otherwise it rises with pitchTimeCovered and is capped at 1.
		    weight = Mathf.Clamp(1f - 0.3f*pitchTimeCovered, 0f, 1f);
		  }
		else
		  {
		    weight = Mathf.Clamp(pitchTimeCovered, 0f, 1f);
		  }
	
		//right hand
		anim.SetIKPositionWeight(AvatarIKGoal.RightHand,weight);
		anim.SetIKPosition(AvatarIKGoal.RightHand,lookTargetPos);
	
		//left hand
		anim.SetIKPositionWeight(AvatarIKGoal.LeftHand,weight);
		anim.SetIKPosition(AvatarIKGoal.LeftHand,lookTargetPos);


		Quaternion tempRot = new Quaternion();
	    
		Vector3 ballVecIK = lookTargetPos - transform.position;
		float ballAngle = Vector3.Angle(ballVecIK, hipsTransform.forward);
		
		// Angle is unsigned here as well, so isRunLeft chooses the twist direction.
		if(isRunLeft)         
		  {
		    ballAngle = -ballAngle;
		  }
	
		tempRot.eulerAngles = new Vector3(10, ballAngle * weight, 0);   
		anim.SetBoneLocalRotation(HumanBodyBones.Spine, tempRot);
	      }
	  }
	else
	  {
	    if(playerIndex == 1)
	      {
		//handing off to player, set my hand close to its destination	
                float rightHandDist = Vector3.Distance(transform.position, shieldTransform.position) - handoffDist;
		// The hands aim at the shield point at a fixed height of 1. Before the handoff the weight
		// is 1 - 0.8 times the distance past handoffDist. For example, 0.5 units past gives 0.6,
		// full weight is held at or inside handoffDist, and the weight is zero 1.25 units past it.
		Vector3 lookTargetPos = new Vector3(shieldTransform.position.x, 1f, shieldTransform.position.z);
		float weight = 0f;
		if(!handedOff)
		  {
		    //before hand off
		    weight = Mathf.Clamp(1 - 0.8f*rightHandDist, 0, 1f);		
		  }
		else
		  {
		    //after hand off
		    weight = Mathf.Clamp(1 - 2*rightHandDist, 0, 1f);
		    // After the handoff the fade is 2 per unit, not 0.8. IK stops once the weight drops below
		    // 0.1, which is about 0.45 units past handoffDist.
		    if(weight < 0.1f)
		      {
			needHandoffIK = false;
		      }
		  }
		
		//right hand
		anim.SetIKPositionWeight(AvatarIKGoal.RightHand,weight);
		anim.SetIKPosition(AvatarIKGoal.RightHand,lookTargetPos);
		
		//left hand
		anim.SetIKPositionWeight(AvatarIKGoal.LeftHand,weight);
		anim.SetIKPosition(AvatarIKGoal.LeftHand,lookTargetPos);
		
		Quaternion tempRot = new Quaternion();
	    
		Vector3 ballVecIK = lookTargetPos - transform.position;
		float ballAngle = Vector3.Angle(ballVecIK, hipsTransform.forward);
		
		if(isRunLeft)         
		  {
		    ballAngle = -ballAngle;
		  }
	
		tempRot.eulerAngles = new Vector3(10, ballAngle * weight, 0);   
		anim.SetBoneLocalRotation(HumanBodyBones.Spine, tempRot);
	      }
	    else
	      {
		//receiving the handoff
		if(handoffToMe)
		  {
                    // The receiving side uses the 0.8 falloff both before and after the handoff,
                    // so its IK ends only once the weight drops below 0.1, about 1.125 units past
                    // handoffDist. No spine rotation is applied on this side.
                    float rightHandDist = Vector3.Distance(transform.position, targetPlayerTrans.position) - handoffDist;
		    Vector3 lookTargetPos = new Vector3(targetPlayerTrans.position.x, 1, targetPlayerTrans.position.z);
		
		    float weight = 0f;
		    if(!handedOff)
		      {
			//before hand off
			weight = Mathf.Clamp(1 - 0.8f*rightHandDist, 0, 1f);
		      }
		    else
		      {
			//after hand off
			weight = Mathf.Clamp(1 -0.8f*rightHandDist, 0, 1f);
			if(weight < 0.1f)
			  {
			    needHandoffIK = false;
			  }
		      }		

		    //right hand
		    anim.SetIKPositionWeight(AvatarIKGoal.RightHand,weight);
		    anim.SetIKPosition(AvatarIKGoal.RightHand,lookTargetPos);
	    
		    //left hand
		    anim.SetIKPositionWeight(AvatarIKGoal.LeftHand,weight);
		    anim.SetIKPosition(AvatarIKGoal.LeftHand,lookTargetPos);
		  }
	      }
	  }
      }
  }


  /// <summary>
  /// Unity calls this when this player's CharacterController runs into a collider while moving.
  /// Contacts with the field or the football, or outside playPhase 1, are ignored. The tackle part
  /// runs first, and the sentHit flag it sets stops the block part on the same contact.
  /// </summary>
  void OnControllerColliderHit(ControllerColliderHit hit)
{

  if(hit.gameObject != field && hit.gameObject != football && playPhase == 1)
    {
      bool defenseUserControl = false;
      // A user-controlled defender may tackle anyone it touches while tackling, not only its
      // assigned targetPlayer.
      if(isJoystickControl && isUserTeam && !isOffense)
	{
	  defenseUserControl = true;
	  
	}
      
      
      if(targetPlayer != null || defenseUserControl)
	{
	  // Tackles go to the targeted carrier, or to anything the user defender hits while the
	  // tackling flag is set.
	  if((hit.gameObject == targetPlayer && targetPlayer == playManagerScript.hasBall) || (tackling && defenseUserControl))
	    {
	      if(!sentHit)
		{
		  bool comboFlag = false;
		  if(!isOffense && isJoystickControl)
		    {
		      comboFlag = true;
		    }
		  
		  
		  playerControl collPlayer = hit.gameObject.GetComponent<playerControl>();
		  if(collPlayer != null)
		    {
		      // Teammates never hit each other. Only contacts between opposing teams produce a
		      // hit.
		      if(isUserTeam != collPlayer.isUserTeam)
			{
			  normalDir = hit.normal;
			  // The force is always at least 101 because hitPower is clamped to 0..100. That keeps
			  // tookHit on the tackle path, whose dive-roll escape check uses the force above 100.
			  collPlayer.tookHit(normalDir, 101 + hitPower(), gameObject);
			  if(comboFlag)
			    {
			      scored(50, false);
			      if(isTraining && collPlayer.imTheRec && ballUpForGrabs)
				{
				  playManagerScript.userTackledRec = true;
				  print ("user defender stopped receiver");
				}
			      
			    }
			  
			  
			  sentHit = true;
			  
			  // A sack is counted when the carrier has playerIndex 1 and the tackler is past the
			  // line of scrimmage. The two teams are mirrored in z, so "behind" means a smaller z
			  // for the B team and a larger z for the A team. The sack is counted at contact,
			  // before tookHit decides the outcome.
			  if(collPlayer.playerIndex == 1 && hit.gameObject == playManagerScript.hasBall)
			    {
			      
			      if(!isUserTeam)
				{
				  //B team defenders
				  if(transform.position.z < scrimmageLine.position.z)
				    {
				      //behind the line
				      
				      sackReaction();
				      playManagerScript.sacks_B++;
				      playManagerScript.qb_sacked_A++;
				      
				    }
				  
				}
			      else
				{
				  //A team defenders, different naming because AI roles are swapped
				  if(transform.position.z > scrimmageLine.position.z)
				    {				      
				      //behind the line
				      sackReaction();
				      playManagerScript.sacks_A++;
				      playManagerScript.qb_sacked_B++;

				      if(comboFlag)
					{
					  scored(2500, false);
					}

				      
				    }				  
				}
			    }
			}
		    }
		}    
	    }      
	}

      // Blocking runs on any opposing contact. The tackle section above sets sentHit, so when it
      // has already hit, no block is sent here.
      if(isBlocker || isLineman)
	{
	  if(!knockedDown)
	    {
	      normalDir = hit.normal;
	      //opposite direction for left team
	      if(!isUserTeam)
		{
		  // Flipping the normal for the non-user team puts both sides in the same frame for the
		  // hip-angle test and the animator direction.
		  normalDir = -normalDir;
		}
	      
	      bool canHit = false;
	      if(isLineman) //linemen -> can't hit if facing opposite side
		{
		  // A lineman blocks only when the contact normal is within 90 degrees of his hips'
		  // forward direction. Blockers skip the angle test but cannot hit while dropping back.
		  float myAngle = Vector3.Angle(normalDir, hipsTransform.forward);
		  
		  if(myAngle < 90f)
		    {
		      canHit = true;
		    }
		}
	      else //blockers can always hit on any angle
		{
		  if(!dropBack)
		    {
		      canHit = true;
		    }
		}
	      
	      if(!sentHit && canHit)
		{
		  playerControl collPlayer = hit.gameObject.GetComponent<playerControl>();
		  if(collPlayer != null)
		    {
		      if(isUserTeam != collPlayer.isUserTeam)
			{
			  // Force 10 is below the tackle threshold of 100, so the other player takes the
			  // knockback path in tookHit.
			  collPlayer.tookHit(normalDir, 10, gameObject);
			  // The blocker's own animation is driven by the opposite of the normal, with a random
			  // intensity in 0..50.
			  anim.SetFloat(xVelParameter, -normalDir.x);
			  anim.SetFloat(zVelParameter, -normalDir.z);
			  
			  anim.SetFloat(intensityParam, Random.Range(0f, 50f));
			  anim.SetBool(blockParameter, true);
			  startBlock = true;
			  sentHit = true;
			  
			}
		    }
		}
	    }
	}    
    }
}

 /// <summary>
 /// Maps tackleSkill_pct onto the difficulty range and rounds the result. For varsity (60..80) with
 /// a skill of 0.5, it returns 70. Lerp clamps the skill to 0..1, and a levelOfDiff outside 0..2
 /// leaves both bounds at 0, so it returns 0.
 /// </summary>
 private float hitPower()
 {
   float hitPower = 0f;

   float minHit = 0f;
   float maxHit = 0f;

   switch(levelOfDiff)
     {
     case 0: //pony
       minHit = 40f;
       maxHit = 60f;
       break;
     case 1: //varsity
       minHit = 60f;
       maxHit = 80f;
       break;
     case 2: //college
       minHit = 70f;
       maxHit = 90f;
       break;
     }

   hitPower = Mathf.Round(Mathf.Lerp(minHit, maxHit, tackleSkill_pct));
   hitPower = Mathf.Clamp(hitPower, 0f, 100f);
   
   return hitPower;
 }


 /// <summary>
 /// Runs on the player who was hit and acts only during playPhase 1. A force of 100 or more starts
 /// the tackle path (dive roll, almost-tackle, stiff arm, knockdown, fumble). A lower force gives a
 /// knockback. Any hit ends a kickoff or field-goal "normal" state and turns the ball collider on.
 /// </summary>
 public void tookHit(Vector3 hitDirection, float hitForce, GameObject fromPlayer)
{
  if(playPhase == 1)
    {
      //no more punt normal
      if(koNormal)
	{
	  koNormal = false;
	  ballColliderOn();
	}
      else if(fgNormal)
	{
	  fgNormal = false;
	  ballColliderOn();
	}
 
      if(iHaveBall)
	{
	  // A carrier who is hit has released_param cleared.
	  anim.SetBool(released_param, false);	  
	}
      
      //tackle
      if(hitForce >= 100f)
	{
	  //tackle possibility
	  bool canTackle = true;

	  bool almostFlag = false;
	  bool recoverRandomFlag = false;

	  // The dive roll turns the force above 100, less up to 10 for rushing skill, into a tackle
	  // probability. For a force of 171 and rushingSkill_pct 0.5: (171 - 100 - 5) / 100 = 0.66, so
	  // the carrier escapes 34% of the time.
	  if(diveRoll)
	    {
	      //reduce the force
	      hitForce -= 100f;
	      hitForce -= Mathf.Lerp(0f, 10f, rushingSkill_pct);
	      hitForce /= 100f;
	
	      if(Random.Range(0f,1f) > hitForce)
		canTackle = false;
	    }

	  // If a knockdown or an almost-tackle is already playing, the hit is ignored so the reaction
	  // is not restarted.
	  if(!startKnockdown && !startAlmostTackled && canTackle) //too late to jump down
	    {
	      if(!isUserTeam)
		{
		  hitDirection = -hitDirection;
		}

	      bool forceFumble = false;
	      float fumbleThresh = 0f;

	      bool diveTackled = false;

	      //calc speed, influences straight arm and tackle difficulty
	      float mySpeed = 0f;
	      if(isUserTeam)
		{
		  mySpeed = playerSpeed;
		}
	      else
		{
		  mySpeed = Mathf.Abs(aiSpeed);
		  // AI speed is taken from actual controller velocity, normalised and clamped to 0..1 by
		  // Lerp. With speedBoost 1, a velocity of 2.45 gives 2.45 / 0.7 / 7 = 0.5. The speed
		  // counts as full only when aiSpeed is above 0.95 and this inertia value is above 0.5.
		  float inertiaSpeed = Mathf.Lerp(0f, 1f, myCharControl.velocity.magnitude/(0.7f*speedBoost)/7f);
	      
		  if(mySpeed > 0.95f && inertiaSpeed > 0.5f)
		    mySpeed = 1f;
		  else
		    mySpeed = inertiaSpeed;
		}
	      

	      // fromPlayer must carry a playerControl, because attackPlayer is used without a null
	      // check from here on.
	      playerControl attackPlayer = fromPlayer.GetComponent<playerControl>();
	      diveTackled = attackPlayer.diveTackle;

	      //calc tackle
	      float hitAngle = Vector3.Angle(hipsTransform.forward, hitDirection);
	      // The tackle cone in degrees depends on difficulty and team, and stays at 10 for any
	      // other levelOfDiff. The additions below widen it. For example, a varsity user player on
	      // a wet field gets 20 + 30 = 50 degrees.
	      float thresholdAngle = 10f;

	      if(levelOfDiff == 0)
		{
		  //pony
		  if(isUserTeam)
		    thresholdAngle = 14f;
		  else
		    thresholdAngle = 34f;
		}
	      else if(levelOfDiff == 1)
		{
		  //highschool varsity
		  if(isUserTeam)
		    thresholdAngle = 20f;
		  else
		    thresholdAngle = 34f;
		}
	      else if(levelOfDiff == 2)
		{
		  //college
		  if(isUserTeam)
		    thresholdAngle = 34f;
		  else
		    thresholdAngle = 34f;
		}

	      if(diveRoll)
		{
		  thresholdAngle += 5f;
		}

	      if(isWet)
		{
		  if(isUserTeam)
		    thresholdAngle += 30f;
		  else
		    thresholdAngle += 20f;
		}
	      
	      if(!isUserTeam)
		{
		  // The hit direction was negated for the non-user team, so the angle is mirrored to keep
		  // "small angle" meaning the same thing for both teams.
		  hitAngle = 180f - hitAngle;
		}
	      
	      //check result
	      if(diveTackled && mySpeed > 0.95f)
		{
		  print (hitAngle+", "+thresholdAngle);
		  
		  float strmBase = 0.12f;

		  if(!isUserTeam)
		    strmBase = 0.19f;

		  if(isWet)
		    {
		      if(isUserTeam)
			strmBase *= 3.5f;
		      else
			strmBase *= 2.5f;
		    }
	  
		  if(hitAngle < thresholdAngle)
		    {
		      if(isPassPlay)
			{
			  almostFlag = true;
			  maximumHit();
					    
			  if(attackPlayer.isJoystickControl && iHaveBall)
			    {
			      attackPlayer.scored(800, false);
			    }
			}
		      else
			{
			  //hit through a tackle roll
			  if(Random.Range(0f, 1f) < strmBase)
			    {
			      almostFlag = true;
			      maximumHit();
			      
			      if(attackPlayer.isJoystickControl && iHaveBall)
				{
				  attackPlayer.scored(1000, false);
				}
			    }
			}
		    }
		}

	      // The stiff arm applies only on a side-on hit whose angle lies strictly between
	      // sa_angle_zone and 180 - sa_angle_zone, with no cooldown and no almost-tackle pending.
	      // Result 0 knocks the carrier down. Result 1 gives an almost-tackle, with intensity 0.2,
	      // and awards 200 to a joystick tackler. Result 2 gives a quick recovery whose intensity
	      // depends on the side of the hit.
	      if(!almostFlag && stiffArm && !almostTackle && hitAngle > sa_angle_zone && hitAngle < (180 - sa_angle_zone) && !stiffArmCooldown)
		{
		  int saResult = stiffArmEffect(attackPlayer.tackleSkill_pct);
		  
		  if(saResult == 0)
		    {
		      recoverRandomFlag = true;
		    }
		  else if(saResult == 1)
		    {
		      //almost tackled, regained footage after recovery
		      attackPlayer.almostTackle = true;
		      startAlmostTackled = true;
		      stiffArmCooldown = true;
		      stArmCoolTimer = 0f;
		      anim.SetFloat(intensityParam, 0.2f);
		      anim.SetBool(almostParam, true);

		      if(attackPlayer.isJoystickControl)
			{
			  attackPlayer.scored(200, false);
			}
		    }
		  else if(saResult == 2)
		    {
		      //straightarm recovery quickly initiated
		      attackPlayer.almostTackle = true;
		      startAlmostTackled = true;
		      stiffArmCooldown = true;
		      stArmCoolTimer = 0f;

		      if(hitDirection.x > 0)
			{
			  //stiffarm to left
			  anim.SetFloat(intensityParam, 0.15f);
			}
		      else
			{
			  //stiffarm to right
			  anim.SetFloat(intensityParam, 0.25f);
			}

		      anim.SetBool(almostParam, true);

		      bool multiFlag = false;
		      // A stiff arm inside the combo window raises the multiplier and restarts the window.
		      // scored receives multiFlag to apply it.
		      if(comboTimer < comboThresh)
			{
			  comboMult++;
			  multiFlag = true;
			  comboTimer = 0f;
			}

		      scored(100, multiFlag);
		    }
		}
	      else
		{
		  // Reached for every hit that does not go through the stiff-arm branch, including those
		  // with almostFlag set. So a dive-through still ends in a knockdown below.
		  recoverRandomFlag = true;
		}
	      
	      if(recoverRandomFlag)
		{
		  // The tackler's tackle blend is cut to match the knockdown. The carrier picks
		  // tackledBlend 0 or 0.6 on a coin flip.
		  attackPlayer.shortenTackle(); //very important
		  if(Random.Range(0f,1f) > 0.5f)
		    {
		      anim.SetFloat(tackledBlend, 0f);
		    }
		  else
		    {
		      anim.SetFloat(tackledBlend, 0.6f);
		    }

		  startKnockdown = true;
		  anim.SetBool(knockedDownParameter, true);
		  hadContact = true;

		  if(attackPlayer.isJoystickControl && iHaveBall)
		    {
		      attackPlayer.scored(1000, false);

		      if(isTraining)
			{
			  playManagerScript.userMadeTackle = true;
			  print ("user defender made tackle");
			}
		    }  
		
		}

	      //add in fumble probability
	      if(canFumble && -hitDirection.z > 0 || almostFlag)
		{
		  if(isWet)
		    {
		      if(levelOfDiff == 0)
			{
			  fumbleThresh = 0.62f;
			}
		      if(levelOfDiff == 1)
			{
			  fumbleThresh = 0.85f;
			}
		      if(levelOfDiff == 2)
			{
			  fumbleThresh = 0.95f;
			}
		    }
		  else
		    {
		      if(levelOfDiff == 0)
			{
			  fumbleThresh = 0.36f;
			}
		      if(levelOfDiff == 1)
			{
			  fumbleThresh = 0.7f;
			}
		      if(levelOfDiff == 2)
			{
			  fumbleThresh = 0.93f;
			}
		    }
		  

		  if(UnityEngine.Random.Range(0f,1f) < fumbleThresh)
		    {
		      forceFumble = true;
		    }
		}

	      // An untouched punt, kickoff or field-goal state forces a fumble on the first hard hit
	      // while canFumble is set, and turns the ball collider on.
	      if(puntNormal && canFumble)
		{
		  //no more nobody touched it punt
		  puntNormal = false;
		  //when they get hit with force, they're disqualified
		  forceFumble = true;
		  ballColliderOn();
		}
	      
	      if(koNormal && canFumble)
		{
		  //no more kickoff normal
		  koNormal = false;
		  //when they get hit with force, they're disqualified
		  forceFumble = true;
		  ballColliderOn();
		}

	      if(fgNormal && canFumble)
		{
		  //no more fg normal
		  fgNormal = false;
		  //when they get hit with force, they're disqualified
		  forceFumble = true;
		  ballColliderOn();
		}	      
	      
	      //process forced fumble
	      if(forceFumble && iHaveBall)
		{
		  deflectBall(false, false, false, true);
		  canFumble = false;
		  print (name+" just fumbled");
		  if(isUserTeam)
		    {
		      playManagerScript.fumbles_A++;
		      playManagerScript.forced_fumb_B++;
		    }
		  else
		    {
		      playManagerScript.fumbles_B++;
		      playManagerScript.forced_fumb_A++;
		    }

		  if(attackPlayer.isJoystickControl)
		    {
		      attackPlayer.scored(2500, false);
		    }
		}
	      
	      //set direction
	      anim.SetFloat(hitXdirection, -hitDirection.x);
	      anim.SetFloat(hitYdirection,-hitDirection.z); 
	    }
	}
      //knocked back
      else
	{
	  // No knockback while a user defender is tackling or while already knocked down. The flag is
	  // reused to block the branch below.
	  bool isOperatingUser = false;
	  if(!isOffense && isJoystickControl && tackling && isUserTeam) //user controls defense
	    {
	      isOperatingUser = true;
	    }
	  
	  if(knockedDown)
	    {
	      isOperatingUser = true;
	    }
	  
	  if(!startKnockback && !dropBack && !isOperatingUser)  //too late to jump back, also no knockback if im doing ai tackle
	    {
	      anim.SetBool(knockedBackParameter,true);
	      
	      if(!isUserTeam)
		{
		  hitDirection = -hitDirection;
		}

	      anim.SetFloat(hitXdirection, -hitDirection.x);
	      anim.SetFloat(hitYdirection,-hitDirection.z);
	      anim.SetFloat(intensityParam, Random.Range(0f, 50f));
	      startKnockback = true;
	      hadContact = true;
	      
	      //forced bounce
	      if(isLineman && canBounce_ifBlocked)
		{
		  // A lineman allowed to bounce off a block is pushed out immediately after the knockback
		  // starts.
		  bounceOutNow(false);
		}
	    }
	}
      
    }
}

/// <summary>
/// Called on the tackler when the carrier goes down. The tackle is cut to the same short 0.6
/// blend an almost-tackle ends with, so the tackler goes down with the carrier instead of
/// playing out a full dive or standing tackle.
/// </summary>
public void shortenTackle()
{
  tackBlend = 0.6f;
  anim.SetFloat(tackleBlend, tackBlend);
} // end of shortenTackle



/// <summary>
/// Only the trigger of the current waypoint counts, so brushing any other waypoint collider does
/// nothing. Before the last waypoint the index advances. At the last one the player switches to the
/// end-of-route behaviour for his role, and waypoint following always stops.
/// </summary>
void OnTriggerEnter(Collider waypoint)
{
  if(waypoint.transform == waypoints[currentWaypoint])
    {
      if(currentWaypoint < numWaypoints - 1)
	{
	  currentWaypoint += 1;
	  if(isReceiver)
	    {
	      getSlowDownFactor();
	    }
	  
	  // A non-pitch handoff receiver leaves his route at waypoint index 2. If a handoff is still
	  // needed, he targets team slot 0 (targetPlayerIndex 1, because playerIndex is 1-based) so
	  // the receiving-hand IK has a target.
	  if(!isPitch && currentWaypoint == 2 && handoffToMe)
	    {
	      useWaypoints = false;
	      holdPosition = false;
	      if(needHandoff)
		{
		  //I went to the last waypoint for handoff
		  targetPlayerIndex = 1;
		  if(isUserTeam)
		    {
		      targetPlayer = playManagerScript.playersA[targetPlayerIndex - 1];
		      targetPlayerTrans = targetPlayer.transform;
		    }
		  else
		    {
		      targetPlayer = playManagerScript.playersB[targetPlayerIndex - 1];
		      targetPlayerTrans = targetPlayer.transform;
		    }
		}
	    }
	}
      else //arrived endpoint
	{
	  //set offense done positions
	  if(isOffense)
	    {
	      // At the end of a pass route the receiver tries to get open unless that is prevented or
	      // he is the throw target, in which case he holds. On a run play an AI carrier slows to
	      // 0.4, and everyone else is released to block.
	      if(useWaypoints)
		{
		  if(isPassPlay)
		    {
		      if(!preventGetOpen && !throwingTo)
		        {
		          getOpen = true;
		        }
		      else
		        {
		          holdPosition = true;
		          getOpen = false;
		        }
		    }
		  else
		    {
		      if(iHaveBall && !isUserTeam)
		        {
		          slowDownFactor = 0.4f;
		        }
		      else
		        {
		          releaseReceiver();
              
		          identifyThreat();
		          allBlock = true;
              getSlowDownFactor();
		        }
		    }
		}

	      // A receiver who cannot reach the ball runs at full speed with runThreshold 0.5.
	      if(isReceiver && !canReachBall)
		{
		  slowDownFactor = 1f;
		  runThreshold = 0.5f;
		}

	      if(isBlocker)
		{
		  holdPosition = false;
		  
		  isZonePosition = true;
		  identifyThreat();
		  getSlowDownFactor();
		}
	    }
	  else if(blitzing)
	    {
	      //recompute AI position, target player
	      calcTargetPosition();
	      
	      // A blitzer at the end of his route recomputes his target position and goes for the
	      // tackle.
	      getSlowDownFactor();
	      goTackle = true;
	    }
	  
	  useWaypoints = false;
	}
    }
}



/// <summary>
/// Counts non-null entries. OnTriggerEnter uses currentWaypoint both as an index into waypoints and
/// against this count, so the count matches positions only when the non-null entries come first.
/// </summary>
public void numberOfWaypoints()
  {
    numWaypoints = 0;
    foreach(Transform waypoint in waypoints)
      {
	if(waypoint != null)
	  {
	    numWaypoints++;
	  }
      }
  }

/// <summary>
/// Pass-completion counters and the catch bonus apply only to the intended receiver. Setting
/// ikBlendTimer to 0 starts the hands' blend-out in OnAnimatorIK, and ballNotUpForGrabs switches
/// that method from reaching to blending out.
/// </summary>
public void caughtBall()
{
  if(imTheRec)
    {
      //pass complete
      if(isUserTeam)
	{
	  playManagerScript.pass_comp_A++;
	}
      else
	{
	  playManagerScript.pass_comp_B++;
	}

      //if caught
      scored(100, false);
    }
  
  
  if(looseBall)
    {
      shortReaction();
    }
  
  parentBall();
  ikBlendTimer = 0f;
  playManagerScript.ballNotUpForGrabs();
  useWaypoints = false;
  getOpen = false;
  audioControlScript.largeCheerAudio(0.2f, false);
  audioControlScript.fadeCheer2(2, 0.5f);
  
  if(isUserTeam)
    {
      playManagerScript.rushButtonImages();
    }
}

private void releaseBall()
{
  float ballVel = 19f;
  // The initial 19 is overwritten. The pass speed is 17..21 according to passPowSkill_pct.
  ballVel = Mathf.Lerp(17f, 21f, passPowSkill_pct); 
  
  Vector3 throwPosition =  transform.position;
  
  //time in air
  ballTimeInAirGoal = Vector3.Distance(receiver.transform.position, throwPosition)/ballVel;
  // The flight time is distance over speed, at least 0.3 s. For example, 30 units at 19 gives
  // about 1.58 s, which the later steps may shorten or replace.
  ballTimeInAirGoal = Mathf.Clamp(ballTimeInAirGoal, 0.3f, 100f);
  
  //grab player index of closest defender
  int closestDefender = nearestOpponent(receiver.transform.position, false, 0, false);
  Vector3 defenderPos = Vector3.zero;
  if(isUserTeam)
    {
      // The closest defender's slot indexes the opponent team's positions array.
      defenderPos = playManagerScript.positionsB[closestDefender];
    }
  else
    {
      defenderPos = playManagerScript.positionsA[closestDefender];
    }
  
  //target destination
  Vector3 catchVector = receiver.transform.position;
  
  float relCatchDist = Vector3.Distance(catchVector, defenderPos);
  
  Vector3 throwDestination = catchVector;
  
  playerControl receiverScript = receiver.GetComponent<playerControl>();
  float receiverMaxSpeed = receiverScript.maxSpeed;
  bool receiverOpen = receiverScript.getOpen;
  
  //height the ball is caught at
  float ballHeight = 1.25f;
  
  //actual velocity
  CharacterController receiverCC = receiver.GetComponent<CharacterController>();
  Vector3 receiverVelVector = receiverCC.velocity;
  
  //route velocity
  float routeVelMag = routeVel.magnitude;
  float receiverSpeed = receiverVelVector.magnitude;
  
  // If the planned route velocity points within 20 degrees of the receiver's actual velocity and
  // is faster, it is used instead, so the lead accounts for a receiver still speeding up.
  if(Vector3.Angle(routeVel, receiverVelVector) < 20f && routeVelMag > receiverSpeed)
    receiverVelVector = routeVel;
  
  
  if(isUserTeam)
    {
      // The user team moves toward +z and the other team toward -z. A receiver coming back toward
      // the passer by more than 5 units/s gets a 25% shorter flight time.
      if(receiverVelVector.z < -5f)
	{
	  //going backwards, bonus for underthrow
	  ballTimeInAirGoal = 0.75f*ballTimeInAirGoal;
	}
    }
  else
    {
      if(receiverVelVector.z > 5f)
	{
	  //going backwards, bonus for underthrow
	  ballTimeInAirGoal = 0.75f*ballTimeInAirGoal;
	}
    }
  
  Vector3 velNormal = Vector3.zero;
  float fudgeDist = 1f; 
  float maxFudgeDist = 10f;
  
  if(receiverOpen)
    {
      velNormal = Vector3.Normalize(catchVector-defenderPos);
      // An open receiver is thrown away from his closest defender by up to half his top speed
      // times the flight time, less the current separation. With maxSpeed 8 and a 1.5 s flight the
      // maximum is 6, so a separation of 4 moves the target 2 units away from the defender.
      maxFudgeDist = 0.5f*receiverMaxSpeed*ballTimeInAirGoal;
      
      fudgeDist = maxFudgeDist - relCatchDist;
      
      fudgeDist = Mathf.Clamp(fudgeDist, 0f, maxFudgeDist);
      
      
      throwDestination = catchVector+velNormal*fudgeDist;
      throwDestination = new Vector3(throwDestination.x, ballHeight, throwDestination.z);
    }
  else
    {
      //always lead him
      #region
      throwDestination = getThrowInFront(catchVector, receiverVelVector, 0.06f, ballTimeInAirGoal, ballHeight);
      #endregion
    }
    
  //out of bounds
  if(Mathf.Abs(throwDestination.x) > sidelineX)
    {
      throwDestination = outOfBoundsCorrection(throwDestination, catchVector);
    }
  
  float relDist = Vector3.Distance(throwDestination, throwPosition);
  
  // The slope and intercept describe the ball's ground path as z = slope·x + intercept, used below
  // to measure how far each defender is from the line.
  float lineSlope =  (throwDestination.z - throwPosition.z)/(throwDestination.x - throwPosition.x);
  
  
  float lineIntercept = throwPosition.z - (lineSlope*throwPosition.x);
  
  // Slots 1 to 11 of the positions arrays are checked, the same slots nearestOpponent searches,
  // so i can be compared with closestDefender.
  for(int i = 1; i < 12; i++)
    {
      Vector3 oppPos = Vector3.zero;
      
      if(isUserTeam)
	{
	  oppPos = playManagerScript.positionsB[i];
	}
      else
	{
	  oppPos = playManagerScript.positionsA[i];	
	}
      
      //closest x pos intercept
      float catchSpotOnLine = Mathf.Abs(oppPos.x - ((oppPos.z - lineIntercept)/lineSlope));
      
      // catchSpotOnLine is the x-distance from the defender to the path at his z. timeToDefender
      // is how long the ball takes to reach his z.
      float timeToDefender = Mathf.Abs(throwPosition.z - oppPos.z)/ballVel;
      float catchBehindBuffer = 0.5f;
      
      bool shortOfCatch = false;
      
      
      if(receiverOpen)
	catchBehindBuffer = 1.5f;
      
      
      if(isUserTeam)
	{
	  if(oppPos.z < catchVector.z - catchBehindBuffer)
	    shortOfCatch = true;
	}
      else
	{
	  if(oppPos.z > catchVector.z + catchBehindBuffer)
	    shortOfCatch = true;
	}

      // Only the closest defender can force a lob. He must be within 4.5 units of the path,
      // reachable at 1.5× maxSpeed in that time, and short of the catch point by the buffer (1.5
      // when the receiver is open, 0.5 otherwise).
      if(catchSpotOnLine < timeToDefender*maxSpeed*1.5f && shortOfCatch && i == closestDefender && catchSpotOnLine < 4.5f)
	{
	  //defender in the way, throw higher
	  float interceptAfterDrag = 1.1f;
	  
	  // The lob apex runs from clamp(0.8·relDist + 1.25, 3, 35) down to 4.25 as the defender gets
	  // farther from the catch point. The flight time is 1.1 × the free-fall time from that
	  // height. With relDist 20 and relCatchDist 2: 17.25 + 0.2·(4.25 - 17.25) = 14.65, giving
	  // 1.1·√(29.3/9.81) ≈ 1.90 s.
	  float throanHeight = Mathf.Lerp(Mathf.Clamp(0.8f*relDist + ballHeight, 3, 35), 3 + ballHeight, relCatchDist/(0.5f*relDist));
	  ballTimeInAirGoal = interceptAfterDrag*Mathf.Sqrt(2*throanHeight/9.81f);
	  
	  // The destination is recomputed because the lob changes the flight time, and the lead
	  // depends on it.
	  if(!receiverOpen)
	    {
	      //normal coverage
	      throwDestination = getThrowInFront(catchVector, receiverVelVector, 0.06f, ballTimeInAirGoal, ballHeight);
	    }
	  else
	    {
	      throwDestination = getOpenThrow(catchVector, velNormal, Mathf.Abs(catchSpotOnLine + 0.5f*receiverMaxSpeed*ballTimeInAirGoal), ballHeight);
	    }
	}
      
      audioControlScript.mediumCheerAudio(0.15f, false);
    }
  
  //out of bounds
  if(Mathf.Abs(throwDestination.x) > sidelineX)
    {
      throwDestination = outOfBoundsCorrection(throwDestination, catchVector);
    }
  
  //don't throw past end endzone
  if(isUserTeam)
    {
      if(throwDestination.z > farendzoneZ)
	throwDestination = new Vector3(throwDestination.x, throwDestination.y, farendzoneZ - 0.5f);
    }
  else
    {
      if(throwDestination.z < -farendzoneZ)
	throwDestination = new Vector3(throwDestination.x, throwDestination.y, -farendzoneZ + 0.5f);
    }
  
  relDist = Vector3.Distance(catchVector, throwDestination);
  
  // If the target has drifted more than 2·flight time·maxSpeed (this player's maxSpeed) from the
  // receiver, it falls back to the receiver's spot at catch height.
  if(relDist > 2f*ballTimeInAirGoal*maxSpeed)
    {
      throwDestination = new Vector3(catchVector.x, ballHeight, catchVector.z);
      print ("sanity check triggered in releaseBall()");
    }
  
  Vector3 inaccuracyVector = Vector3.zero;
  
  relDist = Vector3.Distance(throwDestination, throwPosition);
  
  float miscorrectionPct = 0f;
  float miscorrectionPctMAX = 0f;
  float miscorrectionPctMIN = 0f;
  
  switch(levelOfDiff)
    {
    case 0:
      if(isUserTeam)
	{
	  miscorrectionPctMAX = 0.1f;
	  miscorrectionPctMIN = 0.05f;
	}
      else
	{
	  miscorrectionPctMAX = 0.11f;
	  miscorrectionPctMIN = 0.03f;
	}
      break;
    case 1:
      if(isUserTeam)
	{
	  miscorrectionPctMAX = 0.15f;
	  miscorrectionPctMIN = 0.05f;
	}
      else
	{
	  miscorrectionPctMAX = 0.08f;
	  miscorrectionPctMIN = 0.02f;
	}
      break;
    case 2:
      if(isUserTeam)
	{
	  miscorrectionPctMAX = 0.15f;
	  miscorrectionPctMIN = 0.05f;
	}
      else
	{
	  miscorrectionPctMAX = 0.05f;
	  miscorrectionPctMIN = 0.02f;
	}
      break;
    }

  // Better accuracy moves the error fraction from MAX toward MIN. For a varsity user with skill
  // 0.5 the fraction is 0.10, so a 20-unit throw may miss by up to ±2 units on each of x and z.
  miscorrectionPct = Mathf.Lerp(miscorrectionPctMAX, miscorrectionPctMIN, passAccuracySkill_pct);

  inaccuracyVector = new Vector3(UnityEngine.Random.Range(-miscorrectionPct*relDist,miscorrectionPct*relDist), 0, 
				 UnityEngine.Random.Range(-miscorrectionPct*relDist,miscorrectionPct*relDist));
  
  
  //throw in front
  if(isUserTeam)
    {
      // The target is pushed at least 1 unit ahead of the passer in his team's forward direction.
      // The random error is added afterwards, so it can still move the target back.
      if(throwDestination.z < transform.position.z)
	{
	  throwDestination = new Vector3(throwDestination.x, throwDestination.y, transform.position.z + 1f);
	}
    }
  else
    {
      if(throwDestination.z > transform.position.z)
	{
	  throwDestination = new Vector3(throwDestination.x, throwDestination.y, transform.position.z - 1f);
	}
    }
  
  throwDestination += inaccuracyVector;
  
  //detach ball from rt hand, set velocity
  football.transform.parent = null;	
  
  Vector3 ballDirVector = Vector3.zero;
  
  if(isUserTeam)
    {
      ballDirVector = throwDestination - throwPosition;
    }
  else
    {
      ballDirVector = throwPosition - throwDestination;
    }
  
  // The angle is unsigned, so a throw to the left is turned into 360 - angle to give the ball's
  // yaw.
  float ballAngle = Vector3.Angle(ballDirVector, transform.forward);
  
  //if pointing left, flip angle
  if(throwPosition.x > throwDestination.x)
    {
      ballAngle = 360f - ballAngle;
    }
  
  football.transform.eulerAngles = new Vector3(0,ballAngle,0);
  
  float displaceZ = 0;
  
  //z displacement
  displaceZ = throwDestination.z - footballTransform.position.z;
  
  float displaceX = 0;
  
  //x displacement
  displaceX = throwDestination.x - footballTransform.position.x;
  
  float displaceY = 0; //y displacement
  
  // This and the displacements above are measured from the ball's current position, not from
  // throwPosition, so the computed velocity starts from where the hand releases it.
  displaceY = footballTransform.position.y - throwDestination.y;
  
  //x velocity
  float newVelX = displaceX/ballTimeInAirGoal;
  //z velocity
  
  float newVelZ = displaceZ/ballTimeInAirGoal;
  
  //y velocity for projectile
  float extVelY = (-displaceY - (-9.81f*(ballTimeInAirGoal*ballTimeInAirGoal)/2f))/ballTimeInAirGoal;
  
  footballControl fControl = football.GetComponent<footballControl>();
  
  fControl.resetDrag();
  
  //physics 
  footballRbody.isKinematic = false;
  // The ball must be non-kinematic before the velocity is set for the physics engine to move it.
  // The spin is applied about the ball's own z axis.
  footballRbody.velocity = new Vector3(newVelX, extVelY, newVelZ); //not normal gravity
  footballRbody.maxAngularVelocity = 100f;
  footballRbody.AddRelativeTorque(new Vector3 (0,0,-7f));
  
  rightHandTransform.gameObject.GetComponent<Collider>().enabled = false;
  
  leftHandTransform.gameObject.GetComponent<Collider>().enabled = false;

  footballRbody.velocity = new Vector3(newVelX, extVelY, newVelZ); //not normal gravity

  // Hands playManagerScript the launch point, target and flight time so that other players can
  // react to the pass.
  playManagerScript.ballUpForGrabs(footballTransform.position, throwDestination, ballTimeInAirGoal, true, false, false, false);

  if(isUserTeam)
    {
      playManagerScript.pass_att_A++;
    }
  else
    {
      playManagerScript.pass_att_B++;
    }

}

/// <summary>
/// Attaches the ball to the right hand and settles possession. While the ball is kinematic, physics
/// no longer moves it and it follows the hand. The local pose depends on ballAway, which also turns
/// animator layer 2 fully on for the carrying pose.
/// </summary>
public void parentBall()
{
  //attach ball to rt hand
  justCaught = true;
  
  //physics
  footballRbody.isKinematic = true;

  football.transform.parent = rightHandTransform;
  
  if(ballAway)
    {
      football.transform.localPosition = new Vector3(-0.095f, -0.06f, -0.04f);
      football.transform.localEulerAngles = new Vector3(-80f, 241f, 47f);
      anim.SetLayerWeight(2, 1f);
    }
  else
    {
      football.transform.localPosition = new Vector3(0.034f, 0.114f, 0.138f);
      football.transform.localEulerAngles =  new Vector3(-30.85f, 78.84f, -94.6f);
    }
  
  	if(isUserTeam)
	{
		// playerIndex is 1-based, so slot playerIndex - 1 of this team's array is this player.
		playManagerScript.hasBall = playManagerScript.playersA[playerIndex-1];
	}
	else
	{
		playManagerScript.hasBall = playManagerScript.playersB[playerIndex-1];
	}
  
		whoTouchedIt();
  iHaveBall = true;
  
  //whether team A is offense 
  bool teamOffense = playManagerScript.isTeamAoffense;
  bool stepOut = checkStepOut();

  bool twoPtFlag = playManagerScript.twoPtConv;
  
  // A turnover is when the catcher's team is not the offense and he has not stepped out. On a kick
  // the call and reaction are suppressed through preventReaction, but the turnover is still
  // processed. Interception counters apply only on a pass play that was not a fumble.
  if(teamOffense == true)
    {
      if(isUserTeam == false && stepOut == false)
	{
	  if(isKick == false)
	    {
	      if(debugOn)
		{
		  playManagerScript.displayCall("debug: turnover team A to B", false, false);
		}
	      else
		{
		  playManagerScript.displayCall("TURNOVER", false, false);
		}
	      
	      //stats here
	      if(!playManagerScript.fumbledBall)
		{
		  if(playManagerScript.isPassPlay)
		    {
		      playManagerScript.pass_intercept_A++;
		      playManagerScript.intercepts_B++;
		    }
		}
	      
	      mediumReaction();
	    }
	  else
	    {
	      preventReaction = true;
	    }
	  
	  playManagerScript.turnover(false);
	  intercepted = true;
	  steppedInBounds = false;

	  // Outside a two-point try and for trainingIndex 1 or less, the new carrier is reported past
	  // the line at once. The same happens for the offense's own carrier when ballAway is set.
	  if(!twoPtFlag && trainingIndex <= 1)
	    {
	      playManagerScript.runnerPastLine();
	    }
	}
      else if(ballAway && !twoPtFlag)
	{
	  if(trainingIndex <= 1)
	    {
	      playManagerScript.runnerPastLine();
	    }
	}
      
    }
  else
    {
      if(isUserTeam == true && stepOut == false)
	{
	  if(isKick == false)
	    {
	      if(debugOn)
		{
		  playManagerScript.displayCall("debug: turnover team B to A", false, false);
		}
	      else
		{
		  playManagerScript.displayCall("TURNOVER", false, false);
		}
	      
	      //possibility of INT or fumble
	      if(!playManagerScript.fumbledBall)
		{
		  if(playManagerScript.isPassPlay)
		    {
		      playManagerScript.pass_intercept_B++;
		      playManagerScript.intercepts_A++;

		      if(isJoystickControl)
			{
			  scored(5000, false);
			}
		    }
		}
	      else
		{
		  if(isJoystickControl)
		    {
		      scored(100, false);
		    }
		}
	      
	      mediumReaction();
	    }
	  else
	    {
	      preventReaction = true;
	    }
	  
	  playManagerScript.turnover(true);
	  intercepted = true;
	  steppedInBounds = false;

	  if(!twoPtFlag && trainingIndex <= 1)
	    {
	      playManagerScript.runnerPastLine();
	    }
	  

	}
      else if(ballAway && !twoPtFlag)
	{
	  if(trainingIndex <= 1)
	    {
	      playManagerScript.runnerPastLine();
	    }
	}
      
    }

  //set HUD pointer
  if(isUserTeam && !needHandoff)
    {
      playManagerScript.disablePlayerFocus();
      myFocusParticle.SetActive(true);
      isJoystickControl = true;
    }

  // Catching resets the step-out, locomotion-check and combo state, both locally and in the play
  // manager.
  steppedInBounds = false;
  checkLoco_tmr = 0f;
  comboTimer = 0f;
  comboMult = 0;
  playManagerScript.comboMult = 0;

  button4pressed = playManagerScript.but4pressed;

  if(isCold)
    {
      startColdBreath();
    }
  
}
  
}
