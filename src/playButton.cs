/*
 * Hides the button when the saved maximum earned bowl is below its enable index, and shows newIcon
 * only when its index equals currentBowlIndex.
 */
using UnityEngine;

public class playButton : MonoBehaviour {
	private int maxBowlEarned;
	public int myEnableIndex;
	public GameObject newIcon;

	public void checkPlayStatus() {
		maxBowlEarned = PlayerPrefs.GetInt("maxBowlEarned");
		if(maxBowlEarned < myEnableIndex) {
			gameObject.SetActive(false);
		}
		if(myEnableIndex == PlayerPrefs.GetInt("currentBowlIndex")) {
			newIcon.SetActive(true);
		}
		else {
			newIcon.SetActive(false);
		}
	}
}
