/*
 * Draws an offensive player's route with one LineRenderer per waypoint. Awake counts the non-null
 * waypoints and caches the final waypoint's local z once. renderRoutes joins consecutive
 * waypoints, then draws the second-to-last segment either to the final waypoint or extended along
 * its direction. It passes the resulting endpoint to the last waypoint's renderer, which draws an
 * arrowhead or flat cap there. flipRoutes mirrors the route in x, and adjustFinalWP restores and
 * then clamps the final waypoint.
 */
using UnityEngine;

public class lineRouter : MonoBehaviour {
	private float lineWidth = 0.125f;
	private float arrowLength = 1.1f;
	public float setFinalLength = 7.5f;
	private float setZvisibility = 7.5f;

	public bool isArrow = true;
	public bool isLongRoute;
	public bool isMainRoute;

	public bool keepHidden;

	public Material mainRouteMat;
	public Material routeMat;

	public Transform[] waypoints;

	public bool shortenFinalLine;

	public float finalWP_locZpos;
	public bool gotFinalWP_z;

	private Transform scrimmageLine;
	private Vector3 endpoint;

	public int numWaypoints;
	public bool gotNumWaypoints;

	public bool preventFlip;

	public void Awake() {
		scrimmageLine = GameObject.FindWithTag("scrimmageLine").transform;

		// Later loops index waypoints 0 to numWaypoints-1, so the non-null entries need to come
		// first; the got flags skip the count and the cache when already set.
		if (!gotNumWaypoints) {
			foreach (Transform wp in waypoints) {
				if (wp != null) {
					numWaypoints++;
				}
			}
			gotNumWaypoints = true;
		}
		
		if (!gotFinalWP_z) {
			// Caches the authored z before any adjustFinalWP call moves the waypoint, so each
			// adjustment starts from the same value.
			finalWP_locZpos = waypoints[numWaypoints - 1].localPosition.z;
			gotFinalWP_z = true;
		}
    }
	// Use this for initialization
	void Start() {
	}

    public void renderRoutes() {
		if (!keepHidden) {
			for (int i = 0; i < numWaypoints; i++) {
				LineRenderer lr = waypoints[i].gameObject.GetComponent<LineRenderer>();
				lr.enabled = true;
				lr.startWidth = lineWidth;
				lr.endWidth = lineWidth;
				lr.sortingOrder = -10;
				lr.numCapVertices = 4;

				if (isMainRoute) {
					lr.material = mainRouteMat;
				}
				else {
					lr.material = routeMat;
				}

				if (i < numWaypoints - 2) {
					lr.SetPosition(0, waypoints[i].position);
					lr.SetPosition(1, waypoints[i + 1].position);
				}
				else if (i < numWaypoints - 1) {
					lr.SetPosition(0, waypoints[i].position);
					if (!isLongRoute && !shortenFinalLine) {
						endpoint = waypoints[i + 1].position;
						lr.SetPosition(1, endpoint);
					}
					else {
						// Long routes extend along the final direction until setZvisibility units
						// past the scrimmage line, measured the way the play faces (team B's plays
						// are turned to -z); e.g. locZ 2.5 and direction z 0.5 give a length of 10.
						// A direction with no z makes this divide by zero.
						endpoint = Vector3.Normalize(waypoints[i + 1].position - waypoints[i].position);

						float locZ = (waypoints[i].position.z - this.scrimmageLine.position.z) * transform.forward.z;
						float mult = (setZvisibility - locZ) / (endpoint.z * transform.forward.z);

						if (shortenFinalLine) {
							// A shortened final line ignores the visibility length and extends
							// exactly setFinalLength units.
							mult = setFinalLength;
						}
						
						endpoint = waypoints[i].position + mult * endpoint;

						lr.SetPosition(1, endpoint);
					}
				}
				else {
					if (!isArrow) {
						// This overwrites the field, so after one non-arrow render the cap length
						// stays 0.25.
						arrowLength = 2.0f * lineWidth;
					}

					// Relies on endpoint from the previous iteration, so the cap continues the
					// final segment's direction past its drawn end.
					Vector3 temp = arrowLength * (Vector3.Normalize(endpoint - waypoints[i - 1].position));
					temp = endpoint + temp;

					if (isArrow) {
						lr.startWidth = lineWidth * 2.5f;
						lr.endWidth = lineWidth * 0.2f;
					}
					else {
						lr.startWidth = lineWidth * 2.5f;
						lr.endWidth = lineWidth * 2.5f;
					}

					lr.SetPosition(0, endpoint);
					lr.SetPosition(1, temp);
				}
			}
		}
    }

	public void flipRoutes() {
		if (!preventFlip) {
			for (int i = 0; i < numWaypoints; i++) {
				Vector3 temp = waypoints[i].localPosition;
				temp = new Vector3(-temp.x, temp.y, temp.z);
				waypoints[i].localPosition = temp;
			}
		}
	}

	public void disableRenderLines() {
		for (int i = 0; i < numWaypoints; i++) {
			LineRenderer lr = waypoints[i].gameObject.GetComponent<LineRenderer>();
			lr.enabled = false;
		}
	}

	public void adjustFinalWP(float maxPos, bool teamAoffense) {
		// Example with maxPos 50 and buffer 3: team A's final waypoint at world z 49 is pulled
		// back to 47; for team B the limit is -47.
		float buffer = 3.0f;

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
}
