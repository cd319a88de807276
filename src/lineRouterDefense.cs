/*
 * Draws a defender's assignment with one LineRenderer per waypoint. Outside man coverage the
 * waypoints are joined, and the last one ends in an arrow for blitzers and linemen or a flat bar
 * for zone players. In man coverage lines are drawn only when cover_rb found its target, and the
 * second waypoint is moved onto that player. Awake counts waypoints and caches the final local z
 * like the offensive router, adjustFinalWP clamps with a 2-unit buffer, and updateLine moves the
 * first segment's start to a new point.
 */
using UnityEngine;

public class lineRouterDefense : MonoBehaviour {
	private float lineWidth = 0.125f;
	private float arrowLength = 1.1f;
	public float zoneSize = 15.0f;
	public float displayZonePerc = 0.35f;

	public int playerIndex;
	public bool manToMan;
	public bool blitzing;
	public bool zone;
	public bool isCorner;
	public bool isLineman;
	public bool isSafety;
	public bool isMiddleLB;
	public bool canBounce_ifBlocked;

	public Material linemanMat;
	public Material lbZoneMat;
	public Material safetyZoneMat;

	public Transform[] waypoints;

	public int numWaypoints;
	public bool gotNumWaypoints;

	public float finalWP_locZpos;
	public bool gotFinalWP_z;

	public bool cover_qb;
	public float cov_qb_weight;

	public bool cover_rb;
	private GameObject rb;

	public void Awake() {
		if (!gotNumWaypoints) {
			foreach (Transform wp in waypoints) {
				if (wp != null) {
					numWaypoints++;
				}
			}
			gotNumWaypoints = true;
		}

		if (!gotFinalWP_z) {
			finalWP_locZpos = waypoints[numWaypoints - 1].localPosition.z;
			gotFinalWP_z = true;
		}

		if (cover_rb) {
			// Looked up once here; if no object carries the tag, rb stays null and man coverage
			// draws nothing.
			rb = GameObject.FindWithTag("playerB5");
		}
	}
	// Use this for initialization
	void Start() {
	}

