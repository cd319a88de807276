/*
 * Builds the bowl overview screen. loadBowlInfo is a coroutine that loads the user team and then
 * the three AI opponents through the asset manager. It writes a status message for one of three
 * states: new bowl, between games or mid-game. It then fills helmets and names and sends PlayMaker
 * events to show matchup progress, sets up the training panel and fires doneLoading.
 * setupTraining, trainingBuyPress and boughtTraining use bowlDataScript, bowlIndex and bowlName
 * from that load, so they must run after it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine.UI;
using HutongGames.PlayMaker;

public class bowlInfo : MonoBehaviour
{
	private assetManager assetScript;
	private bowlData bowlDataScript;
	private PlayMakerFSM myFSM;
	public TextMeshProUGUI bowlInfoLabel;
	public Image user_helm;
	public TextMeshProUGUI user_name_label;

	public Image aiTeam1_helm;
	public TextMeshProUGUI aiTeam1_name_label;
	public Image aiTeam2_helm;
	public TextMeshProUGUI aiTeam2_name_label;
	public Image aiTeam3_helm;
	public TextMeshProUGUI aiTeam3_name_label;

	public PlayMakerFSM userTeam_fsm;
	public PlayMakerFSM aiTeam1_fsm;
	public PlayMakerFSM aiTeam2_fsm;
	public PlayMakerFSM aiName1_fsm;
	public PlayMakerFSM aiName2_fsm;
	public PlayMakerFSM aiName3_fsm;
	public GameObject team1_checkmark;
	public GameObject team2_checkmark;
	public GameObject team3_checkmark;

	//For in-season training
	public TextMeshProUGUI trainingInfo;
	private int bowlIndex;
	public GameObject trainingCheckmark;
	public Button buyTrainButton;
	public TextMeshProUGUI buyTrainLabel;
	/// <summary>
	/// Set by setupTraining. trainingBuyPress branches on it: 0 is unbought, 1 is purchased and 2
	/// is completed, as the panel text shows.
	/// </summary>
	private int trainProgress;
	public TextMeshProUGUI buyTrainQues;
	/// <summary>
	/// Cached by setupTraining so the purchase prompt and boughtTraining use the same amount.
	/// </summary>
	private int cost;
	public PlayMakerFSM trainMenuFsm;

	private string bowlName = string.Empty;

	void Start()
	{
		
	}

	public IEnumerator loadBowlInfo()
	{
		bowlIndex = PlayerPrefs.GetInt("currentBowlIndex");
		GameObject assetPrefab = GameObject.FindWithTag("assetManager");
		assetScript = assetPrefab.GetComponent<assetManager>();

		//Get the bowlData Script
		GameObject bowlDataPrefab = GameObject.FindWithTag("bowlData");
		bowlDataScript = bowlDataPrefab.GetComponent<bowlData>();

		myFSM = GetComponent<PlayMakerFSM>();

		// The matchup number is clamped to 1..3, so a stored progress of 0 reads as the first
		// matchup and 4 or more as the third.
		int bowlProgress = Mathf.Clamp(bowlDataScript.getBowlProgress(bowlIndex), 1, 3);

		//Get User team Data
		yield return StartCoroutine(assetScript.loadUserteam());

		string userTeam_name = assetScript.userTeamName;
		Color user_helm_col = assetScript.userPantColor;

		//Get ai team1 data
		yield return StartCoroutine(assetScript.loadTeamInfo(bowlDataScript.get_aiIndex(bowlIndex, 1)));

		// assetScript reuses aiTeamName and aiPantColor for every loadTeamInfo call, so each
		// opponent's values are copied into locals before the next load overwrites them.
		string aiTeam1_name = assetScript.aiTeamName;
		Color aiteam1_helm_col = assetScript.aiPantColor;

		//Get ai team2 data
		yield return StartCoroutine(assetScript.loadTeamInfo(bowlDataScript.get_aiIndex(bowlIndex, 2)));

		string aiTeam2_name = assetScript.aiTeamName;
		Color aiteam2_helm_col = assetScript.aiPantColor;


		//Get ai team 3 data
		yield return StartCoroutine(assetScript.loadTeamInfo(bowlDataScript.get_aiIndex(bowlIndex, 3)));

		string aiTeam3_name = assetScript.aiTeamName;
		Color aiteam3_helm_col = assetScript.aiPantColor;


		//Fill in the team Info
		bool isNewBowl = false;
		bool isNewGame = false;

		int maxBowlEarned = PlayerPrefs.GetInt("maxBowlEarned");
		int maxBowlContent = PlayerPrefs.GetInt("maxBowlContent");

		// isNewBowl is checked first, so a new bowl gets the welcome text even when
		// currentlyInGame is 0.
		if(PlayerPrefs.GetInt("isNewBowl") == 12345)
		{
			isNewBowl = true;
		}

		if(PlayerPrefs.GetInt("currentlyInGame") == 0)
		{
			isNewGame = true;
		}

		string infoText = string.Empty;

		bowlName = bowlDataScript.returnBowlName(bowlIndex);

		if(isNewBowl)
		{
			infoText = "Welcome to the " + bowlName + ".";

			if(bowlIndex == 400)
			{
				infoText = infoText + "\nDue to rain expect more turnovers and missed catches.";
			}

			infoText = infoText + "\nYour First Matchup is against " + aiTeam1_name + ".";

			// When maxBowlEarned has reached maxBowlContent and content is at most 1000, the
			// stored bowlInfoText is appended; otherwise the training hint is.
			if(maxBowlEarned >= maxBowlContent && maxBowlContent <= 1000)
			{
				infoText = infoText + PlayerPrefs.GetString("bowlInfoText");
			}
			else
			{
				infoText = infoText + "\nUse game cash to train up your team.";
			}
		}
		else if(isNewGame)
		{
			string nextOpponent = string.Empty;

			// bowlProgress is already clamped to 1..3, so one of these cases always sets the
			// opponent.
			switch(bowlProgress)
			{
				case 1:
					nextOpponent = aiTeam1_name;
					break;
				case 2:
					nextOpponent = aiTeam2_name;
					break;
				case 3:
					nextOpponent = aiTeam3_name;
					break;
			}

			infoText = PlayerPrefs.GetString("bowlInfoText");
			infoText = infoText + "\nYour Next Matchup is against " + nextOpponent + ".";
		}
		else
		{
			// Mid-game, teamA_score belongs to the user and teamB_score to the opponent. For
			// example, 14 and 21 gives "<playingAgainst> leads 21 to 14".
			infoText = "Current Matchup " + userTeam_name + " vs " + PlayerPrefs.GetString("playingAgainst") + ".";
		
			int teamA_score = PlayerPrefs.GetInt("teamA_score");
			int teamB_score = PlayerPrefs.GetInt("teamB_score");

			if(teamA_score < teamB_score)
			{
				infoText = infoText + "\n" + PlayerPrefs.GetString("playingAgainst") + " leads " + teamB_score + " to " + teamA_score + ".";
			}
			else if(teamB_score < teamA_score)
			{
				infoText = infoText + "\n" + userTeam_name + " leads " + teamA_score + " to " + teamB_score + ".";
			}
			else
			{
				infoText = infoText + "\nThe score is tied " + teamA_score + " to " + teamB_score + ".";
			}

			string quarterString = string.Empty;

			// Quarters 0 and 1 both read 1st; a value outside 0..4 leaves the quarter name empty.
			switch(PlayerPrefs.GetInt("quarter"))
			{
				case 0:
					quarterString = "1st";
					break;
				case 1:
					quarterString = "1st";
					break;
				case 2:
					quarterString = "2nd";
					break;
				case 3:
					quarterString = "3rd";
					break;
				case 4:
					quarterString = "4th";
					break;

			}

			infoText = infoText + "\nWith " + PlayerPrefs.GetInt("minutesLeft") + " min left in the " + quarterString + " quarter.";
		}

		bowlInfoLabel.text = infoText;

		yield return null;

		//Set the team UI data
		user_helm.color = user_helm_col;
		user_name_label.text = userTeam_name;
		aiTeam1_helm.color = aiteam1_helm_col;
		aiTeam1_name_label.text = aiTeam1_name;
		aiTeam2_helm.color = aiteam2_helm_col;
		aiTeam2_name_label.text = aiTeam2_name;
		aiTeam3_helm.color = aiteam3_helm_col;
		aiTeam3_name_label.text = aiTeam3_name;

		yield return null;

		// Each step sends the user marker to that matchup, moves earlier opponents into position
		// slots and disables punch on the other names. It shows checkmarks for teams 1 up to
		// progress minus 1.
		switch(bowlProgress)
		{
			case 1:
				userTeam_fsm.Fsm.Event("matchup1");
				aiName2_fsm.Fsm.Event("disablePunch");
				aiName3_fsm.Fsm.Event("disablePunch");

				team1_checkmark.SetActive(false);
				team2_checkmark.SetActive(false);
				team3_checkmark.SetActive(false);
				break;
			case 2:
				userTeam_fsm.Fsm.Event("matchup2");
				aiTeam1_fsm.Fsm.Event("moveToPos1");
				aiName1_fsm.Fsm.Event("disablePunch");
				aiName3_fsm.Fsm.Event("disablePunch");

				team1_checkmark.SetActive(true);
				team2_checkmark.SetActive(false);
				team3_checkmark.SetActive(false);
				break;
			case 3:
				userTeam_fsm.Fsm.Event("matchup3");
				aiTeam1_fsm.Fsm.Event("moveToPos1");
				aiTeam2_fsm.Fsm.Event("moveToPos2");
				aiName1_fsm.Fsm.Event("disablePunch");
				aiName2_fsm.Fsm.Event("disablePunch");

				team1_checkmark.SetActive(true);
				team2_checkmark.SetActive(true);
				team3_checkmark.SetActive(false);
				break;

		}

		yield return null;

		//Set this in playerPrefs for the toggle menu
		PlayerPrefs.SetInt("currentAIteam", bowlDataScript.get_aiIndex(bowlIndex, bowlProgress));


		//Set up the training
		setupTraining();

		yield return null;

		// Fired only after training setup, so the FSM receives it once the whole screen is filled.
		myFSM.Fsm.Event("doneLoading");
	}

	public void setupTraining()
	{
		string trainingText = string.Empty;
		// i is the slot in trainingCost and trainingInfo that belongs to this bowl.
		int i = bowlDataScript.returnArrayIndex(bowlIndex);
		cost = bowlDataScript.trainingCost[i];

		int inGame_cash = PlayerPrefs.GetInt("inGameCash");

		trainingText = trainingText + bowlDataScript.trainingInfo[i];
		// Cleared on every call, so only the completed case leaves it on.
		trainingCheckmark.SetActive(false);

		trainProgress = bowlDataScript.getTrainingProgress(bowlIndex);

		// A progress value other than 0, 1 or 2 adds no status line and leaves the button as it
		// was.
		switch(trainProgress)
		{
			case 0:
				// Cash equal to the cost is enough; for example, 500 against a cost of 500 enables
				// buying.
				if(inGame_cash >= cost)
				{
					trainingText = trainingText + "\n\ncost " + cost;
					buyTrainButton.interactable = true;
					buyTrainLabel.text = "buy now";
				}
				else
				{
					trainingText = trainingText + "\n\ncost " + cost + "\n\nneed more cash";
					buyTrainButton.interactable = false;
					buyTrainLabel.text = "need more cash";
				}
				break;
			case 1:
				trainingText = trainingText + "\n\npurchased";
				buyTrainButton.interactable = true;
				buyTrainLabel.text = "go train";
				break;
			case 2:
				trainingText = trainingText + "\n\ncompleted";
				buyTrainButton.interactable = true;
				buyTrainLabel.text = "repeat";
				trainingCheckmark.SetActive(true);
				break;
		}

		trainingInfo.text = trainingText;
	}

	public void trainingBuyPress()
	{
		// Purchased and completed both store the training and AI indexes and fire loadTraining;
		// unbought only opens the confirmation prompt.
		switch(trainProgress)
		{
			case 0:
				myFSM.Fsm.Event("openBuyQuestion");
				buyTrainQues.text = "would you like to purchase " + bowlName + " training for " + cost + " game cash?";
				break;
			case 1:
				PlayerPrefs.SetInt("trainingIndex", bowlDataScript.returnTrainingIndex(bowlIndex));
				PlayerPrefs.SetInt("currentAIteam", bowlDataScript.returnTrainingAI(bowlIndex));
				myFSM.Fsm.Event("loadTraining");
				break;
			case 2:
				PlayerPrefs.SetInt("trainingIndex", bowlDataScript.returnTrainingIndex(bowlIndex));
				PlayerPrefs.SetInt("currentAIteam", bowlDataScript.returnTrainingAI(bowlIndex));
				myFSM.Fsm.Event("loadTraining");
				break;
		}
	}

	public void boughtTraining()
	{
		// Cash is deducted through the cashControl object, which also updates its label and the
		// inGameCash preference. Progress is then saved as purchased and setupTraining re-run, so
		// the button reads "go train".
		GameObject cashPrefab = GameObject.FindWithTag("cash");	
		cashControl cashScript = cashPrefab.GetComponent<cashControl>();
		cashScript.useCash(cost);

		bowlDataScript.saveTrainingProgress(bowlIndex, 1);
		setupTraining();
		trainMenuFsm.Fsm.Event("toggleMenu");
	}
}
