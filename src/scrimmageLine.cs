/*
 * Draws the line of scrimmage as a two-point LineRenderer across the field at the object's current
 * z, and toggles whether it is visible.
 */
using UnityEngine;

public class scrimmageLine : MonoBehaviour
{
    private float lineWidth = 0.1f;
    private float sideLinePos = 24.55f;
    
    void Start()
    {
        setScrimmageLine();
    }

    /// <summary>
    /// The z position is read only at this call and the points are in world space, so call this
    /// again after moving the object. The line runs from x -24.55 to 24.55 at height 0.05.
    /// </summary>
    public void setScrimmageLine()
    {
        float currZ = transform.position.z;
        LineRenderer lineRenderer = gameObject.GetComponent<LineRenderer>();
        lineRenderer.useWorldSpace = true;
        lineRenderer.enabled = true;
        lineRenderer.startWidth = lineWidth;
        lineRenderer.endWidth = lineWidth;

        lineRenderer.sortingOrder = -11;

        lineRenderer.SetPosition(0, new Vector3(-sideLinePos, 0.05f, currZ));
        lineRenderer.SetPosition(1, new Vector3(sideLinePos, 0.05f, currZ));
    }

    /// <summary>
    /// Hiding and showing only toggle the renderer, so the endpoints stay as last set.
    /// </summary>
    public void hideScrimmageLine()
    {
        LineRenderer lineRenderer = gameObject.GetComponent<LineRenderer>();
        lineRenderer.useWorldSpace = true;
        lineRenderer.enabled = false;
    }

    public void showScrimmageLine()
    {
        LineRenderer lineRenderer = gameObject.GetComponent<LineRenderer>();
        lineRenderer.useWorldSpace = true;
        lineRenderer.enabled = true;
    }
}
