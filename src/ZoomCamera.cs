/*
 * Changes the main camera's orthographic size and position after the bonfire and near checkpoints.
 * While ZoomOut is set, each frame disables ControlCamera, moves the camera relative to the
 * bonfire, and raises the target size. While a checkpoint flag is set, following pauses within 7
 * units of that checkpoint, and the A and D keys call ZoomInFunction or ZoomOutFunction. Those
 * functions either slide the camera toward the checkpoint or shift targetOrtho by the distance.
 * Sizes move toward targetOrtho through Mathf.MoveTowards, and targetOrtho is clamped between the
 * starting size and 20.
 */
using UnityEngine;

public class ZoomCamera : MonoBehaviour
{

    private float targetOrtho;
    private float targetOrthoO;


    public GameObject Checkpoint1;

    public GameObject Checkpoint2;

    public GameObject Checkpoint3;

    public GameObject target;

    public GameObject fiammella;

    public GameObject Bonfire;

    public bool FirstTriggerCheckpoint;

    public bool SecondTriggerCheckpoint;

    public bool ThirdTriggerCheckpoint;

    private float zoomSpeed = 1f;

    public float smoothSpeedIn = 2f;

   

    private float minOrthoIn = 1.0f;

    private float maxOrthoIn = 20.0f;

    private float scrollIn = 0.01f;

    private float ZoomSpeedO = 1f;

    public float smoothSpeedOut = 2f;

 

    private float minOrthoO = 1.0f;

    private float maxOrthoO = 20.0f;

    private float scrollOut = 0.01f;

    public bool ZoomIn = false;
    
    public bool ZoomOut = false;

    private float DistanzaPre = 11f;
    // Start is called before the first frame update
    void Start()
    {
        targetOrtho = Camera.main.orthographicSize;
        // Because the lower clamp is the size at Start, no zoom here can go below the starting
        // view.
        minOrthoO = Camera.main.orthographicSize;
        
    }

    // Update is called once per frame
    void Update()
    {
        if (ZoomOut)
        {
            GetComponent<ControlCamera>().enabled = false;
            // The interpolation starts each frame from the position onBonfireEnter recorded, not
            // the current one, with t = 0.2×deltaTime (about 0.0033 at 60 fps).
            transform.position = Vector3.Lerp(Bonfire.GetComponent<onBonfireEnter>().startPos, Bonfire.transform.position, 0.2f * Time.deltaTime);
            // scrollOut starts at 0.01 and drops by 0.1 per frame, to −0.09, then −0.19, and so
            // on. Subtracting it raises targetOrtho by a growing step each frame until the clamp
            // at 20 holds it.
            scrollOut -= 0.1f;
            if (scrollOut != 0.0f)
            {
                targetOrtho -= scrollOut * zoomSpeed;
                targetOrtho = Mathf.Clamp(targetOrtho, minOrthoO, maxOrthoO);
            }
            // The size changes by at most smoothSpeedIn units per second, so going from 5 to 20 at
            // speed 2 takes 7.5 s.
            Camera.main.orthographicSize = Mathf.MoveTowards(Camera.main.orthographicSize, targetOrtho, smoothSpeedIn * Time.deltaTime);
        }
     
        // The three checkpoint blocks are independent, so every flag that is set runs in the same
        // frame.
        if (FirstTriggerCheckpoint)
        {
            float Distance = Vector2.Distance(Checkpoint1.transform.position, fiammella.transform.position);
            // Within 7 units, ControlCamera stops following so the helpers can place the camera.
            // Further away, following is switched back on every frame.
            if (Distance < 7)
            {
                Camera.main.GetComponent<ControlCamera>().EnableFollow = false;
            }
            else
            {
                Camera.main.GetComponent<ControlCamera>().EnableFollow = true;
            }
            // For Checkpoint1, A calls ZoomOutFunction and D calls ZoomInFunction. The second and
            // third checkpoints map the keys the other way round.
            if (Input.GetKey(KeyCode.A))
            {
                ZoomOutFunction(Distance, Checkpoint1);
            }
            if (Input.GetKey(KeyCode.D))
            {
                ZoomInFunction(Distance, Checkpoint1);
            }
        }
        if (SecondTriggerCheckpoint)
        {
            float Distance = Vector2.Distance(Checkpoint2.transform.position, fiammella.transform.position);
            if (Distance < 7)
            {
                Camera.main.GetComponent<ControlCamera>().EnableFollow = false;
            }
            else
            {
                Camera.main.GetComponent<ControlCamera>().EnableFollow = true;
            }
            if (Input.GetKey(KeyCode.A))
            {
                ZoomInFunction(Distance, Checkpoint2);

            }
            if (Input.GetKey(KeyCode.D))
            {
                ZoomOutFunction(Distance, Checkpoint2);
            }
        }

        if (ThirdTriggerCheckpoint)
        {
            float Distance = Vector2.Distance(Checkpoint3.transform.position, fiammella.transform.position);
            if (Distance < 7)
            {
                Camera.main.GetComponent<ControlCamera>().EnableFollow = false;
            }
            else
            {
                Camera.main.GetComponent<ControlCamera>().EnableFollow = true;
            }
            if (Input.GetKey(KeyCode.A))
            {
                ZoomInFunction(Distance, Checkpoint3);
            }
            if (Input.GetKey(KeyCode.D))
            {
                ZoomOutFunction(Distance, Checkpoint3);
            }
        }
    }
    void OnTriggerEnter(Collider other)
    {
        Debug.Log("CAMERA");
        // Only logs the 2D distance between target and fiammella.
        float Distance = Vector2.Distance(target.transform.position, fiammella.transform.position);
        Debug.Log(Distance);

    }

