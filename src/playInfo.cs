/*
 * Holds inspector-set data for one play: per-player arrays for receivers, blocking and
 * eligibility, plus flags for pass, run direction, kick, pitch and dropback.
 */
using UnityEngine;

public class playInfo : MonoBehaviour {

	public int[] intendedReceivers;
	public bool[] preventGetOpen;
	public bool[] ineligibles;
	public bool[] mainBlockers;
	public int[] intendedSpecials;
	public int playerToShield;
	public bool isPassPlay;
	public bool isRunLeft;
	public bool isKick;
	public int kickIndex;
	public bool useDropback = true;
	public bool useSpecial;
	public int numSpecials;
	public bool createRunGaps;
	public bool isPitch;

	public GameObject linesOnly;
}
