/*
 * Drives a kick power meter whose fill rises and falls over loopTime while pauseMeters is false.
 * The stored difficulty sets loopTime, and activateKickMeters draws a fresh one from that
 * difficulty's range before showing the meter and aim pointer.
 */
using UnityEngine;
using UnityEngine.UI;

public class kickMeter : MonoBehaviour {
	public GameObject kickM_parent;
	public GameObject aimP_parent;
	public Image kickMeterImage;
	public Image aimPointerImage;
	public float meterTime;
	public float meterAmount;
	public bool pauseMeters;
	public float loopTime = 1.0f;
	private int levelOfDiff;
	
	// Use this for initialization
	void Start() {
		kickMeterImage.fillAmount = 0.0f;

		levelOfDiff = PlayerPrefs.GetInt("levelOfDiff");

		switch (levelOfDiff) { //0=easy, 1=med, 2=hard
			case 0:
				loopTime = 0.95f;
				break;
			case 1:
				loopTime = 0.8f;
				break;
			case 2:
				loopTime = 0.66f;
				break;
		}
	}
	
	// Update is called once per frame
	void Update() {
		if (!pauseMeters) {
			meterTime += Time.deltaTime;

			
			// With loopTime 0.8: t 0.2 gives 2×(0.25+0.015)=0.53 and t 0.6 gives 2×0.25=0.5; at t
			// 0.8 the clock resets and the previous fill shows for that frame.
			if (meterTime < 0.5 * loopTime) {
				meterAmount = 2.0f * Mathf.Clamp((meterTime / loopTime) + 0.015f, 0.0f, 1.0f);

			}
			else if (meterTime < loopTime) {
				meterAmount = 2.0f * Mathf.Clamp((loopTime - meterTime) / loopTime, 0.0f, 1.0f);
			}
			else {
				meterTime = 0.0f;
			}

			kickMeterImage.fillAmount = meterAmount;
		}

	}

	public void activateKickMeters() {
		levelOfDiff = PlayerPrefs.GetInt("levelOfDiff");

		float loopTimeMin = 1.0f;
		// An unknown difficulty leaves both bounds at 1, so loopTime is exactly 1.
		float loopTimeMax = 1.0f;
		switch (levelOfDiff) { //0=easy, 1=med, 2=hard
			case 0:
				loopTimeMin = 0.8f;
				loopTimeMax = 1.05f;
				break;
			case 1:
				loopTimeMin = 0.65f;
				loopTimeMax = 0.85f;
				break;
			case 2:
				loopTimeMin = 0.55f;
				loopTimeMax = 0.8f;
				break;
		}

		loopTime = Random.Range(loopTimeMin, loopTimeMax);

		kickM_parent.SetActive(true);
		aimP_parent.SetActive(true);
	}

	public void deactivateKickMeters() {
		kickM_parent.SetActive(false);
		aimP_parent.SetActive(false);
	}

	public void updatePointer(float angl) {
		float multiplier = 1.15f;
		// Scales the angle by 1.15 and negates it for the pointer's z rotation.
		aimPointerImage.transform.localEulerAngles = new Vector3(0.0f, 0.0f, -angl * multiplier);
	}
}
