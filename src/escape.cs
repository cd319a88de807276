/*
 * Each frame, releasing Escape either fires this object's PlayMaker escape event, when toTitle is
 * set, or quits the application.
 */
using UnityEngine;

public class escape : MonoBehaviour {

	public bool toTitle=false;

	void Start () {
	
	}
	

	void Update () {
	
		if( Input.GetKeyUp( KeyCode.Escape ) ) 
		{
			if(toTitle){
				PlayMakerFSM playm=GetComponent<PlayMakerFSM>();
				if(playm!=null){
					playm.Fsm.Event("escape");
				}
			}else{
				Application.Quit();	
			}
			
		}
	}
}
