/*
 * Picks the scrimmage opponent from the player's best earned bowl, shows that team's name, and on
 * request saves its index and advances a PlayMaker state machine.
 */
using UnityEngine;

using TMPro;

public class scrimmageSetup : MonoBehaviour
{
    public TextMeshProUGUI scrimmageInfoLabel;
    public PlayMakerFSM playButtonFsm;
    
    private bowlData bowlDataScript;
    private int earnedBowlIndex;
    private int aiIndex;
    private int numberOfTeams = 50; // total number of teams
    
    void Start()
    {
        bowlDataScript = GameObject.FindWithTag("bowlData").GetComponent<bowlData>();
        earnedBowlIndex = PlayerPrefs.GetInt("maxBowlEarned");

        // Example: if bowlData returns 5, the opponent is team index 4 and its name comes from
        // allTeamNames[4].
        aiIndex = bowlDataScript.returnTrainingAI(earnedBowlIndex);

        // convert bowl index to team index:
        aiIndex = aiIndex - 1;

        // get info on the ai:
        string[] allTeamNames = PlayerPrefsX.GetStringArray("teamNames", "empty", numberOfTeams);
        
        string chosenName = allTeamNames[aiIndex];

        scrimmageInfoLabel.text = "Practice in a scrimmage game against the " + chosenName + ".";
    }

    /// <summary>
    /// Relies on Start having set aiIndex. The index is saved before the "proceed" event is sent.
    /// </summary>
    public void set_ai_index()
    {
        PlayerPrefs.SetInt("currentAIteam", aiIndex);
        playButtonFsm.Fsm.Event("proceed");
    }
}
