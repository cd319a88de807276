/*
 * Connects PlayMaker state machines to the game's play manager. Most public methods either forward
 * a call to playManager or fire a named event on one of the FSMs. Start finds the audio and play
 * manager objects by tag and caches this object's own FSM, and Update turns an Escape release into
 * FSM events. newPoints holds scored points until displayCall or jumpMeterPts shows them and
 * resets them. The coin toss passes data both ways through FSM variables, and the ad section
 * handles a rewarded video that credits the summary's new cash a second time.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

using UnityEngine.Advertisements;

public class playMenu : MonoBehaviour {
	/// <summary>
	/// The FSM on this same GameObject; it is unassigned until Start runs, so the event methods
	/// below depend on Start having run first.
	/// </summary>
	private PlayMakerFSM myFSM;
	public PlayMakerFSM scoreboardFSM;
	public PlayMakerFSM playbookButt_fsm;
	public PlayMakerFSM playSelectWindow_fsm;
	public PlayMakerFSM xtraPts_fsm;
	public PlayMakerFSM scoreText_fsm;
	public PlayMakerFSM coinToss_fsm;
	public PlayMakerFSM pauseButton_fsm;
	public PlayMakerFSM quitButton_fsm;
	public PlayMakerFSM summary_fsm;
	public TextMeshProUGUI coinTossLabel;
	public GameObject playclock_pb;
	public GameObject scoreTextObj;
	public scoreText scoreTextScript;
	public pointsSummary ptSummScript;
	public GameObject zoomButt, pauseButt;

	public bool isUserOffense;

	private playManager playManagerScript;
	private audioControl audioControlScript;
	/// <summary>
	/// These strings are sent as FSM event or variable names, so each must match a name defined in
	/// the receiving FSM exactly.
	/// </summary>
	private string disablePlaybookButt = "disPlaybookButt", enablePlaybookButt = "enPlaybookButt", 
		showPlayCall = "showPlayCall", clearPlayCall = "clearPlayCall",
		tweenIn = "tweenIn", tweenOut = "tweenOut", 
		got_ai_play = "got_ai_play", got_matchup_play = "got_matchup_play", autoPressed = "autoPressed",
		xtraPts_in = "xtraPts_in", playCallText = "playCallText";

	/// <summary>
	/// playToSelect starts at 200 and is what activatePlay hands to the play manager.
	/// </summary>
	public int playToSelect = 200, ai_play, matchup_def_play;
	public string aiTeam = string.Empty;
	private string aiTeamName = string.Empty, userTeamName = string.Empty;
	public bool isKickoff, isPunt, enableFieldGoal, enableWhistle;
	public bool xtraKick;
	/// <summary>
	/// Points waiting to be shown; displayCall and jumpMeterPts consume them and reset the value to
	/// 0.
	/// </summary>
	public int newPoints;
	public bool preventScoreboard, preventPlaybook, preventScoringLabel;
	public GameObject rewardButton;
	/// <summary>
	/// Set once a rewarded ad finishes, which keeps the reward button off for the rest of this
	/// component's life.
	/// </summary>
	private bool alreadyRewarded = false;
	public Button rewardBut, exitBut, backBut, nextBut;
	public TextMeshProUGUI rewardButLabel;
	private bool backButtonEnabled = false;
	public AndroidJavaClass jccc;
	public AndroidJavaObject joo;

	void Start () {
		Debug.Log ("GameStart===========");
		audioControlScript = GameObject.FindWithTag ("audio").GetComponent<audioControl> ();
		playManagerScript = GameObject.FindWithTag ("playManager").GetComponent<playManager> ();
		myFSM = GetComponent<PlayMakerFSM> ();

		// PlayerPrefs.GetInt returns 0 for a missing key, so back-button handling stays off until
		// enableBackButtonCheck has stored 1.
		if (PlayerPrefs.GetInt ("backButtonQuit") == 1) {
			backButtonEnabled = true;
		}
	}

	void Update(){
		// GetKeyUp is true only on the frame the key is released, so one press sends one round of
		// events.
		if (backButtonEnabled && Input.GetKeyUp (KeyCode.Escape)) {
			// When paused, only the quit FSM gets the event; otherwise the playbook FSM gets it if
			// the playbook is open, else both the pause button and summary FSMs get it.
			if (!playManagerScript.paused) {
				if (playManagerScript.isPlaybook) {
					myFSM.Fsm.Event ("escape");
				} else {
					pauseButton_fsm.Fsm.Event ("escape");
					summary_fsm.Fsm.Event ("escape");
				}
			} else {
				quitButton_fsm.Fsm.Event ("escape");
			}
		}
	}

	public void enablePlaybookButton(){
		// preventPlaybook only blocks enabling; disablePlaybookButton still works while it is set.
		if (!preventPlaybook)
			myFSM.Fsm.Event (enablePlaybookButt);
	}

	public void disablePlaybookButton(){
		myFSM.Fsm.Event (disablePlaybookButt);
	}

	public void enableZoomButt(){
		zoomButt.SetActive (true);
		// The zoom button is shown even when preventScoreboard blocks the scoreboard tween.
		if(!preventScoreboard)
			scoreboardFSM.Fsm.Event (tweenIn);
	}

	public void disableZoomButt(){
		zoomButt.SetActive (false);
	}

	public void disablePauseButt(){
		pauseButt.SetActive (false);
	}

	public void hideScoreboard(){
		scoreboardFSM.Fsm.Event (tweenOut);
	}

	public void showScoreboard(){
		if(!preventScoreboard)
			scoreboardFSM.Fsm.Event (tweenIn);
	}

	public void displayCall (string message) {
		// The text variable is set before the event fires, so the FSM's show state reads the new
		// message.
		myFSM.FsmVariables.GetFsmString (playCallText).Value = message;
		myFSM.Fsm.Event (showPlayCall);
		// Example: with newPoints 6, the label tweens in, addToScore(6, gameScore) runs and
		// newPoints becomes 0, so the next displayCall adds nothing.
		if (newPoints != 0 && !preventScoringLabel) {
			scoreTextObj.SetActive (true);
			scoreText_fsm.Fsm.Event (tweenIn);
			scoreTextScript.addToScore (newPoints, playManagerScript.gameScore);
			newPoints = 0;
		}
	}

	/// <summary>
	/// Like displayCall, this clears newPoints once they are added, so the next displayCall does
	/// not add the same points again.
	/// </summary>
	public void jumpMeterPts(){
		// Unlike displayCall, there is no newPoints != 0 check, so this can call addToScore with
		// 0.
		if (!preventScoringLabel) {
			scoreTextObj.SetActive (true);
			scoreText_fsm.Fsm.Event (tweenIn);
			scoreTextScript.addToScore (newPoints, playManagerScript.gameScore);
			newPoints = 0;
		}
	}

	public void disableScoreText(){
		scoreTextObj.SetActive (false);
	}

	public void clearCall () {
		myFSM.Fsm.Event (clearPlayCall);
	}

	public void flipPlay(){
		playManagerScript.flipPlay ();
	}

	public void zeroCheerAudio2(){
		audioControlScript.fadeCheer2 (0, 3);
		audioControlScript.disableFireworks ();
	}

	public void playbookOpened(){
		playManagerScript.playbookOpened ();
	}

	public void playbookClosed(){
		playManagerScript.playbookClosed ();
	}

	public void maxDetail(){
		playManagerScript.setGameDetail (1);
	}

	public void minDetail(){
		playManagerScript.setGameDetail (0);
	}

	public void makeUserOffense(){
		playManagerScript.toggleOffense (true);
	}

	public void makeUserDefense(){
		playManagerScript.toggleOffense (false);
	}

	public void activatePlay () {
		playManagerScript.activatePlay (playToSelect);
	}

	public void activateJoystick(){
		playManagerScript.activateJoystick();
	}

	public void deactivateJoystick(){
		playManagerScript.deactivateJoystick ();
	}

	public void initializeOffense(){
		playManagerScript.initializeOffense ();
	}

	public void setBall(){
		playManagerScript.setBall ();
	}

	public void setup_xtraKick(){
		playManagerScript.setup_xtraKick ();
	}

	public void setup_2ptConv(){
		playManagerScript.setup_2ptConv ();
	}

	public void pause(){
		playManagerScript.enablePause ();
	}

	public void unPause(){
		playManagerScript.disablePause ();
	}

	public void setPlayerSKills(){
		playManagerScript.getSKills ();
	}

	public void set_ai_play(){
		playManagerScript.setAIplay (ai_play);
	}

	public void deleteUnused(){
		Resources.UnloadUnusedAssets ();
	}

	public void resetStartPositions(){
		playManagerScript.resetStartPositions ();
	}

	public void ai_play_selected(){
		playbookButt_fsm.Fsm.Event (got_ai_play);
	}

	public void defenseToUse(){
		// The matchup play is stored before the event so it is already set when the play-select
		// window's FSM reacts.
		matchup_def_play = playManagerScript.defenseToUse (ai_play);
		playSelectWindow_fsm.Fsm.Event (got_matchup_play);
	}

	public void playbookButtonPress(){
		playbookButt_fsm.Fsm.Event (autoPressed);
	}

	public void forcedWhistle(){
		playManagerScript.forcedWhistle ();
	}

	public void timeout(){
		playManagerScript.timeout ();
	}

	public void bringXtraPtsIn(){
		xtraPts_fsm.Fsm.Event (xtraPts_in);
	}

	public void doneChoosingXtraPts(){
		playManagerScript.choosingXtraPts = false;
	}

	public void activateSummary(){
		myFSM.Fsm.Event ("summaryWindow");
	}

	/// <summary>
	/// Copies the end-of-game figures into the summary script; handleShowResult later reads
	/// newGameCash from there.
	/// </summary>
	public void passSummaryThru(int finalPts, int teamPts, int overallPts, int inGameCash, int newCash, int earnedPts){
		ptSummScript.finalPoints = finalPts;
		ptSummScript.totalTeamPts = teamPts;
		ptSummScript.overallPts = overallPts;
		ptSummScript.gameCash = inGameCash;
		ptSummScript.newGameCash = newCash;
		ptSummScript.pointsEarned = earnedPts;
	}

	public void coinToss(bool userTeamWins, string team_a_name, string team_b_name){
		// The team names are kept for aiWonToss and userWonToss, and userWinsToss is written
		// before beginToss so the toss FSM reads the right outcome.
		userTeamName = team_a_name;
		aiTeamName = team_b_name;
		coinToss_fsm.FsmVariables.GetFsmBool ("userWinsToss").Value = userTeamWins;
		coinToss_fsm.Fsm.Event ("beginToss");
	}



	public void aiWonToss(){
		// The AI's choice is not made here; the label only reports the current isTeamAoffense
		// value.
		if (playManagerScript.isTeamAoffense) {
			coinTossLabel.SetText (aiTeamName + " won the toss and elected to receive.");
		} else {
			coinTossLabel.SetText (aiTeamName + " won the toss and elected to kick.");
		}
	}

	public void userWonToss(){
		coinTossLabel.SetText (userTeamName + " won the toss");
	}

	public void kickAfterToss(){ // this is the end of the coin toss
		// Both flags are read back from the toss FSM. Example: user wins and chose kick, so
		// isTeamAoffense becomes true. If the AI won, isTeamAoffense keeps whatever value it
		// already had.
		bool userWin = coinToss_fsm.FsmVariables.GetFsmBool ("userWinsToss").Value;
		bool chose_kick = coinToss_fsm.FsmVariables.GetFsmBool ("choseKick").Value;
		if (userWin) {
			if (chose_kick) {
				playManagerScript.isTeamAoffense = true;
			} else {
				playManagerScript.isTeamAoffense = false;
			}
		}
		playManagerScript.kickAfterToss ();
	}

	public void saveGame(){
		playManagerScript.saveFootballGame ();
	}

	public void forceWin(){
		playManagerScript.forceWin ();
	}

	public void forceLoss(){
		playManagerScript.forceLoss ();
	}

	public void forceTie(){
		playManagerScript.forceTie ();
	}

	public void forceHaltime(){
		playManagerScript.forceHalf ();
	}

	public void enableExtraUI(){
		myFSM.Fsm.Event ("enableExtraUI");
	}

	public void disableExtraUI(){
		myFSM.Fsm.Event ("disableExtraUI");
	}



	////// ADS
	public void showDefaultAd(){
		// Uses the default placement and does nothing if no ad is ready.
		if (Advertisement.IsReady ()) {
			Advertisement.Show ();
		}
	}

	// watch ad to double points
	public void showRewardedAd(){
		string placementId = "rewardedVideo";

		if (!Advertisement.IsReady(placementId))
			Debug.Log(string.Format("Ads not ready for placement '{0}'", placementId));
		else {
			// These four buttons stay locked while the ad plays; handleShowResult unlocks them
			// whatever the result.
			rewardBut.interactable = false;
			exitBut.interactable = false;
			backBut.interactable = false;
			nextBut.interactable = false;
			ShowOptions options = new ShowOptions();
			// The ad service reports the outcome through this callback instead of a return value.
			options.resultCallback = handleShowResult;
			Advertisement.Show(placementId, options);
		}
	}

	void handleShowResult(ShowResult result)
	{
		switch (result)
		{
		case ShowResult.Finished:
			Debug.Log("The ad was successfully shown.");
			alreadyRewarded = true;
			rewardButLabel.text = "Nice! Your new game cash has doubled.";
			// Example: 500 stored cash and newGameCash 120 give 620, which is saved and shown, so
			// the game's new cash is counted twice.
			int l_cash = PlayerPrefs.GetInt ("inGameCash"),  m_cash = ptSummScript.newGameCash;
			l_cash += m_cash;
			PlayerPrefs.SetInt ("inGameCash", l_cash);
			ptSummScript.gameCash = l_cash;
			summary_fsm.Fsm.Event ("onReward");
			break;

		case ShowResult.Skipped:
			Debug.Log("The ad was skipped before reaching the end.");
			rewardButLabel.text = "Unfortunately the reward was not completed.";
			break;

		case ShowResult.Failed:
			Debug.Log("The ad failed to be show.");
			rewardButLabel.text = "Unfortunately there was problem with the reward.";
			break;
		}
		// After a finished ad the reward button stays off; after a skip or failure it is enabled
		// again so the player can retry.
		if(!alreadyRewarded)
			rewardBut.interactable = true;
		exitBut.interactable = true;
		backBut.interactable = true;
		nextBut.interactable = true;
	}

	public void checkRewardAdReady(){
		string placementId = "rewardedVideo";

		// When no ad is ready the button is hidden. When an ad is ready but the reward was already
		// given, the button is left as it is.
		if (!Advertisement.IsReady(placementId)){
			Debug.Log(string.Format("Ads not ready for placement '{0}'", placementId));
			rewardButton.SetActive (false);
		}else if(!alreadyRewarded){
			rewardButton.SetActive (true);
		}
	}

	public void enableBackButtonCheck(){
		// Saved to PlayerPrefs so that the next Start restores the setting.
		PlayerPrefs.SetInt ("backButtonQuit", 1);
		backButtonEnabled = true;
	}

	public void disableBackButtonCheck(){
		PlayerPrefs.SetInt ("backButtonQuit", 0);
		backButtonEnabled = false;
	}

	public void setCameraPref(){
		playManagerScript.setCameraPref ();
	} 

	public void OnDestroy ()
	{
		Debug.Log ("GameEnd===========");
		// Runs the Android call below when this component is destroyed.
		MyShowRevmod ();
	}

	void Awake ()
	{
		// Awake runs before Start and caches the current activity of Unity's Android player for
		// MyShowRevmod.
		jccc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		joo = jccc.GetStatic<AndroidJavaObject> ("currentActivity");
	}

	public void MyShowRevmod ()
	{
		// Without an activity reference nothing is called; otherwise the Java method ShowRRemove
		// is invoked by name on the activity.
		if (joo != null) {
			joo.Call ("ShowRRemove");
		
		}

	}
}
