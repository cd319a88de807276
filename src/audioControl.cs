/*
 * Plays game audio cues by sending named events to PlayMaker FSMs: the whistle, touchdown and
 * first-down music with crowd cheers, cheer fades and ambient loops. Most cues do nothing when
 * isTraining is set. The cheer methods pick whichever of two FSMs' audio sources is idle, so
 * overlapping cheers can play. Pausing covers every child audio source and mutes both fireworks
 * sources while remembering their volumes for unpausing.
 */
using UnityEngine;

public class audioControl : MonoBehaviour {

	public PlayMakerFSM whistleFSM;
    public PlayMakerFSM musicFSM;
	public PlayMakerFSM cheerLargeFSM;
	public PlayMakerFSM cheerLarge2FSM;
	public PlayMakerFSM cheerMediumFSM;
	public PlayMakerFSM cheerMedium2FSM;
	public PlayMakerFSM fadeCheerFSM;
    private AudioSource fireworkAudio;
    private AudioSource fireworkAudio_ai;

	private string whistle = "whistle";
    private string touchdown = "touchdownMusic";
	private string largeOhhs = "largeOhhs";
	private string mediumOhhs = "mediumOhhs";
	private string fadeCheerLoop = "fadeCheerLoop";
	private string firstDown = "firstDownMusic";

	/// <summary>
	/// These values are set just before the matching FSM event is sent.
	/// </summary>
	public float targetFadeVolume;
	public float targetFadeTime = 1.0f;
	public float cheerVol = 0.3f;
    private float fwVolume;
    private float fwVolume_ai;
    public GameObject fireworks;
    public GameObject fireworks_ai;

	public bool isTraining;

    private PlayMakerFSM myFSM;

    // Use this for initialization
    void Start () {
        fireworkAudio = fireworks.GetComponent<AudioSource>();
        fireworkAudio_ai = fireworks_ai.GetComponent<AudioSource>();
        myFSM = GetComponent<PlayMakerFSM>();
    }

    public void pauseCrowdNoise() {
        AudioSource[] allAudioSources = GetComponentsInChildren<AudioSource>();

        foreach (AudioSource audioS in allAudioSources)
        {
            audioS.Pause();
        }

        // The volumes are stored before muting so unPauseCrowdNoise can restore them.
        fwVolume = fireworkAudio.volume;
        fwVolume_ai = fireworkAudio_ai.volume;
        fireworkAudio.volume = 0;
        fireworkAudio_ai.volume = 0;
    }

    public void unPauseCrowdNoise() {
        AudioSource[] allAudioSources = GetComponentsInChildren<AudioSource>();

        foreach (AudioSource audioS in allAudioSources)
        {
            audioS.UnPause();
        }

        fireworkAudio.volume = fwVolume;
        fireworkAudio_ai.volume = fwVolume_ai;
    }

    public void whistleAudio(){
		whistleFSM.Fsm.Event (whistle);
	}

    public void touchdownAudio() {
		if (!isTraining) {
			musicFSM.Fsm.Event (touchdown);
			// A touchdown forces the first cheer of each size to restart, then fades the cheer
			// loop to level 3 over 0.25.
			largeCheerAudio (0.5f, true);
			mediumCheerAudio (0.5f, true);
			fadeCheer2 (3, 0.25f);
		}
    }

    public void firstdownAudio() {
		if (!isTraining) {
			musicFSM.Fsm.Event (firstDown);
			largeCheerAudio (0.25f, false);
			mediumCheerAudio (0.25f, false);
			fadeCheer2 (2, 0.5f);
		}
    }

	public void largeCheerAudio(float volume, bool forceIt){

		if (!isTraining) {
			cheerVol = volume;
			AudioSource largeOne = cheerLargeFSM.gameObject.GetComponent<AudioSource> ();
			AudioSource largeTwo = cheerLarge2FSM.gameObject.GetComponent<AudioSource> ();
			// The first source is used if it is idle or forceIt is set, otherwise the second if it
			// is idle. If both are busy, no cheer starts, though cheerVol has already changed.
			if (!largeOne.isPlaying || forceIt) {
				cheerLargeFSM.Fsm.Event (largeOhhs);
				return;
			} else if (!largeTwo.isPlaying) {
				cheerLarge2FSM.Fsm.Event (largeOhhs);
				return;
			}
		}
	}

	public void mediumCheerAudio(float volume, bool forceIt){

		if (!isTraining) {
			cheerVol = volume;
			AudioSource mediumOne = cheerMediumFSM.gameObject.GetComponent<AudioSource> ();
			AudioSource mediumTwo = cheerMedium2FSM.gameObject.GetComponent<AudioSource> ();
			if (!mediumOne.isPlaying || forceIt) {
				cheerMediumFSM.Fsm.Event (mediumOhhs);
				return;
			} else if (!mediumTwo.isPlaying) {
				cheerMedium2FSM.Fsm.Event (mediumOhhs);
				return;
			}
		}
	}

	public void disableFireworks(){
		myFSM.Fsm.Event ("disableFireworks");
	}

	public void fadeCheer2(int cheerLevel, float fadeTime) {

		if (!isTraining) {
			targetFadeTime = fadeTime;
			// Level 3 gives a volume of 0.45. A level outside 0–3 keeps the previous target volume
			// but still sends the fade event with the new time.
			if (cheerLevel == 0) {
				targetFadeVolume = 0;
			} else if (cheerLevel == 1) {
				targetFadeVolume = 0.05f;
			} else if (cheerLevel == 2) {
				targetFadeVolume = 0.15f;
			} else if (cheerLevel == 3) {
				targetFadeVolume = 0.45f;
			} 
			fadeCheerFSM.Fsm.Event (fadeCheerLoop);
		}
	}

	public void setCrowdAmbient(){

		// Fetched here if it is missing, since these can be called before Start has run.
		if (myFSM == null) {
			myFSM = GetComponent<PlayMakerFSM> ();
		}		
		myFSM.Fsm.Event ("setCrowdAmbience");
	}

	public void setTrainingLoop(){

		if (myFSM == null) {
			myFSM = GetComponent<PlayMakerFSM> ();
		}		
		myFSM.Fsm.Event ("setTrainingLoop");
	}

	public void disableAmbient(){

		if (myFSM == null) {
			myFSM = GetComponent<PlayMakerFSM> ();
		}		
		myFSM.Fsm.Event ("disableAmbient");
	}

	public void setStormClip() {
		// Unlike the methods above, this one relies on Start having set myFSM.
		myFSM.Fsm.Event ("setStormLoop");
	}
}
