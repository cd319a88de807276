/*
 * Drives the bowl-selection carousel. setupCarousel sets the deck's starting card from the saved
 * bowl and names each card. While runNow is set, Update copies the current card into the title and
 * enables the select button only for reachable bowls. disableCarousel and enableCarousel freeze
 * and resume the carousel around a warning about leaving a game in progress.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using HutongGames.PlayMaker;

	public class bowlSelect : MonoBehaviour
	{
		public CardDeckInterface cardDeck;
		public int startIndex = 9;
		public TextMeshProUGUI selectedBowlText;
		private PlayMakerFSM myFsm;
		private string sampleDescription;
		public bool runNow;
		public Button selectButton;
		public TextMeshProUGUI selectButtLabel;
		public Color labelActive;
		public Color labelInactive;
		public TextMeshProUGUI warningLabel;
		public int bowlIndex;

		/// <summary>
		/// Read only in Awake, so later changes to these preferences are not seen here.
		/// </summary>
		private int maxBowlEarned;
		private int maxBowlContent;

		public GameObject[] bowlIconObjects;

		private bowlData bowlScript;

		void Awake()
		{
			GameObject bowlDataPrefab = GameObject.FindWithTag("bowlData");
			bowlScript = bowlDataPrefab.GetComponent<bowlData>();
			myFsm = GetComponent<PlayMakerFSM>();
			maxBowlEarned = PlayerPrefs.GetInt("maxBowlEarned");
			maxBowlContent = PlayerPrefs.GetInt("maxBowlContent");
		}

		void Update()
		{
			if(runNow)
			{
				//check if the current is not null
				Card currentCard = cardDeck.GetCurrentCard();

				if(currentCard != null)
				{

					bowlIndex = currentCard.myBowlIndex;

					//Set the title text
					selectedBowlText.SetText(currentCard.tooltipMessage);

					// A bowl is selectable only when its index is within both limits. For example,
					// earned 400 and content 500 block index 500.
					if(bowlIndex > maxBowlEarned || bowlIndex > maxBowlContent)
					{
						selectButton.interactable = false;
						selectButtLabel.color = labelInactive;
					}
					else
					{
						selectButton.interactable = true;
						selectButtLabel.color = labelActive;
					}
				}
			}
		}

		public void setupCarousel()
		{
			startIndex = PlayerPrefs.GetInt("currentBowlIndex");

			// The index is divided by 100 and counted back from 10; for example, currentBowlIndex
			// 400 gives 4, and then starting index 6.
			startIndex = startIndex/100;

			startIndex = 10-startIndex;

			cardDeck.startingIndex = startIndex;
				
				// bowlIconObjects must hold at least as many entries as bowlName, in the same
				// order.
				for(int i = 0; i < bowlScript.bowlName.Length; i++)
				{
					Card myCard = bowlIconObjects[i].GetComponent<Card>();
					myCard.tooltipMessage = bowlScript.bowlName[i];
				}

			myFsm.Fsm.Event("setupDone");
		}

		public void disableCarousel()
		{
			runNow = false;
			selectButton.interactable = false;
			selectButtLabel.color = labelInactive;
			selectedBowlText.SetText(string.Empty);
			warningLabel.text = "You are currently playing against " + PlayerPrefs.GetString("playingAgainst") + " in the " + bowlScript.returnBowlName(PlayerPrefs.GetInt("currentBowlIndex")) + ".  "
			+ "If you switch Bowls you will need to restart that game.  Continue?";
		
			cardDeck.disabled = true;
		}

		public void enableCarousel()
		{
			runNow = true;
			cardDeck.disabled = false;
		}
	}
