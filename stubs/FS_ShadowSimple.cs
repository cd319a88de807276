// Stand-in for the FS_ShadowSimple blob-shadow script: only its enabled flag; nothing is drawn.
using UnityEngine;

public class FS_ShadowSimple : MonoBehaviour { }
