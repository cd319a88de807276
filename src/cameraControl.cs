/*
 * Follows the football with a smoothed camera. LateUpdate eases the position toward targets taken
 * from the ball and zOffset. It then eases pitch toward xAngle and yaw toward 0 or 180, depending
 * on which side the user plays. playSelectSettings and gamePlaySettings load preset rotation,
 * height and offset for offense, defense, punt, field goal or kickoff, and zoomOut and zoomIn
 * switch between them and set smoothing times. loadCameraPref picks one of two preset sets and a
 * field of view; a turnover starts a slow-motion look-at effect that LateUpdate ends.
 */
using UnityEngine;

public class cameraControl : MonoBehaviour
{
	private Transform footballTransform;
	private float targetX;
	private float targetY;
	private float targetZ;
	public float smoothTimeCam = 0.5f;
	public float smoothRotTime = 0.5f;
	public bool followZ_enabled = true;
	/// <summary>
	/// The camera x follows 85% of the ball's x, clamped to plus or minus maxXmovement; for
	/// example, ball x 40 gives 34, clamped to 25.
	/// </summary>
	private float xFollowFactor = 0.85f;
	/// <summary>
	/// SmoothDamp velocity state for each axis; it must persist between frames for smoothing to
	/// work.
	/// </summary>
	private Vector3 velocity;
	private Vector3 rotVelocity;
	public float zOffset = 7.5f;
	private float zPosCalc;
	private float xPosCalc;
	private float yPosCalc;

	//All the Kick Settings	
	private float playSelecRot_off = 62f;
	private float playSelectY_off = 24.1f;
	private float playSelectZ_off = 9.9f;

	private float playSelecRot_punt = 49.6f;
	private float playSelectY_punt = 21.1f;
	private float playSelectZ_punt = 23.7f;

	private float gamePlayRot_punt = 23.25f;
	private float gamePlayY_punt = 9.1f;
	private float gamePlayZ_punt = 25.4f;

	private float playSelecRot_fg = 39.7f;
	private float playSelectY_fg = 15f;
	private float playSelectZ_fg = 21.2f;

	private float gamePlayRot_fg = 16.4f;
	private float gamePlayY_fg = 9.1f;
	private float gamePlayZ_fg = 26.4f;

	//Defense needs different FG cams
	private float gamePlayRot_fg_def = 39.7f;
	private float gamePlayY_fg_def = 18.4f;
	private float gamePlayZ_fg_def = 22.4f;

	private float playSelecRot_ko = 31.3f;
	private float playSelectY_ko = 20.5f;
	private float playSelectZ_ko = 26f;

	private float gamePlayRot_ko = 18.3f;
	private float gamePlayY_ko = 9.1f;
	private float gamePlayZ_ko = 17.1f;

	private float gamePlayRot_off = 43f;
	private float gamePlayY_off = 12.2f;
	private float gamePlayZ_off = 12.3f;

	private float playSelecRot_def = 62.8f;
	private float playSelectY_def = 31.3f;
	private float playSelectZ_def = 18f;

	private float gamePlayRot_def = 43f;
	private float gamePlayY_def = 12.2f;
	private float gamePlayZ_def = 9f;

	/// <summary>
	/// The pitch used outside passes and runs; the setting methods overwrite it with the preset
	/// pitch.
	/// </summary>
	private float targetXrotation = 60f;
	private float minXrotation = 30f;

	private float maxXmovement = 25f;

	private Transform cameraTransform;
	public Transform[] receivers;
	public float distToRec;
	public float xAngle;
	public float yAngle;

	public bool isPass;
	public bool isRun;
	public bool isUserOffense;

	//For turnover Camera Effects
	private float toTimer;
	private float tunoverInterval = 0.3f;
	private bool is_to;

	/// <summary>
	/// 0 or 1 after loadCameraPref. It picks the preset set and the run framing.
	/// </summary>
	private int perspective;

	public bool isKick;
	public int kickIndex;
	public bool kicked;
	
	public void Start()
	{
		cameraTransform = transform;
		footballTransform = GameObject.FindWithTag("football").transform;
		cameraTransform.localEulerAngles = new Vector3(targetXrotation, 0f, 0f);
		xAngle = targetXrotation;

		loadCameraPref();
	}

