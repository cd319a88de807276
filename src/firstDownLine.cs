/*
 * Works like fieldGoalLine but with a 0.1-wide line. setFirstDownLine places a world-space line
 * from x = -24.55 to 24.55 at this object's z, and hide and show only toggle the renderer.
 */
using UnityEngine;

public class firstDownLine : MonoBehaviour {

	private float lineWidth = 0.1f;
	private float sideLinePos = 24.55f;			//limits of line
	
	// Use this for initialization
	void Start () {
		setFirstDownLine();
	}
	
	public void setFirstDownLine(){
		float zPos=transform.position.z;
		
		LineRenderer lr=gameObject.GetComponent<LineRenderer>();
		lr.useWorldSpace=true;
		lr.enabled=true;
		lr.startWidth=lineWidth;
		lr.endWidth=lineWidth;
		lr.sortingOrder=-11;
		lr.SetPosition(0,new Vector3(-sideLinePos,.05f,zPos));
		lr.SetPosition(1,new Vector3(sideLinePos,.05f,zPos));
	}
	
	
	/// <summary>
	/// Only the enabled flag changes; the endpoints stay where the last setFirstDownLine put them.
	/// </summary>
	public void hideFirstDownLine(){
		LineRenderer lr=gameObject.GetComponent<LineRenderer>();
		lr.useWorldSpace=true;
		lr.enabled=false;
	}
	
	public void showFirstDownLine(){
		LineRenderer lr=gameObject.GetComponent<LineRenderer>();
		lr.useWorldSpace=true;
		lr.enabled=true;
	}

}
