using UnityEngine;

/// <summary>
/// Spawns fish at its spawn point again and again until the boss wave cancels them.
/// </summary>
public class FishSpawn : MonoBehaviour
{
    public GameObject fish;
    public GameObject fishSpawnPoint;
    public float delay = 2f;
    public float interval = 5f;

    void Start()
    {
        // Invoked by its name, like the other repeating spawns.
        InvokeRepeating("SpawnFish", delay, interval);
    }

    void SpawnFish()
    {
        Instantiate(fish, fishSpawnPoint.transform.position, fishSpawnPoint.transform.rotation);
    }

    public void CancelFish()
    {
        CancelInvoke();
    }
}
