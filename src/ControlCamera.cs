using UnityEngine;

/// <summary>
/// Follows Target plus Offset while EnableFollow is true. ZoomCamera toggles the flag near
/// checkpoints.
/// </summary>
public class ControlCamera : MonoBehaviour
{

    // Objective to track
    public GameObject Target;

    //Distance from player
    public Vector3 Offset;

    public float SmoothSpeed = 0.125f;

    
    public bool EnableFollow = true;

    private float targetOrtho;

    // Start is called before the first frame update
    void Start()
    {
        targetOrtho = Camera.main.orthographicSize;
    }


    void FixedUpdate()
    {

        if (EnableFollow) {

            Vector3 desiredPosition = Target.transform.position + Offset;
            // Covers a fixed 12.5% of the remaining gap each physics step. For example, 8 units
            // away means a 1 unit move.
            Vector3 smoothPosition = Vector3.Lerp(transform.position, desiredPosition, SmoothSpeed);
            transform.position = smoothPosition;

        }
    }
}
