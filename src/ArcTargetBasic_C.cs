using UnityEngine;

/// <summary>
/// Draws a quadratic curve from StartPoint through a raised midpoint to a smoothed end point. The
/// required LineRenderer holds the curve's points.
/// </summary>
[RequireComponent (typeof(LineRenderer))]
public class ArcTargetBasic_C : MonoBehaviour {

//Transfrom that is the start point of the Arc
[Tooltip ("Arc Start Point transform.")]
public Transform StartPoint;

//Allow user to Fix the arc end target for controller/joystick use
[Tooltip ("Enable Mouse as pointer, Camera center point is used, when off.")]
public bool UseMousePos = true;

[Tooltip ("Arc move delay, drag effect (1=slow, 10=fast)")]
public float ArcDelay = 1;
[Tooltip ("Arc end target Decal delay, drag effect (1=slow, 10=fast)")]

public float TargetDelay = 1;

//Max distance the arc can hit a target
[Tooltip ("Max distance the Arc can hit a target.")]
public float HitDistance = 200;

//End decal offset from the hit point normal
[Tooltip ("End Decal offset from hit point Normal.")]
public float DecalOffset = 0.5f;

//Direction for Decal
[Tooltip ("Decal direction based on hit point normal (X Y Z only)")]
public string TargetDirection = "X";

//Assign plane or spot light as Target indicator
[Tooltip ("Assign plane or spot light as target type.")]
public GameObject TargetDecal;

//Arc Color
[Tooltip ("Arc Color")]
public Color arcColor = new Color(0f,1f,1f,0.5f);

//Arc Section Detail
[Tooltip ("Number of sections in arc detail")]
public int SectionDetail = 10;

//Set line width
[Tooltip ("Arc width")]
public float StartSize = 1;
public float EndSize = 1;

//Set the Max Height the arc can reach
[Tooltip ("Arc hight in the world space")]
public float ArcHeight = 10;

// Private vars - you shouldnt need to edit below this.
	LineRenderer lineRenderer;
	Vector3 MousePos;
	RaycastHit hit;
	Vector3 middle;
	Vector3 end;
	Quaternion rot;
	Light TargetLight;
	private float g;
	private float dist;
	private int i;

// Initialise Arc values
	void Start () {
		lineRenderer = (LineRenderer)GetComponent (typeof(LineRenderer));
			if (lineRenderer.material == null) 
				{
				// This is only used when no material is assigned. The shader is looked up by name.
				lineRenderer.material = new Material(Shader.Find("Particles/Additive"));
				}
			// Check for Decal
			if (!TargetDecal) 
			{
			Debug.Log ("Target object has not been assigned, Please drag item into TargetDecal field.");
			}
			
			// Check for start point
			if (!StartPoint) 
			{
			// Falls back to this object's transform so the arc still has a start.
			StartPoint = this.gameObject.transform;
			Debug.Log ("Start object has not been assigned, Please drag item into Start field.");
			}
			
			// Check Direction
			if (TargetDirection == "x" ||
			    TargetDirection == "y" ||
			    TargetDirection == "z" ||
			    TargetDirection == "X" ||
			    TargetDirection == "Y" ||
			    TargetDirection == "Z")
			    {
			    }
			    else
			    {
			    // Any other value is replaced with lowercase "x".
			    TargetDirection = "x";
			    Debug.Log ("Direction can only be X, Y or Z");
			    }
	}

// Update Arc
	void Update () {
	// assign arc visuals
		lineRenderer.startWidth = StartSize;
		lineRenderer.endWidth = EndSize;
		lineRenderer.startColor = arcColor;
		lineRenderer.endColor = arcColor;
		
		// set min detail
		if (SectionDetail < 2 )
		{
		SectionDetail = 2;
		}
		lineRenderer.positionCount = SectionDetail;


			//Get Target position; without a decal there is nothing to aim the arc at
			if (!TargetDecal) return;
			MousePos = TargetDecal.transform.position;
			
			//Check distance between Start and Mousepos for Slerp Arc offset
			dist = Vector3.Distance (StartPoint.position, MousePos);
			//get middle point of the Arc
			middle = Vector3.Lerp (StartPoint.position, MousePos, 0.5f) + new Vector3 (0f, ArcHeight * dist / 5, 0f);
			
			// Slerp to position.
			end = Vector3.Slerp (end, MousePos, Time.deltaTime * ArcDelay);

			
			// Create arc
			for (i = 0; i <SectionDetail * 1f; i++) {
		// g runs from 0 to 1 inclusive, so the first and last points are exactly the start and
		// end. For example, 10 sections give steps of 1/9.
		g = i / (SectionDetail * 1f - 1f);
		// This is the quadratic Bezier (1-g)²·start + 2g(1-g)·middle + g²·end.
		lineRenderer.SetPosition (i, Mathf.Pow (1f - g, 2f) * StartPoint.position + 2f * g * (1f - g) * middle + Mathf.Pow (g, 2f) * end);
		}
	}
	
void OnDrawGizmos () {
	//Display Icon inside editor
    Gizmos.DrawIcon (transform.position, "ArcIcon.png", true);
}
}
