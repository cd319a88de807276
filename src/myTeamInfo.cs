/*
 * Recolors a close-up and a far player model for the saved graphics setting by swapping in shared
 * materials. swapMaterial picks the shader set and runs setSharedMaterials once per model, which
 * copies that model's jersey and pants colors onto the chosen shared materials and assigns them to
 * the body and helmet.
 */
using UnityEngine;
using UnityEngine.UI;

public class myTeamInfo : MonoBehaviour {

	public Material[] mobileShared;
	public Material[] standardShared;
	public GameObject playerClose;
	public GameObject helmetClose;
	public GameObject playerFar;
	public GameObject helmetFar;
	private Color userJerseyColor;
	private Color userPantColor;
	public int graphicsDetailLevel;

	// Use this for initialization
	void Start () {
	
	}

	public void swapMaterial() {

		graphicsDetailLevel = PlayerPrefs.GetInt("graphicsPref");

		int shaderSetting;

		// A stored value of 0, which is also what a missing key returns, selects the mobile set;
		// any other value selects the standard set.
		if(graphicsDetailLevel == 0) {
			shaderSetting = 2;
		}
		else {
			shaderSetting = 0;
		}

		setSharedMaterials(playerClose, helmetClose, shaderSetting, true);

		setSharedMaterials(playerFar, helmetFar, shaderSetting, false);
	}

	public void setSharedMaterials(GameObject skinnedMeshParent, GameObject helmet, int level, bool isCloseup) {
		GameObject skinnedMesh = skinnedMeshParent.transform.Find("Player").gameObject;

		SkinnedMeshRenderer skinnedRenderer = skinnedMesh.GetComponent<SkinnedMeshRenderer>();
		MeshRenderer helmetMesh = helmet.GetComponent<MeshRenderer>();
		// The getter returns an array, so slot changes only take effect once it is assigned back
		// to the renderer at the end.
		Material[] skinnedMats = skinnedRenderer.sharedMaterials;

		// Slots 0 and 2 hold the jersey and pants, and their colors are read here before those
		// slots are replaced.
		Color jerseyColor = skinnedMats[0].color;
		Color stripeColor = new Color(0.384f,0.384f,0.384f);
		Color pantsColor = skinnedMats[2].color;

		if(level <= 1) { //standard shader
			standardShared[1].color = jerseyColor;
			standardShared[0].color = pantsColor;
			skinnedMats[0] = standardShared[1];

			if(isCloseup) {
				standardShared[3].color = pantsColor;
				skinnedMats[2] = standardShared[3];
			}
			else {
				skinnedMats[2] = standardShared[0];
			}


			helmetMesh.sharedMaterial = standardShared[0];

			standardShared[2].color = stripeColor;
			skinnedMats[1] = standardShared[2];
		}
		else {
			mobileShared[1].color = jerseyColor;
			mobileShared[0].color = pantsColor;
			skinnedMats[0] = mobileShared[1];
			skinnedMats[2] = mobileShared[0];

			helmetMesh.sharedMaterial = mobileShared[0];

			mobileShared[2].color = stripeColor;
			skinnedMats[1] = mobileShared[2];
		}

		skinnedRenderer.sharedMaterials = skinnedMats;
	}
}
