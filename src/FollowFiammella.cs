using UnityEngine;

public class FollowFiammella : MonoBehaviour
{
    public GameObject Fiammella;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Copies only x and y and keeps this object's own z.
        transform.position = new Vector3(Fiammella.transform.position.x, Fiammella.transform.position.y, transform.position.z);
    }
}
