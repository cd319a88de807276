using UnityEngine;

/// <summary>
/// Relays between playManager and the drill's state machine on this object: the drill's rules live
/// in that machine. playManager sets the flags before each whistle.
/// </summary>
public class trainingManager : MonoBehaviour
{
	public bool userTouchedBall, userMadeTackle, userTackledRec, gotFirstDown;
	public GameObject[] onFieldStuff;

	private PlayMakerFSM myFSM;

	void Awake () {
		myFSM = GetComponent<PlayMakerFSM> ();
	}

	public void hideOnFieldStuff () {
		foreach (GameObject fieldObject in onFieldStuff) {
			fieldObject.SetActive (false);
		}
	}

	public void whistleCalled () {
		myFSM.FsmVariables.GetFsmBool ("userTouchedBall").Value = userTouchedBall;
		myFSM.FsmVariables.GetFsmBool ("userMadeTackle").Value = userMadeTackle;
		myFSM.FsmVariables.GetFsmBool ("userTackledRec").Value = userTackledRec;
		myFSM.FsmVariables.GetFsmBool ("gotFirstDown").Value = gotFirstDown;
		myFSM.Fsm.Event ("whistleCalled");
	}

	public void enableTraining_fsm () {
		myFSM.Fsm.Event ("enableTraining");
	}
} // end of trainingManager
