using UnityEngine;

public class setMaxAngularVel : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Raises the Rigidbody spin limit so fast spins are not clipped to a lower cap.
        GetComponent<Rigidbody>().maxAngularVelocity = 100.0f;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
