/*
 * Holds per-bowl data in parallel arrays keyed by bowl codes that are multiples of 100, and reads
 * and writes each bowl's progress in preferences. returnArrayIndex maps a code to its array
 * position and uses 12345 as a not-found marker, which each lookup checks before falling back to a
 * default. get_aiIndex maps bowls 100–400 and levels 1–3 onto opponent indices 0–11. The progress
 * methods accept codes 100 through 1000.
 */
using UnityEngine;

public class bowlData : MonoBehaviour {

	public string[] bowlName;
	// 100 = bowl 1
	//200 = bowl 2
	//300 = bowl 3
	public int[] bowlIndex;
	/// <summary>
	/// Each array is read at the position where bowlIndex holds the code, so every array must
	/// follow bowlIndex's order and be at least as long.
	/// </summary>
	public int[] maxProgress;
	public string[] trainingInfo;
	public int[] trainingIndex;
    public int[] training_aiIndex;
	public int[] trainingCost;



	/// <summary>
	/// Scans every entry without stopping early, so with duplicate codes the last match wins. For
	/// example, with bowlIndex {100, 200, 300}, code 200 gives 1.
	/// </summary>
	public int returnArrayIndex(int bwl_index){
		int returnIndex = 12345;
		for (int i = 0; i < bowlIndex.Length; i++) {
			if (bowlIndex [i] == bwl_index) {
				returnIndex = i;
			}
		}
		return returnIndex;
	}

	public string returnBowlName(int index){
		// An unknown code returns the empty string.
		string returnName = string.Empty;
		int arrayIndex = returnArrayIndex (index);
		if (arrayIndex == 12345) {
			print ("not a valid bowl index");
		} else {
			returnName = bowlName [arrayIndex];
		}

		return returnName;
	}

	public int returnMaxProgress(int index){
		// An unknown code falls back to a maximum of 3.
		int returnMaxNum = 3;
		int arrayIndex = returnArrayIndex (index);
		if (arrayIndex == 12345) {
			print ("not a valid bowl index");
		} else {
			returnMaxNum = maxProgress [arrayIndex];
		}
		return returnMaxNum;
	}

	/// <summary>
	/// Gives three consecutive indices per bowl; for example, bowl 300 at level 2 gives (3 − 1) × 3
	/// + 2 − 1 = 7. Any other code or level returns 0, the same as bowl 100 at level 1.
	/// </summary>
	public int get_aiIndex(int index, int progressLvl){
		int returnIndex = 0;

		switch(index){
		case 100: //bowl 1
			switch(progressLvl){
			case 1:
				returnIndex = 0;
				break;
			case 2:
				returnIndex = 1;
				break;
			case 3:
				returnIndex = 2;
				break;
			}
			break;
		case 200: //bowl 2
			switch(progressLvl){
			case 1:
				returnIndex = 3;
				break;
			case 2:
				returnIndex = 4;
				break;
			case 3:
				returnIndex = 5;
				break;
			}
			break;
		case 300: //bowl 3
			switch(progressLvl){
			case 1:
				returnIndex = 6;
				break;
			case 2:
				returnIndex = 7;
				break;
			case 3:
				returnIndex = 8;
				break;
			}
			break;
		case 400: //bowl 4
			switch(progressLvl){
			case 1:
				returnIndex = 9;
				break;
			case 2:
				returnIndex = 10;
				break;
			case 3:
				returnIndex = 11;
				break;
			}
			break;
		}
		return returnIndex;
	}

	//get bowl progress
	public int getBowlProgress(int bowl){

		// A missing key or an unlisted code both give 0.
		int returnValue = 0;

		switch(bowl){
		case 100: //bowl 1
			returnValue = PlayerPrefs.GetInt ("bowl_1_progress");
			break;
		case 200: //bowl 2
			returnValue = PlayerPrefs.GetInt ("bowl_2_progress");
			break;
		case 300: //bowl 3
			returnValue = PlayerPrefs.GetInt ("bowl_3_progress");
			break;
		case 400: //bowl 4
			returnValue = PlayerPrefs.GetInt ("bowl_4_progress");
			break;
		case 500: //bowl 5
			returnValue = PlayerPrefs.GetInt ("bowl_5_progress");
			break;
		case 600: //bowl 6
			returnValue = PlayerPrefs.GetInt ("bowl_6_progress");
			break;
		case 700: //bowl 7
			returnValue = PlayerPrefs.GetInt ("bowl_7_progress");
			break;
		case 800: //bowl 8
			returnValue = PlayerPrefs.GetInt ("bowl_8_progress");
			break;
		case 900: //bowl 9
			returnValue = PlayerPrefs.GetInt ("bowl_9_progress");
			break;
		case 1000: //bowl 10
			returnValue = PlayerPrefs.GetInt ("bowl_10_progress");
			break;
		}

		return returnValue;

	}

