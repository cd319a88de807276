/*
 * Keeps two favorite team colors in sync with PlayerPrefs, each stored as separate r, g and b
 * floats under the userColor1_* and userColor2_* keys. Awake loads both colors into savedColor1
 * and savedColor2. saveColor1 and saveColor2 copy pickedColor into one slot and its keys, while
 * saveColors writes both slots back as they stand.
 */
using UnityEngine;

public class colorPrefs : MonoBehaviour
{

	//get and set the colors for the favorite color selectors
	public Color pickedColor;
	public Color savedColor1;
	public Color savedColor2;
	
	private float saved1_r;
	private float saved1_g;
	private float saved1_b;
	private float saved2_r;
	private float saved2_g;
	private float saved2_b;
	
	/// <summary>
	/// A key that was never written reads 0, so an empty store gives black. resetPlayer1 in
	/// defaultPlayerPrefs writes the default values for these six keys.
	/// </summary>
	void Awake(){
		saved1_r=PlayerPrefs.GetFloat("userColor1_r");
		saved1_g=PlayerPrefs.GetFloat("userColor1_g");
		saved1_b=PlayerPrefs.GetFloat("userColor1_b");
		saved2_r=PlayerPrefs.GetFloat("userColor2_r");
		saved2_g=PlayerPrefs.GetFloat("userColor2_g");
		saved2_b=PlayerPrefs.GetFloat("userColor2_b");
		savedColor1=new Color(saved1_r,saved1_g,saved1_b);
		savedColor2=new Color(saved2_r,saved2_g,saved2_b);
		
	}

	public void saveColor1(){
		PlayerPrefs.SetFloat("userColor1_r",pickedColor.r);
		PlayerPrefs.SetFloat("userColor1_g",pickedColor.g);
		PlayerPrefs.SetFloat("userColor1_b",pickedColor.b);	
		// Only r, g and b are copied, so the saved color has alpha 1 whatever pickedColor's alpha
		// is.
		savedColor1=new Color(pickedColor.r,pickedColor.g,pickedColor.b);
		print ("saved color1");
	}
	public void saveColor2(){
		PlayerPrefs.SetFloat("userColor2_r",pickedColor.r);
		PlayerPrefs.SetFloat("userColor2_g",pickedColor.g);
		PlayerPrefs.SetFloat("userColor2_b",pickedColor.b);
		savedColor2=new Color(pickedColor.r,pickedColor.g,pickedColor.b);
		print ("saved color2");
	}
	public void saveColors(){
		PlayerPrefs.SetFloat("userColor1_r",savedColor1.r);
		PlayerPrefs.SetFloat("userColor1_g",savedColor1.g);
		PlayerPrefs.SetFloat("userColor1_b",savedColor1.b);
		PlayerPrefs.SetFloat("userColor2_r",savedColor2.r);
		PlayerPrefs.SetFloat("userColor2_g",savedColor2.g);
		PlayerPrefs.SetFloat("userColor2_b",savedColor2.b);
		print ("saved colors");
	}

}