	//Setup the camera that follows the football
	public void LateUpdate()
	{
		targetX = Mathf.Clamp(footballTransform.position.x * xFollowFactor, -maxXmovement, maxXmovement);

		//This will be turned off after the ball reaches a max distance from the LOS
		if(followZ_enabled)
		{
			if(isUserOffense)
			{
				// The camera stays zOffset behind the ball: at lower z when the user is on
				// offense, at higher z otherwise.
				targetZ = footballTransform.position.z - zOffset;
			}
			else
			{
				targetZ = footballTransform.position.z + zOffset;
			}
		}

		//Smooth between the two z positions
		zPosCalc = Mathf.SmoothDamp(cameraTransform.position.z, targetZ, ref velocity.z, smoothTimeCam);

		// The write is skipped if SmoothDamp returned NaN, so the transform keeps its last valid
		// position.
		if(!float.IsNaN(zPosCalc))
		{
			cameraTransform.position = new Vector3(cameraTransform.position.x, cameraTransform.position.y, zPosCalc);
		}

		xPosCalc = Mathf.SmoothDamp(cameraTransform.position.x, targetX, ref velocity.x, smoothTimeCam);

		if(!float.IsNaN(xPosCalc))
		{
			cameraTransform.position = new Vector3(xPosCalc, cameraTransform.position.y, cameraTransform.position.z);

		}

		// Height eases toward the larger of targetY and the ball height, capped at targetY + 5.
		// For example, targetY 12.2 with the ball at 20 gives 17.2, and with the ball at 3 gives
		// 12.2.
		yPosCalc = Mathf.SmoothDamp(cameraTransform.position.y, Mathf.Clamp(Mathf.Max(targetY, footballTransform.position.y), 0f, targetY + 5f), ref velocity.y, smoothTimeCam);

		if(!float.IsNaN(yPosCalc))
		{
			cameraTransform.position = new Vector3(cameraTransform.position.x, yPosCalc, cameraTransform.position.z);

		}

	//Setup the Rotation

		if(isKick && kickIndex == 2) //This is for the for FG on O and D
		{
			// Field goals use the offense framing when the user kicks or once the ball is kicked,
			// and the defensive framing otherwise.
			if(isUserOffense || kicked)
			{
				xAngle = gamePlayRot_fg;
				zOffset = gamePlayZ_fg;
				targetY = gamePlayY_fg;
			}
			else
			{
				xAngle = gamePlayRot_fg_def;
				zOffset = gamePlayZ_fg_def;
				targetY = gamePlayY_fg_def;
			}
		}
		else if(isPass)
		{
			//We need find the closest receiver distance

			float cameraZ = cameraTransform.position.z;
			// Starts from the current pitch, so a pass with no receiver past 11 units keeps the
			// camera's tilt.
			xAngle = cameraTransform.localEulerAngles.x;
		
			// All three receivers must exist; otherwise distToRec keeps its last value, which the
			// setting methods reset to 0.
			if(receivers[0] != null && receivers[1] != null && receivers[2] != null)
			{
				if(isUserOffense)
				{
					distToRec = Mathf.Max(receivers[0].position.z - cameraZ, receivers[1].position.z - cameraZ, receivers[2].position.z - cameraZ);
					
				}
				else
				{
					distToRec = Mathf.Max(cameraZ - receivers[0].position.z, cameraZ - receivers[1].position.z, cameraZ - receivers[2].position.z);
				}
			}

			if(distToRec > 11)
			{
				 // Past 11 units the camera tilts up by 0.27 degree per unit. For example,
				 // targetXrotation 43 and distance 30 gives 34.9, clamped between minXrotation 30
				 // and targetXrotation.
				 xAngle = Mathf.Clamp(targetXrotation - (distToRec*0.27f), minXrotation, targetXrotation);
			}
		}
		else if(isRun)
		{
			// Runs scale the offense gameplay preset; for example, classic gives pitch 34.4,
			// offset 9.84 and height 7.93. Other perspective values leave the framing unchanged.
			if(perspective == 0) //Classic 
			{
				xAngle = 0.8f * gamePlayRot_off;
				zOffset = 0.8f * gamePlayZ_off;
				targetY = 0.65f * gamePlayY_off;
			}
			else if(perspective == 1) // Spread
			{
				xAngle = 0.85f * gamePlayRot_off;
				zOffset = 0.85f * gamePlayZ_off;
				targetY = 0.7f * gamePlayY_off;
			}
		}
		else
		{
			//Reset the camera
			xAngle = targetXrotation;
		}

		if(isUserOffense)
		{
			yAngle = 0f;
		}
		else
		{
			yAngle = 180f;
		}

		//Rotate after the LOS
		float xRot = Mathf.SmoothDampAngle(cameraTransform.localEulerAngles.x, xAngle, ref rotVelocity.x, smoothTimeCam);
		// SmoothDampAngle handles the wrap at 360 degrees, so easing between 0 and 180 stays
		// continuous.
		float yRot = Mathf.SmoothDampAngle(cameraTransform.localEulerAngles.y, yAngle, ref rotVelocity.y, smoothRotTime);

		cameraTransform.localEulerAngles = new Vector3(xRot, yRot, 0f);

		if(is_to)
		{
			// Time.deltaTime is scaled by the 0.1 time scale set in zoomIn, so the 0.3 interval
			// lasts about 3 real seconds before normal speed returns.
			toTimer += Time.deltaTime;
			transform.LookAt(footballTransform);

			if(toTimer > tunoverInterval)
			{
				Time.timeScale = 1f;
				is_to = false;
				playManager pmScript = GameObject.FindWithTag("playManager").GetComponent<playManager>();
				pmScript.endCrowdControl();
			}

		}
	}

