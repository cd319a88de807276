/*
 * Holds the player's cash, loaded from inGameCash in Awake. useCash and addCash change it, then
 * save it and refresh the label.
 */
using UnityEngine;
using TMPro;
using HutongGames.PlayMaker;

public class cashControl : MonoBehaviour
{
	public int cashAmount;
	public TextMeshProUGUI cashLabel;
	private PlayMakerFSM myFSM;
	public int amountToAdd;

	void Awake()
	{
		cashAmount = PlayerPrefs.GetInt("inGameCash");
		cashLabel.text = cashAmount.ToString();
		myFSM = GetComponent<PlayMakerFSM>();
	}

	public void useCash(int amount)
	{
		cashAmount = cashAmount - amount;
		cashLabel.text = cashAmount.ToString();

		PlayerPrefs.SetInt("inGameCash", cashAmount);
	}

	public void addCash()
	{
		// Adds the preset amountToAdd, then signals doneAdding to the FSM.
		cashAmount = cashAmount + amountToAdd;
		PlayerPrefs.SetInt("inGameCash", cashAmount);
		cashLabel.text = cashAmount.ToString();
		myFSM.Fsm.Event("doneAdding");

	}
}
