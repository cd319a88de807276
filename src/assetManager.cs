/*
 * Loads a computer-opponent team's name, jersey and pant colors, ten skill values and run-to-pass
 * ratio from saved preference arrays, and loads the user's team name and colors from plain
 * preference keys. In the team info scene, setTeamInfo loads the team at teamIndex, recolors the
 * close and far player models through shared materials, turns skills into bar fill fractions,
 * saves the index and sends fadeInNow. nextTeam, previousTeam and reloadTeam restart setTeamInfo.
 * In the game scene, Awake reads the saved index and finds the playManager. The load and set
 * methods then pass the loaded fields into playManager in stages, and each stage ends by sending
 * an event to the PlayMaker FSM on the same object. The loaded fields are shared state: loadAIteam
 * or loadUserteam must finish before any method that reads them runs.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using TMPro;

public class assetManager : MonoBehaviour {

	[Header("Gui Setup")]

	public bool isTeamInfoScene;
	public bool isGameScene;
	public GameObject playerClose;
	public GameObject helmetClose;
	public GameObject playerFar;
	public GameObject helmetFar;
	public Image helmetGraphic;

	/// <summary>
	/// Overwritten from the graphicsPref preference every time setTeamInfo shows a team.
	/// </summary>
	public int graphicsDetailLevel;
	
	/// <summary>
	/// Position read from every saved team array; it comes from currentAIteam in the game scene, is
	/// cycled by the team buttons, or is set by loadTeamInfo.
	/// </summary>
	private int teamIndex;

	public TextMeshProUGUI team_name_label;

	public PlayMakerFSM ai_rec_skl_fsm;
	/// <summary>
	/// Each fill amount pairs with the FSM above it: load_ai_akills sets it to that skill divided
	/// by maxSkills, clamped to 0–1, before the FSM gets animateSkill.
	/// </summary>
	public float ai_rec_fill_amt;
	public PlayMakerFSM ai_passAcc_skl_fsm;
	public float ai_passAcc_fill_amt;
	public PlayMakerFSM ai_passPow_skl_fsm;
	public float ai_passPow_fill_amt;
	public PlayMakerFSM ai_pass_iq_skl_fsm;
	public float ai_pass_iq_fill_amt;
	public PlayMakerFSM ai_passDef_skl_fsm;
	public float ai_passDef_fill_amt;
	public PlayMakerFSM ai_defLine_skl_fsm;
	public float ai_defLine_fill_amt;
	public PlayMakerFSM ai_offLine_skl_fsm;
	public float ai_offLine_fill_amt;
	public PlayMakerFSM ai_tackle_skl_fsm;
	public float ai_tackle_fill_amt;
	public PlayMakerFSM ai_rush_skl_fsm;
	public float ai_rush_fill_amt;
	public PlayMakerFSM ai_kick_skl_fsm;
	public float ai_kick_fill_amt;

	[Header("Variables")] 
	public string aiTeamName;
	public string userTeamName;
	public Color aiJerseyColor;
    public Color aiPantColor;
    public Color userJerseyColor;
    public Color userPantColor;
	/// <summary>
	/// Slots used by setSharedMaterials are 0/1 for the far stripe and helmet (user/AI), 2/3 for
	/// limbs, 4 for skin and, in the standard set only, 5/6 for the close-up stripe. standardShared
	/// therefore needs at least 7 entries and mobileShared at least 5.
	/// </summary>
	public Material[] mobileShared;
	public Material[] standardShared;


    /// <summary>
    /// Only assigned in Awake when isGameScene is set; all league-game methods below dereference
    /// it.
    /// </summary>
    private playManager pmScript;
	/// <summary>
	/// The 50 is replaced in Awake by the totalTeams preference; this count sizes every array read
	/// and bounds the team cycling.
	/// </summary>
	private int numberOfTeams = 50;
    public int aiRecSkill;
    public int aiPassAccSkill;
    public int aiPassPowSkill;
    public int aiPassIqSkill;
    public int aiPassDefSkill;
    public int aiDefLineSkill;
    public int aiOffLineSkill;
    public int aiTackleSkill;
    public int aiRushSkill;
    public int aiKickSkill;
    /// <summary>
    /// The saved integer ratio divided by 1000; it is handed to playManager but not saved back to
    /// preferences.
    /// </summary>
    private float runToPass_fl;
	/// <summary>
	/// Denominator for every skill fill fraction.
	/// </summary>
	public int maxSkills;

	private PlayMakerFSM assetManagerFSM;



	// Use this for initialization
	void Awake () {
		if (isGameScene) {
			// Game scene only: restores the team chosen in the team info scene, which setTeamInfo
			// saved under this key.
			teamIndex = PlayerPrefs.GetInt ("currentAIteam");
		}
		
		assetManagerFSM = GetComponent<PlayMakerFSM> ();

		if (isGameScene) {
			// Requires an object tagged playManager in the scene; without one, the GetComponent
			// call fails here.
			pmScript = GameObject.FindWithTag ("playManager").GetComponent<playManager> ();
		}
		// These run in every scene, and a missing key reads as 0 for both values.
		numberOfTeams = PlayerPrefs.GetInt ("totalTeams");
		maxSkills = PlayerPrefs.GetInt ("savedMaxSkillLevels");
		print (numberOfTeams);
	}

	public IEnumerator loadAIteamCoroutine(){
		// Waits for loadAIteam to finish all its frames, so the FSM hears aiTeamLoaded only once
		// every AI field is set.
		yield return StartCoroutine (loadAIteam ());
		assetManagerFSM.Fsm.Event ("aiTeamLoaded");
	}

    /// <summary>
    /// Reads one parallel string array per attribute and picks the entry at teamIndex from each,
    /// spreading the parsing over several frames.
    /// </summary>
    public IEnumerator loadAIteam() {
        //Load AI team name
        string[] teamNamesArray = PlayerPrefsX.GetStringArray("teamNames", "empty", numberOfTeams);
        //Load AI team color1
        string[] aiJerseyColor_r = PlayerPrefsX.GetStringArray("jersey_r", "empty", numberOfTeams);
        string[] aiJerseyColor_g = PlayerPrefsX.GetStringArray("jersey_g", "empty", numberOfTeams);
        string[] aiJerseyColor_b = PlayerPrefsX.GetStringArray("jersey_b", "empty", numberOfTeams);
        //Load AI team color2
        string[] aiPantColor_r = PlayerPrefsX.GetStringArray("pants_r", "empty", numberOfTeams);
        string[] aiPantColor_g = PlayerPrefsX.GetStringArray("pants_g", "empty", numberOfTeams);
        string[] aiPantColor_b = PlayerPrefsX.GetStringArray("pants_b", "empty", numberOfTeams);
        //Load skill levels
        string[] receiveSkillArray = PlayerPrefsX.GetStringArray("receiveSkill", "empty", numberOfTeams);
        string[] passAccSkillArray = PlayerPrefsX.GetStringArray("passAccSkill", "empty", numberOfTeams);
        string[] passPowSkillArray = PlayerPrefsX.GetStringArray("passPowSkill", "empty", numberOfTeams);
        string[] passIqSkillArray = PlayerPrefsX.GetStringArray("passIQSkill", "empty", numberOfTeams);
        string[] passDefSkillArray = PlayerPrefsX.GetStringArray("passDefenseSkill", "empty", numberOfTeams);
        string[] defLineSkillArray = PlayerPrefsX.GetStringArray("defLineSkill", "empty", numberOfTeams);
        string[] offLineSkillArray = PlayerPrefsX.GetStringArray("offLineSkill", "empty", numberOfTeams);
        string[] tackleSkillArray = PlayerPrefsX.GetStringArray("tackleSkill", "empty", numberOfTeams);
        string[] rushingSkillArray = PlayerPrefsX.GetStringArray("rushingSkill", "empty", numberOfTeams);
        string[] kickSkillArray = PlayerPrefsX.GetStringArray("kickingSkill", "empty", numberOfTeams);
        string[] aiRunToPassArray = PlayerPrefsX.GetStringArray("runToPassRatio", "empty", numberOfTeams);

        // Every array is read at the same teamIndex, so all saved arrays must list teams in one
        // order; an index past an array's end throws.
        aiTeamName = teamNamesArray[teamIndex];

        // int.Parse throws on any entry that is not an integer, which ends the coroutine and
        // leaves the remaining fields as they were.
        int aiJersey_r = int.Parse(aiJerseyColor_r[teamIndex]);
        int aiJersey_g = int.Parse(aiJerseyColor_g[teamIndex]);
        int aiJersey_b = int.Parse(aiJerseyColor_b[teamIndex]);
        // The channels become floats before dividing so the result is not integer division, which
        // would turn any channel below 255 into 0.
        float aiJers_r_fl = aiJersey_r;
        float aiJers_g_fl = aiJersey_g;
        float aiJers_b_fl = aiJersey_b;
        // Stored channels are integers from 0 to 255.
        aiJerseyColor = new Color(aiJers_r_fl / 255, aiJers_g_fl / 255, aiJers_b_fl / 255);

        int aiPant_r = int.Parse(aiPantColor_r[teamIndex]);
        int aiPant_g = int.Parse(aiPantColor_g[teamIndex]);
        int aiPant_b = int.Parse(aiPantColor_b[teamIndex]);
        float aiPant_r_fl = aiPant_r;
        float aiPant_g_fl = aiPant_g;
        float aiPant_b_fl = aiPant_b;
        aiPantColor = new Color(aiPant_r_fl / 255, aiPant_g_fl / 255, aiPant_b_fl / 255);

        // Callers must yield on this coroutine to completion before reading skills, because the
        // skills are only set after this frame break.
        yield return null;

        aiRecSkill = int.Parse(receiveSkillArray[teamIndex]);
        aiPassAccSkill = int.Parse(passAccSkillArray[teamIndex]);
        aiPassPowSkill = int.Parse(passPowSkillArray[teamIndex]);
        aiPassIqSkill = int.Parse(passIqSkillArray[teamIndex]);
        aiPassDefSkill = int.Parse(passDefSkillArray[teamIndex]);
        aiDefLineSkill = int.Parse(defLineSkillArray[teamIndex]);
        aiOffLineSkill = int.Parse(offLineSkillArray[teamIndex]);
        aiTackleSkill = int.Parse(tackleSkillArray[teamIndex]);
        aiRushSkill = int.Parse(rushingSkillArray[teamIndex]);
        aiKickSkill = int.Parse(kickSkillArray[teamIndex]);

        yield return null;

        int runToPass = int.Parse(aiRunToPassArray[teamIndex]);
        runToPass_fl = runToPass;
        // A saved 650 becomes 0.65; the float conversion on the previous line keeps this from
        // truncating to 0.
        runToPass_fl = runToPass_fl / 1000;
        yield return null;
    }

    /// <summary>
    /// Starts from the first team without stopping other coroutines, unlike the team buttons.
    /// </summary>
    public void setInitialTeam() {
        teamIndex = 0;
        StartCoroutine(setTeamInfo(teamIndex));
    }

    public void nextTeam() {
        teamIndex++;
        // With 50 teams, moving past index 49 wraps around to 0.
        if (teamIndex > (numberOfTeams - 1)) {
            teamIndex = 0;
        }
        // A load still running for the team shown before is dropped, so only this one finishes.
        StopAllCoroutines();
        StartCoroutine(setTeamInfo(teamIndex));
        print(teamIndex);
    }

    public void previousTeam() {
        teamIndex--;
        // Stepping back from index 0 wraps to the last team, index 49 when there are 50 teams; the
        // restart then works as in nextTeam.
        if (teamIndex < 0) {
            teamIndex = (numberOfTeams - 1);
        }
        StopAllCoroutines();
        StartCoroutine(setTeamInfo(teamIndex));
        print(teamIndex);
    }

    /// <summary>
    /// Shows the current team again from scratch, rereading its data and the graphics preference.
    /// </summary>
    public void reloadTeam() {
        StopAllCoroutines();
        StartCoroutine(setTeamInfo(teamIndex));
        print(teamIndex);
    }

    /// <summary>
    /// Recolors a player model and its helmet by writing colors into shared materials and placing
    /// those materials in the model's three material slots: 0 holds limbs in color1, 1 holds skin
    /// and 2 holds the stripe in color2. A level of 0 or 1 uses standardShared and any higher level
    /// uses mobileShared. The user and AI teams use separate materials so both can be shown at
    /// once. Because the materials are shared, changing a color also changes every renderer that
    /// uses the same material.
    /// </summary>
    public void setSharedMaterials(GameObject skinnedMeshParent, GameObject helmet, int level, Color color1, Color color2, bool isCloseup, bool isUserTeam) {

        // The parent must have a child named Player that carries a SkinnedMeshRenderer, and that
        // renderer needs at least three material slots.
        GameObject sknMesh = skinnedMeshParent.transform.Find("Player").gameObject;
        SkinnedMeshRenderer skinnedMesh = sknMesh.GetComponent<SkinnedMeshRenderer>();
        MeshRenderer capMesh = helmet.GetComponent<MeshRenderer>();

        Material[] sharedMaterials = skinnedMesh.sharedMaterials;


        Color limbColor = color1;
        // The skin color is read from slot 1 before that slot is replaced, so the model's current
        // skin tone carries over to the shared skin material.
        Color skinColor = sharedMaterials[1].color;
        Color stripeColor = color2;

        //setup standard shared materials
        if (level <= 1) {

            //set shared material colors
            if (isUserTeam) {
                // User team: limbs use 2, the far stripe and helmet use 0, and the close-up stripe
                // uses 5.
                standardShared[2].color = limbColor;
                standardShared[0].color = stripeColor;
                standardShared[5].color = stripeColor;
                sharedMaterials[0] = standardShared[2];
                // Only the standard set has its own close-up stripe material; both stripe
                // materials get the same color.
                if (isCloseup) {
                    sharedMaterials[2] = standardShared[5];
                } else {
                    sharedMaterials[2] = standardShared[0];
                }
                capMesh.sharedMaterial = standardShared[0];
            } else {
                // AI team: limbs use 3, the far stripe and helmet use 1, and the close-up stripe
                // uses 6.
                standardShared[3].color = limbColor;
                standardShared[1].color = stripeColor;
                standardShared[6].color = stripeColor;
                sharedMaterials[0] = standardShared[3];
                if (isCloseup) {
                    sharedMaterials[2] = standardShared[6];
                } else {
                    sharedMaterials[2] = standardShared[1];
                }
                capMesh.sharedMaterial = standardShared[1];
            }

            // Both teams share skin material 4, so whichever model is recolored last sets its
            // color.
            standardShared[4].color = skinColor;
            sharedMaterials[1] = standardShared[4];

            //setup mobile shared materials
        } else {

            //set shared material colors
            if (isUserTeam) {
                // The mobile set has no close-up variant, so slot 2 and the helmet share one
                // material.
                mobileShared[2].color = limbColor;
                mobileShared[0].color = stripeColor;
                sharedMaterials[0] = mobileShared[2];
                sharedMaterials[2] = mobileShared[0];
                capMesh.sharedMaterial = mobileShared[0];
            } else {
                mobileShared[3].color = limbColor;
                mobileShared[1].color = stripeColor;
                sharedMaterials[0] = mobileShared[3];
                sharedMaterials[2] = mobileShared[1];
                capMesh.sharedMaterial = mobileShared[1];
            }

            mobileShared[4].color = skinColor;
            sharedMaterials[1] = mobileShared[4];

        }

        //update sharedMaterials
        skinnedMesh.sharedMaterials = sharedMaterials;

    }

    /// <summary>
    /// Does nothing outside the team info scene. The team data is loaded from the teamIndex field,
    /// not from the argument.
    /// </summary>
    IEnumerator setTeamInfo(int index) {

        if (isTeamInfoScene) {

            //Load AI team name data
            yield return StartCoroutine(loadAIteam());

            team_name_label.SetText(aiTeamName);
            // The helmet icon takes the pant color, which is also the stripe and helmet color on
            // the models.
            helmetGraphic.color = aiPantColor;

            graphicsDetailLevel = PlayerPrefs.GetInt("graphicsPref");
            //determine desired shader lave
            //0 = highest, 1 = medium, 2 = mobile
            int shaderSetting = 0;
            // graphicsPref 0 maps to level 2, which setSharedMaterials handles with the mobile
            // set; any other value maps to 0, which uses the standard set.
            if (graphicsDetailLevel == 0) {
                shaderSetting = 2;
            } else {
                shaderSetting = 0;
            }


            //Load and set closeup materials
            setSharedMaterials(playerClose, helmetClose, shaderSetting, aiJerseyColor, aiPantColor, true, false);
            //Load and set farclip materials
            setSharedMaterials(playerFar, helmetFar, shaderSetting, aiJerseyColor, aiPantColor, false, false);

            //Animate skill levels
            yield return StartCoroutine(load_ai_akills(index));
            // Saved only after the load has succeeded, so the game scene's Awake picks up the team
            // that is on screen.
            PlayerPrefs.SetInt("currentAIteam", teamIndex);

            // Sent last, after the models are recolored and the skill bar events have fired.
            assetManagerFSM.Fsm.Event("fadeInNow");
        }

    }

    /// <summary>
    /// Turns each skill into a fraction of maxSkills and, in the team info scene, tells each skill
    /// bar FSM to animate.
    /// </summary>
    public IEnumerator load_ai_akills(int aiTeam) {

        float maxSkl_fl = maxSkills;

        float rec_skl_fl = aiRecSkill;
        // For example, a skill of 7 with a maxSkills of 10 gives 0.7, and 12 gives 1. With a
        // maxSkills of 0, any positive skill divides to infinity and clamps to 1.
        ai_rec_fill_amt = Mathf.Clamp(rec_skl_fl / maxSkl_fl, 0.0f, 1.0f);

        float passAcc_skl_fl = aiPassAccSkill;
        ai_passAcc_fill_amt = Mathf.Clamp(passAcc_skl_fl / maxSkl_fl, 0.0f, 1.0f);

        float passPow_skl_fl = aiPassPowSkill;
        ai_passPow_fill_amt = Mathf.Clamp(passPow_skl_fl / maxSkl_fl, 0.0f, 1.0f);

        float pass_iq_skl_fl = aiPassIqSkill;
        ai_pass_iq_fill_amt = Mathf.Clamp(pass_iq_skl_fl / maxSkl_fl, 0.0f, 1.0f);

        float passDef_skl_fl = aiPassDefSkill;
        ai_passDef_fill_amt = Mathf.Clamp(passDef_skl_fl / maxSkl_fl, 0.0f, 1.0f);

        float defLine_skl_fl = aiDefLineSkill;

        ai_defLine_fill_amt = Mathf.Clamp(defLine_skl_fl / maxSkl_fl, 0.0f, 1.0f);

        float offLine_skl_fl = aiOffLineSkill;
        ai_offLine_fill_amt = Mathf.Clamp(offLine_skl_fl / maxSkl_fl, 0.0f, 1.0f);

        float tackle_skl_fl = aiTackleSkill;
        ai_tackle_fill_amt = Mathf.Clamp(tackle_skl_fl / maxSkl_fl, 0.0f, 1.0f);

        float rush_skl_fl = aiRushSkill;
        ai_rush_fill_amt = Mathf.Clamp(rush_skl_fl / maxSkl_fl, 0.0f, 1.0f);

        float kick_skl_fl = aiKickSkill;
        ai_kick_fill_amt = Mathf.Clamp(kick_skl_fl / maxSkl_fl, 0.0f, 1.0f);


        if (isTeamInfoScene) {

            // These events fire only after all ten fill amounts have been set.
            ai_rec_skl_fsm.Fsm.Event("animateSkill");
            ai_passAcc_skl_fsm.Fsm.Event("animateSkill");
            ai_passPow_skl_fsm.Fsm.Event("animateSkill");
            ai_pass_iq_skl_fsm.Fsm.Event("animateSkill");
            ai_passDef_skl_fsm.Fsm.Event("animateSkill");
            ai_defLine_skl_fsm.Fsm.Event("animateSkill");
            ai_offLine_skl_fsm.Fsm.Event("animateSkill");
            ai_tackle_skl_fsm.Fsm.Event("animateSkill");
            ai_rush_skl_fsm.Fsm.Event("animateSkill");
            ai_kick_skl_fsm.Fsm.Event("animateSkill");

        }


        yield return null;

    }

	/// <summary>
	/// Same pattern as the AI wrapper, ending with userTeamLoaded.
	/// </summary>
	public IEnumerator loadUserteamCoroutine(){
		yield return StartCoroutine (loadUserteam ());
		assetManagerFSM.Fsm.Event ("userTeamLoaded");
	}

    #region league game //User, AI, detail setup
    public IEnumerator loadUserteam() {
        // Missing keys read as an empty name and 0 channels, which gives black colors.
        userTeamName = PlayerPrefs.GetString("userTeamName");
        float usrClr1_r = PlayerPrefs.GetFloat("userColor1_r");
        float usrClr1_g = PlayerPrefs.GetFloat("userColor1_g");
        float usrClr1_b = PlayerPrefs.GetFloat("userColor1_b");
        float usrClr2_r = PlayerPrefs.GetFloat("userColor2_r");
        float usrClr2_g = PlayerPrefs.GetFloat("userColor2_g");
        float usrClr2_b = PlayerPrefs.GetFloat("userColor2_b");

        // The saved floats are used directly as 0–1 color channels, without the division by 255
        // applied to the AI team's integer channels.
        userJerseyColor = new Color(usrClr1_r, usrClr1_g, usrClr1_b);
        userPantColor = new Color(usrClr2_r, usrClr2_g, usrClr2_b);

        yield return null;
    }

    public IEnumerator loadStadiumCoroutine() {
        // Waits for playManager's stadium load before reporting stadiumLoaded.
        yield return StartCoroutine(pmScript.loadStadium());
        assetManagerFSM.Fsm.Event("stadiumLoaded");
    }

    /// <summary>
    /// Copies the loaded AI team into playManager, saves the ten skills under keys ending in B,
    /// then calls aiTeamDetail. loadAIteam must have finished first.
    /// </summary>
    public void setAIteamInfo() {
        // AI team detail
        pmScript.aiTeamName = aiTeamName;

        pmScript.aiColor1 = aiJerseyColor;
        pmScript.aiColor2 = aiPantColor;

        pmScript.receiveSKillB = aiRecSkill;
        pmScript.passAccSkillB = aiPassAccSkill;
        pmScript.passPowSkillB = aiPassPowSkill;
        pmScript.passIQteamB = aiPassIqSkill;
        pmScript.passDefenseB = aiPassDefSkill;

        pmScript.defLineSkillB = aiDefLineSkill;
        pmScript.offLineSkillB = aiOffLineSkill;
        pmScript.tackleSkillB = aiTackleSkill;
        pmScript.rushingSkillB = aiRushSkill;
        pmScript.kickingSkillB = aiKickSkill;
        pmScript.runToPassFactor = runToPass_fl;

        // Only the skills are persisted; the name, colors and run-to-pass ratio are set only on
        // playManager.
        PlayerPrefs.SetInt("receiveSKillB", aiRecSkill);
        PlayerPrefs.SetInt("passAccSkillB", aiPassAccSkill);
        PlayerPrefs.SetInt("passPowSkillB", aiPassPowSkill);
        PlayerPrefs.SetInt("passIQteamB", aiPassIqSkill);
        PlayerPrefs.SetInt("passDefenseB", aiPassDefSkill);
        PlayerPrefs.SetInt("defLineSkillB", aiDefLineSkill);
        PlayerPrefs.SetInt("offLineSkillB", aiOffLineSkill);
        PlayerPrefs.SetInt("tackleSkillB", aiTackleSkill);
        PlayerPrefs.SetInt("rushingSkillB", aiRushSkill);
        PlayerPrefs.SetInt("kickingSkillB", aiKickSkill);

        // Called after every field above is set, so aiTeamDetail sees the complete AI team.
        pmScript.aiTeamDetail();
        assetManagerFSM.Fsm.Event("aiSkillsSet");
    }

    /// <summary>
    /// Hands the user team's name and colors to playManager before calling userTeamDetail;
    /// loadUserteam must have finished first.
    /// </summary>
    public void setUserteamInfo() {
        //user team detail
        pmScript.userColor1 = userJerseyColor;
        pmScript.userColor2 = userPantColor;
        pmScript.userTeamName = userTeamName;

        pmScript.userTeamDetail();
        assetManagerFSM.Fsm.Event("userSkillsSet");
    }

    public void setGameDetail() {
        // Passes the raw graphicsPref value to playManager, without the remapping that setTeamInfo
        // applies.
        pmScript.setGameDetail(PlayerPrefs.GetInt("graphicsPref"));
        assetManagerFSM.Fsm.Event("gameDetailSet");
    }

    public void beginGame() {
        pmScript.beginGame();
        assetManagerFSM.Fsm.Event("beginGame");
    }
    #endregion

    #region training load AI
    /// <summary>
    /// Training entry point: it loads the team at the given index without touching the UI or
    /// sending an FSM event.
    /// </summary>
    public IEnumerator loadTeamInfo(int passThru) {

        teamIndex = passThru;

        yield return StartCoroutine(loadAIteam());
        print("loaded ai team " + teamIndex);
        yield return null;
    }

    #endregion

}