	//This is beginning of play mode
	public void resetCamera()
	{
		// Only the pitch target is reset; the position targets keep their current preset.
		xAngle = targetXrotation; //Resets the camera xRotation after the kickoff
		distToRec = 0;
		isPass = false;
		isRun = false;
	}

	public void playSelectSettings(bool kick, int index)
	{
		isKick = kick;
		kickIndex = index;

		if(isKick)
		{
			switch(kickIndex)
			{
				case 1: //Punt
					targetXrotation = playSelecRot_punt;
					targetY = playSelectY_punt;
					zOffset = playSelectZ_punt;
					break;
				case 2: //FG
					targetXrotation = playSelecRot_fg;
					targetY = playSelectY_fg;
					zOffset = playSelectZ_fg;
					break;
				case 3: //KO
					targetXrotation = playSelecRot_ko;
					targetY = playSelectY_ko;
					zOffset = playSelectZ_ko;
					break;
			}
		}
		else if(isUserOffense)
		{
			targetXrotation = playSelecRot_off;
			targetY = playSelectY_off;
			zOffset = playSelectZ_off;
		}
		else
		{
			targetXrotation = playSelecRot_def;
			targetY = playSelectY_def;
			zOffset = playSelectZ_def;
		}

		distToRec = 0;
		isPass = false;
		isRun = false;
	}

	public void gamePlaySettings(bool kick, int index)
	{
		isKick = kick;
		kickIndex = index;

		if(isKick)
		{
			
			switch(kickIndex)
			{
				case 1: //Punt
					targetXrotation = gamePlayRot_punt;
					targetY = gamePlayY_punt;
					zOffset = gamePlayZ_punt;
					break;
				case 2: //FG
					targetXrotation = gamePlayRot_fg;
					targetY = gamePlayY_fg;
					zOffset = gamePlayZ_fg;
					break;
				case 3: //KO
					targetXrotation = gamePlayRot_ko;
					targetY = gamePlayY_ko;
					zOffset = gamePlayZ_ko;

					targetXrotation = playSelecRot_ko;
					targetY = playSelectY_ko;
					zOffset = playSelectZ_ko;
					break;
			}
		}
		else if(isUserOffense)
		{
			targetXrotation = gamePlayRot_off;
			targetY = gamePlayY_off;
			zOffset = gamePlayZ_off;
		}
		else
		{
			targetXrotation = gamePlayRot_def;
			targetY = gamePlayY_def;
			zOffset = gamePlayZ_def;
		}

		distToRec = 0;
		isPass = false;
		isRun = false;

		// This value stays in effect when called from loadCameraPref; zoomIn replaces it right
		// after calling this method.
		smoothTimeCam = 2.0f;
		smoothRotTime = 0.5f;


	}

	//Called on the "OnSnap" event
	public void zoomOut()
	{

		// Reapplies the play-select preset for the current kick state, then uses 0.5 s for both
		// smoothing times.
		playSelectSettings(isKick, kickIndex);

			smoothTimeCam = 0.5f;
			smoothRotTime = smoothTimeCam;

	}