	/// <summary>
	/// An unlisted code writes nothing, yet the message still prints.
	/// </summary>
	public void saveBowlProgress(int bowl, int progLevel){
		switch(bowl){
		case 100: //bowl 1
			PlayerPrefs.SetInt ("bowl_1_progress", progLevel);
			break;
		case 200: //bowl 2
			PlayerPrefs.SetInt ("bowl_2_progress", progLevel);
			break;
		case 300: //bowl 3
			PlayerPrefs.SetInt ("bowl_3_progress", progLevel);
			break;
		case 400: //bowl 4
			PlayerPrefs.SetInt ("bowl_4_progress", progLevel);
			break;
		case 500: //bowl 5
			PlayerPrefs.SetInt ("bowl_5_progress", progLevel);
			break;
		case 600: //bowl 6
			PlayerPrefs.SetInt ("bowl_6_progress", progLevel);
			break;
		case 700: //bowl 7
			PlayerPrefs.SetInt ("bowl_7_progress", progLevel);
			break;
		case 800: //bowl 8
			PlayerPrefs.SetInt ("bowl_8_progress", progLevel);
			break;
		case 900: //bowl 9
			PlayerPrefs.SetInt ("bowl_9_progress", progLevel);
			break;
		case 1000: //bowl 10
			PlayerPrefs.SetInt ("bowl_10_progress", progLevel);
			break;
		}
		print ("saved new bowl progress");
	}

	/// <summary>
	/// Training progress uses its own train_ keys, separate from bowl progress.
	/// </summary>
	public int getTrainingProgress(int bowl){

		int returnValue = 0;

		switch(bowl){
		case 100: //bowl 1
			returnValue = PlayerPrefs.GetInt ("train_1_progress");
			break;
		case 200: //bowl 2
			returnValue = PlayerPrefs.GetInt ("train_2_progress");
			break;
		case 300: //bowl 3
			returnValue = PlayerPrefs.GetInt ("train_3_progress");
			break;
		case 400: //bowl 4
			returnValue = PlayerPrefs.GetInt ("train_4_progress");
			break;
		case 500: //bowl 5
			returnValue = PlayerPrefs.GetInt ("train_5_progress");
			break;
		case 600: //bowl 6
			returnValue = PlayerPrefs.GetInt ("train_6_progress");
			break;
		case 700: //bowl 7
			returnValue = PlayerPrefs.GetInt ("train_7_progress");
			break;
		case 800: //bowl 8
			returnValue = PlayerPrefs.GetInt ("train_8_progress");
			break;
		case 900: //bowl 9
			returnValue = PlayerPrefs.GetInt ("train_9_progress");
			break;
		case 1000: //bowl 10
			returnValue = PlayerPrefs.GetInt ("train_10_progress");
			break;
		}

		return returnValue;

	}

	/// <summary>
	/// An unlisted code writes nothing.
	/// </summary>
	public void saveTrainingProgress(int bowl, int progLevel){
		switch(bowl){
		case 100: //bowl 1
			PlayerPrefs.SetInt ("train_1_progress", progLevel);
			break;
		case 200: //bowl 2
			PlayerPrefs.SetInt ("train_2_progress", progLevel);
			break;
		case 300: //bowl 3
			PlayerPrefs.SetInt ("train_3_progress", progLevel);
			break;
		case 400: //bowl 4
			PlayerPrefs.SetInt ("train_4_progress", progLevel);
			break;
		case 500: //bowl 5
			PlayerPrefs.SetInt ("train_5_progress", progLevel);
			break;
		case 600: //bowl 6
			PlayerPrefs.SetInt ("train_6_progress", progLevel);
			break;
		case 700: //bowl 7
			PlayerPrefs.SetInt ("train_7_progress", progLevel);
			break;
		case 800: //bowl 8
			PlayerPrefs.SetInt ("train_8_progress", progLevel);
			break;
		case 900: //bowl 9
			PlayerPrefs.SetInt ("train_9_progress", progLevel);
			break;
		case 1000: //bowl 10
			PlayerPrefs.SetInt ("train_10_progress", progLevel);
			break;
		}
	}

	public int returnTrainingIndex(int index){
		// An unknown code falls back to index 0.
		int returnIndex = 0;
		int arrayIndex = returnArrayIndex (index);
		if (arrayIndex == 12345) {
			print ("not a valid bowl index");
		} else {
			returnIndex = trainingIndex [arrayIndex];
		}
		return returnIndex;
	}

    public int returnTrainingAI(int index) {
        // An unknown code falls back to opponent index 0.
        int returnIndex = 0;
        int arrayIndex = returnArrayIndex(index);
        if (arrayIndex == 12345) {
            print("not a valid bowl index");
        } else {
            returnIndex = training_aiIndex[arrayIndex];
        }
        return returnIndex;
    }
}
