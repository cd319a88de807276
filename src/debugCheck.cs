using UnityEngine;

/// <summary>
/// Hides this object unless the debug flag holds the value set by defaultPlayerPrefs.
/// </summary>
public class debugCheck : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
		if( PlayerPrefs.GetInt("debuggingIndex") != 12345)
		{
			gameObject.SetActive(false);
		}
	
	}

}
