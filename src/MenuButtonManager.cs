using UnityEngine;

/// <summary>
/// Main menu script; holds the fishbone balance that the shop spends and the HUD shows.
/// </summary>
public class MenuButtonManager : MonoBehaviour
{
    public static int fishboneCount;
    public static int fishCount;

    void Start()
    {
        // The shop saves the balance under "fishbone", so it is read back when the menu starts.
        fishboneCount = PlayerPrefs.GetInt("fishbone");
    }
}
