/*
 * Locks the difficulty slider when a stored preference marks a game in progress: input is
 * disabled, and the background, lock icon, labels and caution image switch to the disabled look.
 * The check runs once, in Start.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class levelOfDiff: MonoBehaviour {
	public Slider diffSlider;
	public Image slider_bg;
	public GameObject lockIcon;
	public Color bgDisabled;
	public TextMeshProUGUI diff_label;
	public TextMeshProUGUI min_label;
	public TextMeshProUGUI med_label;
	public TextMeshProUGUI max_label;
	public Image cautionImage;

	// Use this for initialization
	void Start() {
		bool currentlyInGame = false;
		if (PlayerPrefs.GetInt("currentlyInGame") == 12345) {
			currentlyInGame = true;
		}

		if (currentlyInGame) {
			diffSlider.interactable = false;
			slider_bg.color = bgDisabled;

			lockIcon.SetActive(true);

			diff_label.color = bgDisabled;
			min_label.color = bgDisabled;
			med_label.color = bgDisabled;
			max_label.color = bgDisabled;

			cautionImage.color = bgDisabled;
		}
	}
}
