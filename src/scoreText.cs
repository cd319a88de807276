using UnityEngine;
using TMPro;

/// <summary>
/// The points popup of the play-call window: the new points and the running score.
/// </summary>
public class scoreText : MonoBehaviour
{
	public TextMeshProUGUI scoreLabel;

	public void addToScore (int newPoints, int gameScore) {
		scoreLabel.SetText ("+" + newPoints + " pts\nScore: " + gameScore);
	}
} // end of scoreText
