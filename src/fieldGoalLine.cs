/*
 * Draws a 0.3-wide line across the field at this object's z position with a LineRenderer, and lets
 * callers hide or show it without moving it.
 */
using UnityEngine;

public class fieldGoalLine : MonoBehaviour {

	
	private float lineWidth = 0.3f;
	private float sideLinePos = 24.55f;			//limits of line
	
	// Use this for initialization
	void Start () {
		setFieldGoalLine();
	}
	
	public void setFieldGoalLine(){
		float zPos=transform.position.z;
		
		LineRenderer lr=gameObject.GetComponent<LineRenderer>();
		lr.useWorldSpace=true;
		lr.enabled=true;
		lr.startWidth=lineWidth;
		lr.endWidth=lineWidth;
		lr.sortingOrder=-11;
		// The endpoints are fixed in world space when this runs, so moving the object later needs
		// another call.
		lr.SetPosition(0,new Vector3(-sideLinePos,.05f,zPos));
		lr.SetPosition(1,new Vector3(sideLinePos,.05f,zPos));
	}
	
	
	public void hideFieldGoalLine(){
		LineRenderer lr=gameObject.GetComponent<LineRenderer>();
		lr.useWorldSpace=true;
		lr.enabled=false;
	}
	
	public void showFieldGoalLine(){
		LineRenderer lr=gameObject.GetComponent<LineRenderer>();
		lr.useWorldSpace=true;
		lr.enabled=true;
	}
}
