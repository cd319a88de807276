/*
 * Lets the player move one on-screen control and keeps its position in PlayerPrefs. elementIndex
 * picks which of the five controls this instance handles. updatePosition stores xPos and yPos
 * under that control's keys and asks playManager to reapply the layout. setInitial loads the
 * stored pair into two PlayMaker slider FSMs, and resetJoystick restores the default layout for
 * all five controls before doing both.
 */
using UnityEngine;

public class controlsAdjust : MonoBehaviour
{

	public int elementIndex;		//corresponds to joystick = 0,  buttons = 1,2,3,4
	public float xPos;
	public float yPos;
	public PlayMakerFSM xSlider_fsm;
	public PlayMakerFSM ySlider_fsm;
	
	/// <summary>
	/// Cached in Awake, but updatePosition and resetJoystick look it up again when it is null,
	/// because Awake does not run on an object that has never been active.
	/// </summary>
	private playManager pmScript;
	
	
	void Awake(){
		pmScript=GameObject.FindWithTag("playManager").GetComponent<playManager>();
	}

	public void updatePosition(){
		if(pmScript==null){
			pmScript=GameObject.FindWithTag("playManager").GetComponent<playManager>();
		}
		// An elementIndex outside 0 to 4 writes nothing, but updateJoystick below is still called.
		switch(elementIndex){
		case 0:
			PlayerPrefs.SetFloat("joystick_xpos",xPos);
			PlayerPrefs.SetFloat("joystick_ypos",yPos);
			break;
		case 1:
			PlayerPrefs.SetFloat("button1_xpos",xPos);
			PlayerPrefs.SetFloat("button1_ypos",yPos);
			break;
		case 2:
			PlayerPrefs.SetFloat("button2_xpos",xPos);
			PlayerPrefs.SetFloat("button2_ypos",yPos);
			break;
		case 3:
			PlayerPrefs.SetFloat("button3_xpos",xPos);
			PlayerPrefs.SetFloat("button3_ypos",yPos);
			break;
		case 4:
			PlayerPrefs.SetFloat("button4_xpos",xPos);
			PlayerPrefs.SetFloat("button4_ypos",yPos);
			break;
		}
		pmScript.updateJoystick();
	}

	public void setInitial(){
		switch(elementIndex){
		case 0:
			// The float must be set before the event is sent, so the FSM reads the stored value
			// when it handles setInitial.
			xSlider_fsm.FsmVariables.GetFsmFloat("initSliderVal").Value=PlayerPrefs.GetFloat("joystick_xpos");
			xSlider_fsm.Fsm.Event("setInitial");

			ySlider_fsm.FsmVariables.GetFsmFloat("initSliderVal").Value=PlayerPrefs.GetFloat("joystick_ypos");
			ySlider_fsm.Fsm.Event("setInitial");

			break;

		case 1:
			xSlider_fsm.FsmVariables.GetFsmFloat("initSliderVal").Value=PlayerPrefs.GetFloat("button1_xpos");
			xSlider_fsm.Fsm.Event("setInitial");
			ySlider_fsm.FsmVariables.GetFsmFloat("initSliderVal").Value=PlayerPrefs.GetFloat("button1_ypos");
			ySlider_fsm.Fsm.Event("setInitial");
			break;

		case 2:
			xSlider_fsm.FsmVariables.GetFsmFloat("initSliderVal").Value=PlayerPrefs.GetFloat("button2_xpos");
			xSlider_fsm.Fsm.Event("setInitial");
			ySlider_fsm.FsmVariables.GetFsmFloat("initSliderVal").Value=PlayerPrefs.GetFloat("button2_ypos");
			ySlider_fsm.Fsm.Event("setInitial");
			break;

		case 3:
			xSlider_fsm.FsmVariables.GetFsmFloat("initSliderVal").Value=PlayerPrefs.GetFloat("button3_xpos");
			xSlider_fsm.Fsm.Event("setInitial");
			ySlider_fsm.FsmVariables.GetFsmFloat("initSliderVal").Value=PlayerPrefs.GetFloat("button3_ypos");
			ySlider_fsm.Fsm.Event("setInitial");
			break;

		case 4:
			xSlider_fsm.FsmVariables.GetFsmFloat("initSliderVal").Value=PlayerPrefs.GetFloat("button4_xpos");
			xSlider_fsm.Fsm.Event("setInitial");
			ySlider_fsm.FsmVariables.GetFsmFloat("initSliderVal").Value=PlayerPrefs.GetFloat("button4_ypos");
			ySlider_fsm.Fsm.Event("setInitial");
			break;
		}
	}

	public void resetJoystick(){
		if(pmScript==null){
			pmScript=GameObject.FindWithTag("playManager").GetComponent<playManager>();
		}
		// These ten defaults equal the control values in defaultPlayerPrefs.initializePrefs, so a
		// change to one set should be mirrored in the other.
		PlayerPrefs.SetFloat("joystick_xpos",5.8f);
		PlayerPrefs.SetFloat("joystick_ypos",7.6f);
		PlayerPrefs.SetFloat("button1_xpos",30.6f);
		PlayerPrefs.SetFloat("button1_ypos",7f);
		PlayerPrefs.SetFloat("button2_xpos",17.7f);
		PlayerPrefs.SetFloat("button2_ypos",25.8f);
		PlayerPrefs.SetFloat("button3_xpos",1.8f);
		PlayerPrefs.SetFloat("button3_ypos",28f);
		PlayerPrefs.SetFloat("button4_xpos",15.9f);
		PlayerPrefs.SetFloat("button4_ypos",3.8f);
		
		pmScript.updateJoystick();
		// setInitial runs after the writes, so this instance's two sliders show the restored
		// position. Other instances keep their slider values until their own setInitial runs.
		setInitial();
	}



}
