using UnityEngine;

public class TruckBounce : MonoBehaviour
{
    private Rigidbody rb;
    float thrust = 50f;

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody>();
        // Pushes the truck up with 50 force every 5 seconds, starting after 5; the method is
        // invoked by its name.
        InvokeRepeating("moveObject", 5f, 5f);
    }

    // Update is called once per frame
    void Update()
    {

    }

    void moveObject()
    {
        rb.AddForce(transform.up * thrust);
    }
}
