using UnityEngine;



public class onBonfireEnter : MonoBehaviour
{

    public GameObject bonfire;

    public GameObject animationGO;

    public GameObject fiammella;

    public Vector3 startPos;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Any collider entering hides the bonfire and the flame, shows the animation object and starts
    /// the camera zoom-out.
    /// </summary>
    void OnTriggerEnter2D(Collider2D collision)
    {
        bonfire.SetActive(false);

        animationGO.SetActive(true);
        fiammella.SetActive(false);
        //start position c
        startPos = Camera.main.transform.position;


        //attivazione zoom
        Camera.main.GetComponent<ZoomCamera>().enabled = true;
        // ZoomCamera reads startPos as the origin of its pan, so it is captured before ZoomOut is
        // set.
        Camera.main.GetComponent<ZoomCamera>().ZoomOut = true;


    }
}
