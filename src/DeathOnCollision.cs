/*
 * Puts the assigned animator into its death state when this object's 2D collider hits anything.
 */
using UnityEngine;

public class DeathOnCollision : MonoBehaviour
{

    public Animator FiammettaAnimator;
    bool fiammettaDeathBool = false;

    void OnCollisionEnter2D(Collision2D collision)
    {

        Debug.Log("TRIGGER");
        // The animator is switched on first, so the parameters below take effect even if it had
        // been disabled.
        FiammettaAnimator.enabled = true;

        // Every direction flag and idle are cleared and revive is turned off, so death is the only
        // flag left set.
        FiammettaAnimator.SetBool("dx", false);
        FiammettaAnimator.SetBool("sx", false);
        FiammettaAnimator.SetBool("front", false);
        FiammettaAnimator.SetBool("back", false);
        FiammettaAnimator.SetBool("idle", false);
        FiammettaAnimator.SetBool("death", true);
        FiammettaAnimator.SetBool("revive", false);
        fiammettaDeathBool = true;
    }

    public void StopDeathAnimation()
    {

    }
}
