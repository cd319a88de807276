/*
 * Colors a bowl card's icon as locked or unlocked in Start and toggles its new and coming-soon
 * labels, comparing the Card's myBowlIndex with the maxBowlEarned and maxBowlContent preferences,
 * unless prevent is set.
 */
using UnityEngine;

public class bowlIcons : MonoBehaviour
{
	public bool prevent;
	public Color lockedColor;
	public Color unlockedColor;
	public SpriteRenderer icon;
	public GameObject newLabel;
	public GameObject comingSoon;

	void Start()
	{
		if(!prevent)
		{	
			Card myCard = GetComponent<Card>();
			int maxBowlEarned = PlayerPrefs.GetInt("maxBowlEarned");
			int maxBowlContent = PlayerPrefs.GetInt("maxBowlContent");
			int myIndex = myCard.myBowlIndex;

			if(icon != null)
			{
				if(maxBowlEarned >= myIndex && myIndex <= maxBowlContent)
				{
					icon.color = unlockedColor;
				}
				else
				{
					icon.color = lockedColor;
				}
			}
			if(PlayerPrefs.GetInt("isNewBowl") == 12345 && maxBowlEarned >= myIndex && maxBowlEarned < myIndex + 100 && myIndex <= maxBowlContent)
			{
				if(newLabel != null)
				{
					newLabel.SetActive(true);
				}
			}

			// This case is the card 100 past maxBowlContent. For example, content 500, index 600
			// and earned 500 or more hide the new label and show coming soon.
			if(myIndex == maxBowlContent + 100 && maxBowlEarned >= myIndex - 100)
			{
				if(newLabel != null)
				{
					newLabel.SetActive(false);
				}

				if(comingSoon != null)
				{
					comingSoon.SetActive(true);
				}
			}
		}
	}
}
