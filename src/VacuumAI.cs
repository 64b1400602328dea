using UnityEngine;

/// <summary>
/// Vacuum boss: while enabled, moves toward its target at speed units per second.
/// </summary>
public class VacuumAI : MonoBehaviour
{
    public GameObject target;
    public float speed = 2f;

    void Update()
    {
        transform.position = Vector3.MoveTowards(transform.position, target.transform.position, speed * Time.deltaTime);
    }
}
