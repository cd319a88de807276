/*
 * Sets up and migrates the game's PlayerPrefs at launch. Awake rewrites the debuggingIndex and
 * simMode flags from two private booleans on every run, so those keys always reflect this build.
 * Start then fills in every default on the first launch, rescales stored skills when
 * maxSkillLevels changes, records the bowl cap and version, and rewrites all play names and tips.
 * initializePrefs and resetPlayer1 are public and write their defaults without any check.
 * displayPrefs gathers a selection of values into allPrefs as text.
 */
using UnityEngine;

public class defaultPlayerPrefs : MonoBehaviour {

	/// <summary>
	/// Copied into debuggingIndex in Awake as 12345 or 0. debugCheck disables its object unless it
	/// reads 12345.
	/// </summary>
	private bool debugging=false;
	private bool simMode=false;
	/// <summary>
	/// Compared in Start with savedMaxSkillLevels. Changing it rescales every stored team skill by
	/// new over old; for example, going from 10 to 12 turns a skill of 5 into 6.
	/// </summary>
	private int maxSkillLevels=12;		//change skill levels here
	/// <summary>
	/// Written to maxBowlContent on the first launch, and again whenever the stored value differs.
	/// </summary>
	private int maxBowlContent=400;  //change number of games total
	
	//changed for published version
	private string versionStr="1.3";
	
	/// <summary>
	/// Filled only by displayPrefs, with one name = value pair per line.
	/// </summary>
	public string allPrefs=string.Empty;

	/// <summary>
	/// Awake runs before any Start among objects loaded with the scene, so debugCheck.Start sees
	/// the flags written here.
	/// </summary>
	void Awake(){
		if(debugging){
			PlayerPrefs.SetInt("debuggingIndex",12345);
		}else{
			PlayerPrefs.SetInt("debuggingIndex",0);
		}
		
		if(simMode){
			PlayerPrefs.SetInt("simMode",12345);
		}else{
			PlayerPrefs.SetInt("simMode",0);
		}
	}
	// Use this for initialization
	void Start () {

		//only initialize the player prefs if the app has never been opened yet
		if(PlayerPrefs.GetInt("openedYet")!=12345){
			// Any stored openedYet other than 12345, including a missing key that reads 0, counts
			// as a first launch.
			initializePrefs();
			PlayerPrefs.SetInt("openedYet",12345);
		}

		//check if max skill level has changed. if so save it and re-adjust skills
		int prevMax=PlayerPrefs.GetInt("savedMaxSkillLevels");
		// An install whose saved skills predate the saved cap reads prevMax 0; the rescale then
		// keeps the skills and only sets the cap.
		if(prevMax!=maxSkillLevels){
			// The rescale reads only its two arguments, so storing the new cap first does not
			// change the result.
			PlayerPrefs.SetInt("savedMaxSkillLevels",maxSkillLevels);
			refactorUserSkills(maxSkillLevels,prevMax);
		}

		//check if max number of bowl games has changed
		int prevMaxBowl=PlayerPrefs.GetInt("maxBowlContent");
		// Only the cap is updated here. currentBowlIndex, maxBowlEarned and the bowl progress keys
		// are left as they are.
		if(prevMaxBowl!=maxBowlContent){
			PlayerPrefs.SetInt("maxBowlContent",maxBowlContent);
		}
		
		//check if new version of app is open
		if(PlayerPrefs.GetString("verString")!=versionStr){
			//has not been reviewed yet
			PlayerPrefs.SetInt("reviewedYet",0);
			//reset number of games played this version
			PlayerPrefs.SetInt("numGamesThisVersion", 0);
		}

		int backButtonQuit=PlayerPrefs.GetInt("backButtonQuit");
		// Any value other than 0 or 1 is reset to 0; a missing key reads 0.
		if(backButtonQuit!=0&&backButtonQuit!=1){
			PlayerPrefs.SetInt("backButtonQuit",0);
		}

		// Runs on every launch, so edited play names and tips reach installs whose prefs were
		// written by an earlier build.
		playDescriptions();

		// Requests 60 frames per second from Unity for the rest of the session.
		Application.targetFrameRate=60;
		// verString is written only at the end of Start, after the comparison above. The reset of
		// reviewedYet and numGamesThisVersion therefore happens once per new versionStr, and a
		// first launch, which reads an empty string, also takes that reset.
		PlayerPrefs.SetString("verString",versionStr);
	}