	public void renderRoutes(bool isDebug) {
		if (!manToMan) {
			for (int i = 0; i < numWaypoints; i++) {
				LineRenderer lr = waypoints[i].gameObject.GetComponent<LineRenderer>();
				lr.enabled = true;
				lr.startWidth = lineWidth;
				lr.endWidth = lineWidth;
				lr.sortingOrder = -10;
				// Safety material is the default, so a zone player who is neither middle
				// linebacker nor safety, or a non-zone non-blitzer, also gets it.
				lr.material = safetyZoneMat;

				if (blitzing || isLineman) {
					lr.material = linemanMat;
				}
				else if (zone) {
					if (isMiddleLB) {
						lr.material = lbZoneMat;
					}
					else if (isSafety) {
						lr.material = safetyZoneMat;
					}
				}

				if (i < numWaypoints - 1) {
					lr.SetPosition(0, waypoints[i].position);
					lr.SetPosition(1, waypoints[i + 1].position);
				}
				else {

					// The last renderer is re-enabled; for a player who is neither blitzing, a
					// lineman nor in zone, it keeps whatever positions it already had.
					lr.enabled = true;
					lr.startWidth = lineWidth;
					lr.endWidth = lineWidth;
					lr.sortingOrder = -10;
					lr.numCapVertices = 4;

					if (blitzing || isLineman) {
						// Arrowhead 1.1 units past the last waypoint along the final segment,
						// tapering from 0.3125 to 0.025 wide.
						Vector3 temp = arrowLength * (Vector3.Normalize(waypoints[i].position - waypoints[i - 1].position));
						temp = waypoints[i].position + temp;
						lr.startWidth = lineWidth * 2.5f;
						lr.endWidth = lineWidth * 0.2f;

						lr.SetPosition(0, waypoints[i].position);
						lr.SetPosition(1, temp);
					}
					else if (zone) {
						// isDebug is forced false, so the zone is always a flat bar: width
						// 0.5 × 15 × 0.35 = 2.625 with the defaults, and length twice that.
						isDebug = false;
						if (!isDebug) {
							lr.startWidth = 0.5f * zoneSize * displayZonePerc;
							lr.endWidth = 0.5f * zoneSize * displayZonePerc;

							lr.SetPosition(0, waypoints[i].position - new Vector3(0.5f * zoneSize * displayZonePerc, 0.0f, 0.0f));
							lr.SetPosition(1, waypoints[i].position + new Vector3(0.5f * zoneSize * displayZonePerc, 0.0f, 0.0f));
						}
						else {
							lr.numCapVertices = 20;
							lr.startWidth = zoneSize;
							lr.endWidth = zoneSize;
							lr.SetPosition(0, waypoints[i].position);
							lr.SetPosition(1, waypoints[i].position);
						}
					}
				}
			}
		}
		else {
			if (cover_rb) {
				if (rb != null) {
					// Needs at least two waypoints; the route's second point follows the covered
					// player, at height 0.1, each time this runs.
					waypoints[1].position = new Vector3(rb.transform.position.x, 0.1f, rb.transform.position.z);
					for (int i = 0; i < numWaypoints; i++) {
						LineRenderer lr = waypoints[i].gameObject.GetComponent<LineRenderer>();
						lr.enabled = true;
						lr.startWidth = lineWidth;
						lr.endWidth = lineWidth;
						lr.sortingOrder = -10;
						lr.material = lbZoneMat;

						if (i < numWaypoints - 1) {
							lr.SetPosition(0, waypoints[i].position);
							lr.SetPosition(1, waypoints[i + 1].position);
						}
						else {
							lr.enabled = true;
							lr.startWidth = lineWidth;
							lr.endWidth = lineWidth;
							lr.sortingOrder = -10;
							lr.numCapVertices = 4;

							lr.startWidth = 1.0f;
							lr.endWidth = 1.0f;

							// The last waypoint is drawn as a zero-length, 1-wide segment at its
							// own position.
							lr.SetPosition(0, waypoints[i].position);
							lr.SetPosition(1, waypoints[i].position);
						}
					}
				}
			}
		}
	}

	public void flipRoutes() {
		// Mirrors local x unconditionally; there is no preventFlip check here.
		for (int i = 0; i < numWaypoints; i++) {
			Vector3 temp = waypoints[i].localPosition;
			temp = new Vector3(-temp.x, temp.y, temp.z);
			waypoints[i].localPosition = temp;
		}
	}

	
	public void disableRenderLines() {
		for (int i = 0; i < numWaypoints; i++) {
			LineRenderer lr = waypoints[i].gameObject.GetComponent<LineRenderer>();
			lr.enabled = false;
		}
	}

	public void adjustFinalWP(float maxPos, bool teamAoffense) {
		// Example with maxPos 50: team A's final waypoint at z 49.5 is pulled back to 48, and team
		// B's limit is -48.
		float buffer = 2.0f;

		Transform wp = waypoints[numWaypoints - 1];
		wp.localPosition = new Vector3(wp.localPosition.x, wp.localPosition.y, finalWP_locZpos);

		if (teamAoffense) {
			if (wp.position.z > (maxPos - buffer)) {
				wp.position = new Vector3(wp.position.x, wp.position.y, maxPos - buffer);
			}
		}
		else {
			if (wp.position.z < (-maxPos + buffer)) {
				wp.position = new Vector3(wp.position.x, wp.position.y, -maxPos + buffer);
			}
		}
	}

	public void updateLine(Vector3 newPos) {
		LineRenderer lr = waypoints[0].gameObject.GetComponent<LineRenderer>();
		lr.SetPosition(0, newPos);

		// With one waypoint only the start moves; otherwise the end is re-read from waypoint 1,
		// which may have moved since rendering.
		if (numWaypoints > 1) {
			lr.SetPosition(1, waypoints[1].position);
		}
	}
}
