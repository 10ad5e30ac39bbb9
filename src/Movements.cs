/*
 * Moves the object from the keyboard in FixedUpdate and chooses a walk animation through Animator
 * bools, leaving exactly one of dx, sx, front, back or idle set in each case. Vertical input is
 * handled before horizontal, so when both axes move in one step, the horizontal flags win. The
 * animator starts disabled, and the first movement or idle step enables it.
 */
using UnityEngine;

public class Movements : MonoBehaviour
{
    private Animator animator;

    public float VerticalSpeed = 10f;
    public float HorizontalSpeed = 10f;

    float translationY = 0;
    float translationX = 0;

    float translationYPrec = 0;
    float translationXPrec = 0;

    bool wPress = false;
    bool sPress = false;
    bool aPress = false;
    bool dPress = false;
    

    bool front;
    bool back;
    bool sx;
    bool dx;

    // Start is called before the first frame update
    void Start()
    {
        //qui mettere animator disabilitato, viene attivato con movenment orizzontali o verticali e poi da qualche altra parte per distruggere Fiammetta
        animator = gameObject.GetComponent<Animator>();
        // Until it is enabled, the sprite keeps whatever frame it was placed with.
        animator.enabled = false;
    }

    void FixedUpdate()
    {

        //VERTICALE

        if (Input.GetKey(KeyCode.W) || Input.GetKey(KeyCode.S) || Input.GetKey(KeyCode.UpArrow) || Input.GetKey(KeyCode.DownArrow))
        {
            // GetAxis returns a smoothed value in −1..1, and in FixedUpdate deltaTime is the fixed
            // step. With an axis of 1, a speed of 10 and a 0.02 s step, the object moves 0.2 units
            // along its local y.
            translationY = Input.GetAxis("Vertical") * VerticalSpeed;
            translationY *= Time.deltaTime;
            transform.Translate(0, translationY, 0);
            
            // A zero result, as when the smoothed axis is still at 0 on the first held step,
            // leaves the flags unchanged.
            if (translationY > 0)
            {
                animator.enabled = true;

                animator.SetBool("dx", false);
                animator.SetBool("sx", false);
                animator.SetBool("front", false);
                animator.SetBool("back", true);
                animator.SetBool("idle", false);

            }

            // Moving down sets front and moving up sets back.
            if (translationY < 0)
            {
                animator.enabled = true;
                animator.SetBool("dx", false);
                animator.SetBool("sx", false);
                animator.SetBool("front", true);
                animator.SetBool("back", false);
                animator.SetBool("idle", false);
            }

        }

        // ORIZZONTALE

        if (Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.D) || Input.GetKey(KeyCode.LeftArrow) || Input.GetKey(KeyCode.RightArrow))
        {
            // The horizontal step mirrors the vertical one: for example, −1 × 10 × 0.02 moves −0.2
            // units along local x.
            translationX = Input.GetAxis("Horizontal") * HorizontalSpeed;
            translationX *= Time.deltaTime;
            transform.Translate(translationX, 0, 0);

            if (translationX > 0)
            {
                animator.enabled = true;

                animator.SetBool("dx", true);
                animator.SetBool("sx", false);
                animator.SetBool("front", false);
                animator.SetBool("back", false);
                animator.SetBool("idle", false);

            }

            if (translationX < 0)
            {
                animator.enabled = true;

                animator.SetBool("dx", false);
                animator.SetBool("sx", true);
                animator.SetBool("front", false);
                animator.SetBool("back", false);
                animator.SetBool("idle", false);
            }

        }

        // IDLE
        if (!(Input.anyKey))
        {
            // Idle is chosen only when no key or mouse button at all is held, so holding an
            // unrelated key keeps the last direction animation.
            animator.enabled = true;

            animator.SetBool("dx", false);
            animator.SetBool("sx", false);
            animator.SetBool("front", false);
            animator.SetBool("back", false);
            animator.SetBool("idle", true);
        }
    }

    public void DisappearOnDeath()
    {
        // Only the sprite is hidden; the component keeps reading input and moving the object.
        GetComponent<SpriteRenderer>().enabled = false;
    }

    
}
