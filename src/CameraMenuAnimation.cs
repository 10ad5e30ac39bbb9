using UnityEngine;

public class CameraMenuAnimation : MonoBehaviour
{
    public Vector3 startPos;

    public GameObject fiammellaContainer;
    // Start is called before the first frame update
    void Start()
    {
      
    }

    // Update is called once per frame
    void Update()
    {
       
    }

    /// <summary>
    /// Awake records the position before any Start runs and hides the flame container.
    /// </summary>
    void Awake()
    {
        startPos = transform.position;
        fiammellaContainer.SetActive(false);
    }
}