	//Called on the "BallStopped"
	public void zoomIn(bool turnover)
	{
		if(!turnover)
		{
			gamePlaySettings(isKick, kickIndex);
		}
		else
		{
			// A turnover drops the kick preset and frames a normal offense or defense play. It
			// then switches to 0.1 s position smoothing with slow motion.
			gamePlaySettings(false, 0);
		}

		//Slow Camera effect on turnover
		if(!turnover)
		{
			smoothTimeCam = 0.5f;
			smoothRotTime = smoothTimeCam;
		}
		else
		{
			smoothRotTime = 0.3f;
			smoothTimeCam = 0.1f;

			//Start the turnover slow effects
			toTimer = 0f;
			is_to = true;
			Time.timeScale = 0.1f;
		}
	}

	public void snapDone()
	{
		//Recalculatee the zOffset
		if(isUserOffense)
		{
			// Keeps the current gap between ball and camera target as the new offset, so resuming
			// z-follow causes no jump.
			zOffset = footballTransform.position.z - targetZ;
		}
		else
		{
			zOffset = targetZ - footballTransform.position.z;
		}

		
		followZ_enabled = true;
	}

	public void loadCameraPref()
	{
		perspective = PlayerPrefs.GetInt("cameraPref");

		// Any stored value other than 0 or 1 falls back to classic.
		if(perspective != 0 && perspective != 1)
		{
			perspective = 0;
		}

		Camera myCam = GetComponent<Camera>();


		// Both cases leave playSelecRot_off and gamePlayRot_def at their initial values.
		switch(perspective)
		{
			case 0: //Classic
				myCam.fieldOfView = 44f;

				gamePlayRot_off = 43f;
				playSelectY_off = 24.1f;
				playSelectZ_off = 9.9f;
				gamePlayY_off = 12.2f;
				gamePlayZ_off = 12.3f;
				
				playSelecRot_def = 46f;
				playSelectY_def = 21.4f;
				playSelectZ_def = 18f;
				gamePlayY_def = 11.2f;
				gamePlayZ_def = 10f;
				
				playSelecRot_punt = 49.6f;
				playSelectY_punt = 21.1f;
				playSelectZ_punt = 23.7f;
				
				gamePlayRot_punt = 23.25f;
				gamePlayY_punt = 6.5f;
				gamePlayZ_punt = 22.3f;
				
				playSelecRot_fg = 39.7f;
				playSelectY_fg = 5.5f;
				playSelectZ_fg = 21.2f;

				gamePlayRot_fg = 18f;
				gamePlayY_fg = 5.5f;
				gamePlayZ_fg = 20f;

				gamePlayRot_fg_def = 39.7f;
				gamePlayY_fg_def = 18.4f;
				gamePlayZ_fg_def = 20f;

				playSelecRot_ko = 31.3f;
				playSelectY_ko = 11.8f;
				playSelectZ_ko = 15.1f;

				gamePlayRot_ko = 18.3f;
				gamePlayY_ko = 9.1f;
				gamePlayZ_ko = 17.1f;
				break;
			case 1:
				myCam.fieldOfView = 34f;

				gamePlayRot_off = 43f;
				playSelectY_off = 31f;
				playSelectZ_off = 14f;
				gamePlayY_off = 19.4f;
				gamePlayZ_off = 17.9f;
				
				playSelecRot_def = 62.8f;
				playSelectY_def = 27.1f;
				playSelectZ_def = 9.6f;
				gamePlayY_def = 19.4f;
				gamePlayZ_def = 17.9f;

				playSelecRot_punt = 49.6f;
				playSelectY_punt = 21.1f;
				playSelectZ_punt = 23.7f;
				
				gamePlayRot_punt = 23.25f;
				gamePlayY_punt = 9.1f;
				gamePlayZ_punt = 25.4f;
				
				playSelecRot_fg = 39.7f;
				playSelectY_fg = 15f;
				playSelectZ_fg = 21.2f;
				
				gamePlayRot_fg = 16.4f;
				gamePlayY_fg = 9.1f;
				gamePlayZ_fg = 26.4f;
				
				gamePlayRot_fg_def = 39.7f;
				gamePlayY_fg_def = 18.4f;
				gamePlayZ_fg_def = 22.4f;
				
				playSelecRot_ko = 31.3f;
				playSelectY_ko = 20.5f;
				playSelectZ_ko = 26f;
				
				gamePlayRot_ko = 18.3f;
				gamePlayY_ko = 9.1f;
				gamePlayZ_ko = 17.1f;
				
				break;
		}

		// Applies the newly loaded presets at once for the current kick state.
		gamePlaySettings(isKick, kickIndex);
	}

}