    public void TryZoom()
    {
        float Distance = Vector2.Distance(target.transform.position, fiammella.transform.position);

        Debug.Log(Distance + "FSMKFMDKS");
        // The size moves toward (size − Distance) × 0.1 with no clamp. For example, a size of 10
        // at distance 4 heads toward 0.6 at 2 units per second.
        Camera.main.orthographicSize = Mathf.MoveTowards(Camera.main.orthographicSize, (Camera.main.orthographicSize - Distance) * 0.1f, smoothSpeedIn * Time.deltaTime);

    }
    public void ZoomInFunction(float Distance,GameObject target)
    {
        if (Distance < 7) 
        {
            // Only x and y move toward the checkpoint, with z pinned at −1. The fraction
            // smoothSpeedIn×deltaTime is about 0.033 at 60 fps.
            Camera.main.transform.position = Vector3.Lerp(new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y, -1), new Vector3(target.transform.position.x, target.transform.position.y, -1), smoothSpeedIn * Time.deltaTime);
        }
        else
        {
            scrollOut -= 0.01f;
            if (scrollOut != 0.0f)
            {
                // The whole distance is taken off per frame before clamping. From 15 at distance
                // 10, the result of 5 is clamped up to the starting size if that is larger.
                targetOrtho -= Distance * zoomSpeed;
                targetOrtho = Mathf.Clamp(targetOrtho, minOrthoO, maxOrthoO);
            }
            Camera.main.orthographicSize = Mathf.MoveTowards(Camera.main.orthographicSize, targetOrtho, smoothSpeedIn * Time.deltaTime);
        }
    }

    public void ZoomOutFunction(float Distance, GameObject target)
    {
        if (Distance < 7)
        {
            Camera.main.transform.position = Vector3.Lerp(new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y, -1), new Vector3(target.transform.position.x, target.transform.position.y, -1), smoothSpeedIn * Time.deltaTime);
        }
        else
        {
            scrollOut -= 0.01f;
            if (scrollOut != 0.0f)
            {
                // The whole distance is added per frame. From 5 at distance 8 the target becomes
                // 13, then reaches the cap of 20 on the next held frame.
                targetOrtho += Distance * zoomSpeed;
                targetOrtho = Mathf.Clamp(targetOrtho, minOrthoO, maxOrthoO);
            }
            Camera.main.orthographicSize = Mathf.MoveTowards(Camera.main.orthographicSize, targetOrtho, smoothSpeedIn * Time.deltaTime);
            DistanzaPre = Distance;
        }
    }
}
