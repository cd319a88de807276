/*
 * Draws a distance meter from three line renderers (a start tick, a line and an end tick) beside a
 * tracked player, and labels it with points. enableMeter must run first to set the tracked
 * transform and the start. Update then stretches the meter to the player's current z each frame.
 * jumpMeterDone stops it, fires the FSM's fadeOut event and returns the last points.
 */
using UnityEngine;
using TMPro;

public class jumpMeter : MonoBehaviour {
	public int points;
	public LineRenderer begin, line, end;
	public TextMeshProUGUI label;
	public Transform labelCanvas;
	private bool updateMeter;
	private float lr_width = 0.17f;
	private float lr_dash_lgth = 0.2f;
	private Vector3 offset = new Vector3(0.0f, 0.2f, 0.0f);
	private Vector3 startPos = Vector3.zero;
	private Transform trackTrans;
	private bool trackX = true;
	private string plus = "+";
	private PlayMakerFSM myFsm;
	private string fadeOut = "fadeOut";

	void Start() {
		myFsm = GetComponent<PlayMakerFSM>();
	}

	// Update is called once per frame
	void Update() {
		if (updateMeter) {
			float lineDistX = startPos.x;
			// Clamped between the start z and 1000, so the meter only grows toward +z and reads
			// zero for a player behind the start.
			float lineDistZ = Mathf.Clamp(trackTrans.position.z, startPos.z, 1000.0f);
			if (trackX) {
				lineDistX = trackTrans.position.x + offset.x;				
			}
			if (trackX) {
				begin.SetPosition(0, new Vector3(lineDistX - lr_dash_lgth * 0.5f, offset.y, startPos.z)); //start
				begin.SetPosition(1, new Vector3(lineDistX + lr_dash_lgth * 0.5f, offset.y, startPos.z)); //end				
				line.SetPosition(0, new Vector3(lineDistX, offset.y, startPos.z));//start
				line.SetPosition(1, new Vector3(lineDistX, offset.y, lineDistZ));//end
			}
			else {
				// Without x tracking only the line's end moves; the start tick and the line's
				// start keep their enableMeter positions.
				line.SetPosition(1, new Vector3(lineDistX, offset.y, Mathf.Clamp(trackTrans.position.z, startPos.z, 1000.0f))); //end				
			}
			end.SetPosition(0, new Vector3(lineDistX - lr_dash_lgth * 0.5f, offset.y, lineDistZ)); //start
			end.SetPosition(1, new Vector3(lineDistX + lr_dash_lgth * 0.5f, offset.y, lineDistZ)); //end

			labelCanvas.position = new Vector3(lineDistX, offset.y, lineDistZ + 1.0f);

			float distD = Mathf.Abs(lineDistZ - startPos.z);

			// 100 points per whole unit, rounded: 3.4 units gives 300, 3.6 gives 400.
			points = 100 * Mathf.RoundToInt(distD);

			label.SetText(plus + points.ToString());
		}
	}

	public void enableMeter(Transform playerTrans, bool putRightSide, float endzoneZ) {
		if (putRightSide) {
			offset = new Vector3(1.0f, 0.2f, 0.0f);
		}
		else {
			offset = new Vector3(-1.0f, 0.2f, 0.0f);
		}
		trackTrans = playerTrans;
		startPos = playerTrans.position + offset;
		// The start takes the player's x plus the side offset but its z from endzoneZ, so distance
		// is measured from that z, not from the player.
		startPos = new Vector3(startPos.x, startPos.y, endzoneZ);

		//ENABLE LR BEGIN
		begin.enabled = true;
		begin.startWidth = lr_width;
		begin.endWidth = lr_width;
		begin.sortingOrder = -10;
		begin.SetPosition(0, startPos + new Vector3(-lr_dash_lgth * 0.5f, 0.0f, 0.0f));
		begin.SetPosition(1, startPos + new Vector3(lr_dash_lgth * 0.5f, 0.0f, 0.0f));

		//ENABLE LR LINE
		line.enabled = true;
		line.startWidth = lr_width;
		line.endWidth = lr_width;
		line.sortingOrder = -10;
		line.SetPosition(0, startPos);
		line.SetPosition(1, startPos);

		//ENABLE LR END
		end.enabled = true;
		end.startWidth = lr_width;
		end.endWidth = lr_width;
		end.sortingOrder = -10;
		end.SetPosition(0, startPos + new Vector3(-lr_dash_lgth * 0.5f, 0.0f, 0.0f));
		end.SetPosition(1, startPos + new Vector3(lr_dash_lgth * 0.5f, 0.0f, 0.0f));

		updateMeter = true;
	}

	public int jumpMeterDone() {
		updateMeter = false;

		//fade the meter out
		myFsm.Fsm.Event(fadeOut);

		return points;
	}
}
