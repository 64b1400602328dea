using UnityEngine;
using UnityEngine.UI;

public class SkillBarController : MonoBehaviour
{
    public Image imageCoolDown;
    /// <summary>
    /// Static so that ShootGat can start the cooldown.
    /// </summary>
    public static bool iscooldown;
    public float cooldown = 30f;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (iscooldown)
        {
            // The fill grows by deltaTime divided by cooldown, so with 30 it fills in 30 seconds,
            // then resets to empty and ends the cooldown.
            imageCoolDown.fillAmount += 1 / cooldown * Time.deltaTime;
            if (imageCoolDown.fillAmount >= 1.0f)
            {
                imageCoolDown.fillAmount = 0.0f;
                iscooldown = false;

            }
        }
    }
}
