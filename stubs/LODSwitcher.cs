// Stand-in for the LODSwitcher rendering script: it keeps the level it was set to; nothing is drawn.
using UnityEngine;

public class LODSwitcher : MonoBehaviour
{
	public int level;

	public void SetLODLevel(int lodLevel) { level = lodLevel; }
}
