using UnityEngine;

public class WheelRotation : MonoBehaviour
{
    public int speed = 10;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

        // "Trolly" objects spin at a fixed 20 degrees per second about their up axis and ignore
        // speed.
        if (gameObject.tag == "Trolly")
        {
            gameObject.transform.Rotate(-Vector3.up * Time.deltaTime * 20);
        }
        else
        {
            // speed is in degrees per second.
            gameObject.transform.Rotate(-Vector3.right * Time.deltaTime * speed);
        }

    }
}
