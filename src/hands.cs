/*
 * Trigger on a player's hands: when the non-kinematic football enters it during the player's phase
 * 1, the root playerControl is asked to determine a catch.
 */
using UnityEngine;

public class hands : MonoBehaviour {
	public playerControl controlScript;
	private GameObject football;
	private Rigidbody footballRbody;
	private footballControl fc;

	// Use this for initialization
	void Start() {
		controlScript = transform.root.gameObject.GetComponent<playerControl>();

		football = GameObject.FindWithTag("football");
		footballRbody = football.GetComponent<Rigidbody>();
		fc = football.GetComponent<footballControl>();
	}

	void OnTriggerEnter(Collider triggerHitInfo) {
		if (triggerHitInfo.gameObject == football) {
			if (footballRbody.isKinematic == false) {
				if (controlScript.playPhase == 1) {

					//can't catch kicked football after sideline
					if (fc.sidelineCrossed) {
						if (!fc.isKickoff && !fc.isPunt) {
							controlScript.determineCatch();
						}
					}
					else {
						controlScript.determineCatch();

					}
				}
			}
		}
	}
}
