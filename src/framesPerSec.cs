using UnityEngine;

public class framesPerSec : MonoBehaviour {
	float deltaTime = 0.0f;
	public float fps;

	void Start() {
	
	}

	// Update is called once per frame
	void Update () {
		// Exponential moving average, 10% per frame, to steady the reading; e.g. 0.02 s average
		// and a 0.03 s frame give 0.021 s, about 48 fps.
		deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
		fps = Mathf.Round(1.0f / deltaTime);
	}
}
