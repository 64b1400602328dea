using UnityEngine;

/// <summary>
/// Defines no behaviour beyond being a component.
/// </summary>
public class TruckDoors : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