	/// <summary>
	/// Writes every default without checking what is stored. Calling it later wipes skills, colors,
	/// bowl and training progress, the control layout and the three scene keys.
	/// </summary>
	public void initializePrefs(){
		//set graphics and camera to most neutral setting
		PlayerPrefs.SetInt("cameraPref",0);
		PlayerPrefs.SetInt("backButtonQuit",0);
		PlayerPrefs.SetInt("graphicsPref",1);

		//other preferences
		PlayerPrefs.SetFloat("audioLevel",1);

		PlayerPrefs.SetInt("currentAIteam",0);

		PlayerPrefs.SetInt("isUserOffense",1);
		PlayerPrefs.SetInt("levelOfDiff",0);
		// Recording the current cap here keeps the following Start check from treating a fresh
		// install as a cap change.
		PlayerPrefs.SetInt("savedMaxSkillLevels",maxSkillLevels);
		resetPlayer1();				//resetting users skills
		PlayerPrefs.SetInt("showAllRoutes",0);		//default off

		//seed to the title for all scene progressions
		PlayerPrefs.SetString("lastScene","Title");
		PlayerPrefs.SetString("currentScene","Title");
		PlayerPrefs.SetString("targetScene","Title");
		PlayerPrefs.SetInt("madeTeamYet",0);

		//bowl stuff
		PlayerPrefs.SetInt("maxBowlContent",maxBowlContent);
		// Both of these start at 100. Each of the ten bowl_N_progress keys starts at 1, and the
		// training progress keys below start at 0.
		PlayerPrefs.SetInt("currentBowlIndex",100);
		PlayerPrefs.SetInt("maxBowlEarned",100);
		PlayerPrefs.SetInt("isNewBowl",12345);
		PlayerPrefs.SetInt("bowl_1_progress",1);
		PlayerPrefs.SetInt("bowl_2_progress",1);
		PlayerPrefs.SetInt("bowl_3_progress",1);
		PlayerPrefs.SetInt("bowl_4_progress",1);
		PlayerPrefs.SetInt("bowl_5_progress",1);
		PlayerPrefs.SetInt("bowl_6_progress",1);
		PlayerPrefs.SetInt("bowl_7_progress",1);
		PlayerPrefs.SetInt("bowl_8_progress",1);
		PlayerPrefs.SetInt("bowl_9_progress",1);
		PlayerPrefs.SetInt("bowl_10_progress",1);

		//training stuff
		PlayerPrefs.SetInt("trainingIndex",0);
		PlayerPrefs.SetInt("train_1_progress",0);
		PlayerPrefs.SetInt("train_2_progress",0);
		PlayerPrefs.SetInt("train_3_progress",0);
		PlayerPrefs.SetInt("train_4_progress",0);
		PlayerPrefs.SetInt("train_5_progress",0);
		PlayerPrefs.SetInt("train_6_progress",0);
		PlayerPrefs.SetInt("train_7_progress",0);
		PlayerPrefs.SetInt("train_8_progress",0);
		PlayerPrefs.SetInt("train_9_progress",0);
		PlayerPrefs.SetInt("train_10_progress",0);

		//in game prefs
		PlayerPrefs.SetInt("currentlyInGame",0);
		PlayerPrefs.SetInt("isTeamAoffense",1);

		//control prefs
		PlayerPrefs.SetFloat("joystick_xpos",5.8f);		//default value
		PlayerPrefs.SetFloat("joystick_ypos",7.6f);		//default value
		PlayerPrefs.SetFloat("button1_xpos",30.6f);		//default value
		PlayerPrefs.SetFloat("button1_ypos",7f);		//default value
		PlayerPrefs.SetFloat("button2_xpos",17.7f);		//default value
		PlayerPrefs.SetFloat("button2_ypos",25.8f);		//default value
		PlayerPrefs.SetFloat("button3_xpos",1.8f);		//default value
		PlayerPrefs.SetFloat("button3_ypos",28f);		//default value
		PlayerPrefs.SetFloat("button4_xpos",15.9f);		//default value
		PlayerPrefs.SetFloat("button4_ypos",3.8f);		//default value
		
		Debug.LogWarning("I just initialized player prefs");
		// Flushes the writes to disk at once rather than waiting for Unity to save on quit.
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Resets the player's team: it zeroes all ten skills and restores the two default team colors
	/// read by colorPrefs, the team name, the score and a starting cash of 200. It does not call
	/// PlayerPrefs.Save itself; when called from initializePrefs, the Save at the end of that
	/// method covers these writes.
	/// </summary>
	public void resetPlayer1(){
		//initialize player team skills
		PlayerPrefs.SetInt("receiveSKillA",0);
		PlayerPrefs.SetInt("passAccSkillA",0);
		PlayerPrefs.SetInt("passPowSkillA",0);
		PlayerPrefs.SetInt("passIQteamA",0);
		PlayerPrefs.SetInt("passDefenseA",0);
		PlayerPrefs.SetInt("defLineSkillA",0);
		PlayerPrefs.SetInt("offLineSkillA",0);
		PlayerPrefs.SetInt("tackleSkillA",0);
		PlayerPrefs.SetInt("rushingSkillA",0);
		PlayerPrefs.SetInt("kickingSkillA",0);

		//player 1 default team color
		PlayerPrefs.SetFloat("userColor1_r",.984f);
		PlayerPrefs.SetFloat("userColor1_g",.906f);
		PlayerPrefs.SetFloat("userColor1_b",.906f);
		PlayerPrefs.SetFloat("userColor2_r",0.18f);
		PlayerPrefs.SetFloat("userColor2_g",0.19f);
		PlayerPrefs.SetFloat("userColor2_b",0.235f);
		
		PlayerPrefs.SetString("userTeamName","defaulters");

		//default values
		PlayerPrefs.SetInt("overallScore",0);
		PlayerPrefs.SetInt("inGameCash",200);
	}
	
	/// <summary>
	/// Keys follow a pattern of prefix, number, then _name or _tip. There are six runs, seven
	/// passes, three kicks, eight defenses and three kick defenses.
	/// </summary>
	private void playDescriptions(){
		PlayerPrefs.SetString("run1_name","off-tackle");
		PlayerPrefs.SetString("run1_tip","An outside run toward the wide receiver.");
		PlayerPrefs.SetString("run2_name","bounce");
		PlayerPrefs.SetString("run2_tip","A run just beyond the Offensive line.");
		PlayerPrefs.SetString("run3_name","middle");
		PlayerPrefs.SetString("run3_tip","A run through the Offensive line.");
		PlayerPrefs.SetString("run4_name","sweep");
		PlayerPrefs.SetString("run4_tip","A wide outside run alongside blockers.");
		PlayerPrefs.SetString("run5_name","keeper");
		PlayerPrefs.SetString("run5_tip","A QB run outside toward the wide receiver.");
		PlayerPrefs.SetString("run6_name","pitch");
		PlayerPrefs.SetString("run6_tip","A quick pitch to an outside run.");

		PlayerPrefs.SetString("pass1_name","flat");
		PlayerPrefs.SetString("pass1_tip","2 flat routes and 1 medium post option.");
		PlayerPrefs.SetString("pass2_name","Quick");
		PlayerPrefs.SetString("pass2_tip","1 quick slant, 1 quick hook, and 1 fly option.");
		PlayerPrefs.SetString("pass3_name","cross");
		PlayerPrefs.SetString("pass3_tip","1 outside option and 2 crossing routes.");
		PlayerPrefs.SetString("pass4_name","comeback");
		PlayerPrefs.SetString("pass4_tip","2 comeback routes, and 1 deep fly option.");
		PlayerPrefs.SetString("pass5_name","post");
		PlayerPrefs.SetString("pass5_tip","1 post route, 1 crossing route, and 1 corner option.");
		PlayerPrefs.SetString("pass6_name","fly");
		PlayerPrefs.SetString("pass6_tip","3 deep fly routes.");
		PlayerPrefs.SetString("pass7_name","slants");
		PlayerPrefs.SetString("pass7_tip","3 slant routes.");

		PlayerPrefs.SetString("kick1_name","punt");
		PlayerPrefs.SetString("kick1_tip","Drop kick the ball down the field.");
		PlayerPrefs.SetString("kick2_name","field goal");
		PlayerPrefs.SetString("kick2_tip","A placeheld kick through the uprights will score.");
		PlayerPrefs.SetString("kick3_name","kickoff");
		PlayerPrefs.SetString("kick3_tip","Kickoff the ball down the field.");

		PlayerPrefs.SetString("def1_name","cover2");
		PlayerPrefs.SetString("def1_tip","A balanced defense against a run or pass.");
		PlayerPrefs.SetString("def2_name","cover1");
		PlayerPrefs.SetString("def2_tip","Defend against the run and short pass.");
		PlayerPrefs.SetString("def3_name","cover2 blitz");
		PlayerPrefs.SetString("def3_tip","Put pressure on the quarterback.");
		PlayerPrefs.SetString("def4_name","outside zones");
		PlayerPrefs.SetString("def4_tip","Defend against the outside run and pass.");
		PlayerPrefs.SetString("def5_name","cover3");
		PlayerPrefs.SetString("def5_tip","Defend against the long pass.");
		PlayerPrefs.SetString("def6_name","goal line");
		PlayerPrefs.SetString("def6_tip","Defend in a short yard situation.");
		PlayerPrefs.SetString("def7_name","all zone");
		PlayerPrefs.SetString("def7_tip","All zone defense, no man to man.");
		PlayerPrefs.SetString("def8_name","goal line2");
		PlayerPrefs.SetString("def8_tip","Pass defense for a short yard situation.");

		PlayerPrefs.SetString("defkick1_name","punt return");
		PlayerPrefs.SetString("defkick1_tip","Punt return");
		PlayerPrefs.SetString("defkick2_name","field goal block");
		PlayerPrefs.SetString("defkick2_tip","Field goal block");
		PlayerPrefs.SetString("defkick3_name","kickoff return");
		PlayerPrefs.SetString("defkick3_tip","Kickoff return");
	}
	
	public void displayPrefs(){
		// Assigns rather than appends on the first line, so each call rebuilds allPrefs from
		// scratch. Values are only read here, and keys not yet stored, such as isGameUnlocked or
		// teamA_score, show as 0.
		allPrefs="debuggingIndex = "+PlayerPrefs.GetInt("debuggingIndex")+"\n";
		allPrefs+="simMode = "+PlayerPrefs.GetInt("simMode")+"\n";
		allPrefs+="openedYet = "+PlayerPrefs.GetInt("openedYet")+"\n";
		allPrefs+="cameraPref = "+PlayerPrefs.GetInt("cameraPref")+"\n";
		allPrefs+="isGameUnlocked = "+PlayerPrefs.GetInt("isGameUnlocked")+"\n";
		allPrefs+="graphicsPref = "+PlayerPrefs.GetInt("graphicsPref")+"\n";
		allPrefs+="audioLevel = "+PlayerPrefs.GetFloat("audioLevel")+"\n";
		allPrefs+="levelOfDiff = "+PlayerPrefs.GetInt("levelOfDiff")+"\n";
		allPrefs+="savedMaxSkillLevels = "+PlayerPrefs.GetInt("savedMaxSkillLevels")+"\n";

		allPrefs+="receiveSKillA = "+PlayerPrefs.GetInt("receiveSKillA")+"\n";
		allPrefs+="passAccSkillA = "+PlayerPrefs.GetInt("passAccSkillA")+"\n";
		allPrefs+="passPowSkillA = "+PlayerPrefs.GetInt("passPowSkillA")+"\n";
		allPrefs+="passIQteamA = "+PlayerPrefs.GetInt("passIQteamA")+"\n";
		allPrefs+="passDefenseA = "+PlayerPrefs.GetInt("passDefenseA")+"\n";
		allPrefs+="defLineSkillA = "+PlayerPrefs.GetInt("defLineSkillA")+"\n";
		allPrefs+="offLineSkillA = "+PlayerPrefs.GetInt("offLineSkillA")+"\n";
		allPrefs+="tackleSkillA = "+PlayerPrefs.GetInt("tackleSkillA")+"\n";
		allPrefs+="rushingSkillA = "+PlayerPrefs.GetInt("rushingSkillA")+"\n";
		allPrefs+="kickingSkillA = "+PlayerPrefs.GetInt("kickingSkillA")+"\n";

		allPrefs+="userColor1_r = "+PlayerPrefs.GetFloat("userColor1_r")+"\n";
		allPrefs+="userColor1_g = "+PlayerPrefs.GetFloat("userColor1_g")+"\n";
		allPrefs+="userColor1_b = "+PlayerPrefs.GetFloat("userColor1_b")+"\n";
		allPrefs+="userColor2_r = "+PlayerPrefs.GetFloat("userColor2_r")+"\n";
		allPrefs+="userColor2_g = "+PlayerPrefs.GetFloat("userColor2_g")+"\n";
		allPrefs+="userColor2_b = "+PlayerPrefs.GetFloat("userColor2_b")+"\n";
		
		allPrefs+="userTeamName = "+PlayerPrefs.GetString("userTeamName")+"\n";
		allPrefs+="isUserOffense = "+PlayerPrefs.GetInt("isUserOffense")+"\n";

		allPrefs+="teamA_score = "+PlayerPrefs.GetInt("teamA_score")+"\n";
		allPrefs+="teamB_score = "+PlayerPrefs.GetInt("teamB_score")+"\n";

	}
	
	//update all player skills by the ratio of the new and previous max levels
	//changing max level of skill
	//increase or decrease
	private void refactorUserSkills(int newMaxLevel, int previousMaxLevel){
		// The ints are converted to float before dividing, so 12 over 10 gives 1.2 rather than the
		// integer 1.
		float n=newMaxLevel;
		float p=previousMaxLevel;
		// With no saved previous cap (0) the skills are kept as they are.
		float ratio=p>0 ? n/p : 1f;

		// Every skill is scaled by the same ratio. Going from 12 to 10 gives about 0.833, so a
		// skill of 7 becomes round(5.83) = 6.
		refactor("receiveSKillA",ratio);
		refactor("passAccSkillA",ratio);
		refactor("passPowSkillA",ratio);
		refactor("passIQteamA",ratio);
		refactor("passDefenseA",ratio);
		refactor("defLineSkillA",ratio);
		refactor("offLineSkillA",ratio);
		refactor("tackleSkillA",ratio);
		refactor("rushingSkillA",ratio);
		refactor("kickingSkillA",ratio);
		print("Skill levels were re-adjusted to new max skill level attainable");
	}
	
	//helper that does the multiplication
	private void refactor(string key,float ratio){
		// A missing key reads 0 and stays 0 after scaling.
		int v=PlayerPrefs.GetInt(key);

		// Mathf.RoundToInt sends a product ending exactly in .5 to the nearest even integer. For
		// example, halving the cap turns a skill of 5 into 2, not 3.
		PlayerPrefs.SetInt(key,Mathf.RoundToInt(v*ratio));
		print(key+" new level = "+PlayerPrefs.GetInt(key));
	}

}
