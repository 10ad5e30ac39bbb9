/*
 * Lets the F key burn this object once, and only while something is inside its trigger. The burn
 * reports a checkpoint to the GameController, starts the child particle effect and animation, and
 * refills the referenced FiammellaLogic's health.
 */
using UnityEngine;

public class EvilTreeManager : MonoBehaviour
{
    public FiammellaLogic fiammella;

    bool isTriggered = false;

    bool isInside = false;
    
    void Start()
    {
        GetComponentInChildren<ParticleSystem>().Stop();
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.F) && !isTriggered && isInside)
        {
            // This is set before burning, so later presses do nothing, even after leaving and
            // re-entering the trigger.
            isTriggered = true;

            BurnThemAll();

        }
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        // Any collider entering sets the flag, not only a particular one.
        isInside = true;
    }

    void OnTriggerExit2D(Collider2D collision)
    {
        isInside = false;
    }

    void BurnThemAll()
    {
        GameController.Controller.BurntCheckPoint();

        GetComponentInChildren<ParticleSystem>().Play();

        GetComponentInChildren<Animation>().Play();

        fiammella.ResetHealth();
    }

}
